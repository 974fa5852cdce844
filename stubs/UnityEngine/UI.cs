// Stand-in for the Unity engine's UI and scene management namespaces: only the members the game's scripts call.
// Nothing is drawn; each keeps the state the scripts set, for the host to show.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Image image { get { return GetComponent<Image>(); } }
    }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
    }
}
