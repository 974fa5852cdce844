/*
 * Builds the object trees of the three scenes in code, with the components and references that the
 * game's scripts expect to find. Register maps each scene name to its builder, and
 * Application.LoadLevel clears the old objects and calls that builder. Each builder starts from
 * Common, which makes the objects every scene shares. It then adds panels through the small
 * helpers below, which create children and attach components. Objects join the engine's list as
 * they are created, so creation order is also the order of name lookups and of Awake and Start.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's three scenes, built as their scene files would hold them.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These are the names passed to Application.LoadLevel; a scene missing here throws when
        // loaded.
        Engine.Scenes["MainMenu"] = MainMenu;
        Engine.Scenes["MapScene"] = MapScene;
        Engine.Scenes["Level"] = Level;
    }

    static void MainMenu()
    {
        MenuManager manager = Common();
        GameObject canvas = manager.gameObject;
        // The main menu panel is the current menu, and the tests expect it to be open after the
        // first frame.
        manager.CurrentMenu = Panel(canvas, "MainMenu");
        GameObject picker = Panel(canvas, "LevelPicker").gameObject;
        GameObject shop = Panel(canvas, "Shop").gameObject;
        shop.AddComponent<ShopScript>();
        // The tests expect these three panels to be inactive after the first frame, while the main
        // menu stays.
        manager.disabledObjects = new[] { picker, Panel(canvas, "Settings").gameObject, shop };

        GameObject holder = Child(picker, "WorldsHolder");
        WorldChange worldChange = holder.AddComponent<WorldChange>();
        // WorldsHolder carries both scripts, so both receive the messages the host sends to it on
        // a drag.
        holder.AddComponent<WorldsSwipeScript>();
        worldChange.W1 = World(holder, "W1");
        worldChange.W2 = World(holder, "W2");
        worldChange.W3 = World(holder, "W3");
        Button(picker, "ButtonLeft");
        Button(picker, "ButtonRight");
        // These two texts show the world's name and its star count, read by the tests as 'North'
        // or '12/81'.
        worldChange.WorldNames = Child(picker, "WorldNames").AddComponent<Text>();
        worldChange.WorldStars = Child(picker, "WorldStars").AddComponent<Text>();
    }

    static void MapScene()
    {
        GameObject canvas = Common().gameObject;
        // There are eleven panels: i from 0 to 8 gives Panel1 to Panel9, i 9 gives MapBottom and i
        // 10 gives Story.
        GameObject[] panels = new GameObject[11];
        for (int i = 0; i < panels.Length; ++i)
            panels[i] = Panel(canvas, i == 9 ? "MapBottom" : i == 10 ? "Story" : "Panel" + (i + 1)).gameObject;
        // No current menu is set here, and the tests expect no panel to be open after loading.
        canvas.GetComponent<MenuManager>().disabledObjects = panels;
    }

    static void Level()
    {
        MenuManager manager = Common();
        // The win panel is both the current menu and the holder of WinPanelScript and its texts.
        manager.CurrentMenu = Panel(manager.gameObject, "WinPanel");
        GameObject panel = manager.CurrentMenu.gameObject;
        WinPanelScript win = panel.AddComponent<WinPanelScript>();
        win.worldText = Child(panel, "WorldText").AddComponent<Text>();
        win.levelText = Child(panel, "LevelText").AddComponent<Text>();
        win.coinsText = Child(panel, "CoinsText").AddComponent<Text>();
        // Coins and points count up through NumberAnim, which reads the Text on its own object, so
        // each text gets one beside it.
        win.coinsText.gameObject.AddComponent<NumberAnim>();
        win.pointsText = Child(panel, "PointsText").AddComponent<Text>();
        win.pointsText.gameObject.AddComponent<NumberAnim>();
        win.star1 = Star(panel, "Star1");
        win.star2 = Star(panel, "Star2");
        win.star3 = Star(panel, "Star3");
        // This clip is only handed over as a reference; it is not added to any Animation
        // component.
        win.openAnimation = Clip("WinPanelOpen");
        win.buttons = new[] { Button(panel, "Next"), Button(panel, "Replay"), Button(panel, "Map") };
        // The buttons start disabled, and the tests expect them to become interactable only after
        // the stars have played.
        foreach (Button button in win.buttons)
            button.interactable = false;
    }

    /// <summary>What every scene holds: the sound manager, the CMS and the canvas with its menu manager.</summary>
    static MenuManager Common()
    {
        // The sound manager is made first in every scene, so its children come before anything
        // else in name lookups.
        GameObject sounds = new GameObject("SoundManager");
        sounds.AddComponent<SoundManagerScript>();
        // There are ten sources; the tests set Music apart, which leaves nine effects.
        foreach (string name in new[] { "Click", "Error", "Find", "Hint", "Music", "TimeUp", "Win", "Star1", "Star2", "Star3" })
            Child(sounds, name).AddComponent<AudioSource>();
        new GameObject("ZenvirixCMS").AddComponent<ZenvirixCMS>();

        GameObject canvas = new GameObject("Canvas");
        MenuManager manager = canvas.AddComponent<MenuManager>();
        manager.Sound = Button(canvas, "SoundButton");
        manager.Music = Button(canvas, "MusicButton");
        // Index 0 holds the off sprite and index 1 the on sprite.
        manager.SoundButtons = new[] { new Sprite { name = "SoundOff" }, new Sprite { name = "SoundOn" } };
        manager.MusicButtons = new[] { new Sprite { name = "MusicOff" }, new Sprite { name = "MusicOn" } };
        manager.menuAnimator = canvas.AddComponent<Animator>();
        return manager;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        // Setting the parent makes activeInHierarchy follow the parent, so hiding a panel also
        // hides its children from GameObject.Find.
        child.transform.parent = parent.transform;
        return child;
    }

    static Menu Panel(GameObject parent, string name)
    {
        GameObject panel = Child(parent, name);
        // Menu.IsOpen reads the Animator on its own object, so every panel needs one.
        panel.AddComponent<Animator>();
        return panel.AddComponent<Menu>();
    }

    static Button Button(GameObject parent, string name)
    {
        GameObject button = Child(parent, name);
        // Button.image returns the Image on the same object, so the sprite is set and read through
        // that Image.
        button.AddComponent<Image>();
        return button.AddComponent<Button>();
    }

    static AnimationClip Clip(string name)
    {
        // Every clip lasts half a second, which is 15 frames at the host's 30 frames a second.
        return new AnimationClip { name = name, length = 0.5f };
    }

    static GameObject World(GameObject parent, string name)
    {
        Animation animation = Child(parent, name).AddComponent<Animation>();
        // Each world gets four slide clips, registered under their own names so that
        // Animation.Play(name) can find them.
        foreach (string clip in new[] { "CentarLeft", "RightCentar", "CentarRight", "LeftCentar" })
            animation.AddClip(Clip(clip), clip);
        return animation.gameObject;
    }

    static GameObject Star(GameObject parent, string name)
    {
        // The stars share the names Star1 to Star3 with the sound sources made earlier in Common,
        // so a lookup by name finds the sound source first.
        Animation animation = Child(parent, name).AddComponent<Animation>();
        // StarShow is the default clip, so a plain Play() starts it.
        animation.clip = Clip("StarShow");
        // The test reaches this particle system through transform.Find on the star.
        Child(animation.gameObject, "WinStarParticle").AddComponent<ParticleSystem>();
        return animation.gameObject;
    }
}
