/*
 * Runs the menu screens: it tracks one open `Menu` in `CurrentMenu` and one open panel `Animator`
 * in `openObject`. It also loads scenes, shows the sound and music settings on their buttons and
 * passes clicks on to `SoundManagerScript`. `Awake` picks the starting menu and hides everything
 * in `disabledObjects`. `Start` then reopens that menu. The `Show*` methods and
 * `PlayOpenAnimation` keep the two tracked fields up to date.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{

    public Sprite[] MusicButtons;
    public Sprite[] SoundButtons;
    public Button Sound;
    public Button Music;

    public Menu CurrentMenu;

    [HideInInspector]
    public Animator openObject;

    public GameObject[] disabledObjects;

    GameObject SoundManager;

    public Animator menuAnimator;

	// Use this for initialization
	void Awake ()
    {
        // When `loadLevelPicker` is nonzero, the menu in slot 0 becomes the starting menu and the
        // old one takes its slot. The loop below then hides the old one. For example, a value of 2
        // also sets `shownWorld` to 2.
        if (GeneralSettings.loadLevelPicker != 0)
        {
            GameObject currentMenuGameObject = CurrentMenu.gameObject;

            CurrentMenu = disabledObjects[0].GetComponent<Menu>();
            disabledObjects[0] = currentMenuGameObject;

            WorldChange.shownWorld = GeneralSettings.loadLevelPicker;
        }

        // This also hides the starting menu; `ShowMenu` in `Start` turns it back on.
        if (disabledObjects != null)
            for (int i = 0; i < disabledObjects.Length; ++i)
                disabledObjects[i].SetActive(false);

        // The sprite is picked by using the setting value as an index, so each array needs an
        // element for every value the setting can hold.
        Sound.image.sprite = SoundButtons[GeneralSettings.soundOn];
        Music.image.sprite = MusicButtons[GeneralSettings.musicOn];
	}
    void Start()
    {
        // In `MapScene` no menu is opened here; the menus stay hidden until a `Show*` method runs.
        if (Application.loadedLevelName != "MapScene")
            ShowMenu(CurrentMenu.gameObject);
    }

    public void EnableObject(GameObject gameObject)
    {
        // Does nothing on null or when the object is already in the wanted state.
        if (gameObject != null && gameObject.activeSelf == false)
            gameObject.SetActive(true);
    }

    public void DisableObject(GameObject gameObject)
    {
        if (gameObject != null && gameObject.activeSelf == true)
            gameObject.SetActive(false);
    }

    public void PlayAnimation(string stateName)
    {
        // `stateName` is the name of a trigger parameter, not of a state.
        menuAnimator.SetTrigger(stateName);
    }
	
    public void LoadScene(string levelName)
    {
        // An empty name only logs; a failed load is caught and logged, not thrown.
        if (levelName != string.Empty)
        {
            try
            {
                Application.LoadLevel(levelName);
            }
            catch (System.Exception exception)
            {
                Debug.Log("Can't load scene: " + exception.Message);
            }
        }
        else
            Debug.Log("Can't load scene: Level name to set");
    }
    public void LoadSceneAsync(string levelName)
    {
        if (levelName != string.Empty)
        {
            try
            {
                // The returned operation is dropped, so the caller cannot follow its progress.
                Application.LoadLevelAsync(levelName);
            }
            catch (System.Exception exception)
            {
                Debug.Log("Can't load scene: " + exception.Message);
            }
        }
        else
            Debug.Log("Can't load scene: Level name to set");
    }

    /// <summary>
    /// The previous menu is only marked closed, not turned off. `menu` must carry a `Menu`
    /// component.
    /// </summary>
    public void ShowMenu(GameObject menu)
    {
        if (CurrentMenu != null)
            CurrentMenu.IsOpen = false;

        menu.gameObject.SetActive(true);
        CurrentMenu = menu.GetComponent<Menu>();
        CurrentMenu.IsOpen = true;
    }

    public void CloseMenu(Menu menu)
    {
        if (menu != null)
            menu.IsOpen = false;
    }

    public void ShowMenuMapBottom()
    {
        if (CurrentMenu != null)
            CurrentMenu.gameObject.SetActive(false);

        // Unlike `ShowMenu`, this turns the previous menu off outright. It uses the fixed slot 9
        // of `disabledObjects`.
        CurrentMenu = disabledObjects[9].GetComponent<Menu>();
        CurrentMenu.gameObject.SetActive(true);
        CurrentMenu.IsOpen = true;
    }

    public void ShowMenuStory()
    {
        if (CurrentMenu != null)
            CurrentMenu.IsOpen = false;

        // Turns on slot 10 but does not set `IsOpen`.
        CurrentMenu = disabledObjects[10].GetComponent<Menu>();
        CurrentMenu.gameObject.SetActive(true);
    }

    /// <summary>
    /// Toggles panels so at most one is open. Passing the open animator again closes it. Passing
    /// another one closes the open one and then opens the new one.
    /// </summary>
    public void PlayOpenAnimation(Animator animator)
    {
        Debug.Log("Animator " + animator.gameObject.name);
        if(openObject)
            Debug.Log("Animator " + openObject.gameObject.name);

        if (!animator.gameObject.activeSelf)
            animator.gameObject.SetActive(true);

        if (openObject != animator)
        {
            if (openObject != null)
                PlayStopAnimation(openObject);
            animator.SetBool("IsOpen", true);
            openObject = animator;
        }
        else
            PlayStopAnimation(openObject);
    }

    public void PlayStopAnimation(Animator animator)
    {
        // Clears `openObject` no matter which animator was passed.
        openObject = null;
        animator.SetBool("IsOpen", false);
    }

    public void PlayClickSound()
    {
        SoundManagerScript.playClickSound();
    }

    public void ToggleMusic()
    {
        GeneralSettings.ToggleMusic();
        // Refreshes the icon after the setting changes.
        Music.image.sprite = MusicButtons[GeneralSettings.musicOn];
    }

    public void ToggleSound()
    {
        GeneralSettings.ToggleSound();
        Sound.image.sprite = SoundButtons[GeneralSettings.soundOn];
    }

    public void StartInAppProcess(string InApp)
    {
        // Gets the current Android activity through `UnityPlayer` and calls the `PorukaOdUnity`
        // Java method on it with `InApp`; this works only in an Android build.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("PorukaOdUnity", InApp);
            }
        }
    }

    public void HideBanner()
    {
        // Requires an active object named ZenvirixCMS with that component.
        GameObject.Find("ZenvirixCMS").GetComponent<ZenvirixCMS>().HideBanner();
    }
}
