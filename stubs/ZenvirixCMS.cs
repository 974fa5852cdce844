// Stand-in for the ZenvirixCMS ad/CMS service: it shows no ad. It logs what it is asked and keeps it for a caller.
using UnityEngine;

public class ZenvirixCMS : MonoBehaviour
{
    public static ZenvirixCMS Instance;
    public string lastAction;
    public bool bannerHidden;

    void Awake()
    {
        Instance = this;
    }

    public void StartCMSAction(string action)
    {
        Debug.Log("CMS action asked, no ad shown: " + action);
        lastAction = action;
    }

    public void HideBanner()
    {
        Debug.Log("CMS banner hidden");
        bannerHidden = true;
    }
}
