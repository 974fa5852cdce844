/*
 * Checks the game's scripts with xUnit through the example's scenes, one fact per behaviour. The
 * constructor resets the static settings and the scene table before each fact. Load builds a scene
 * and steps its first frame, and Frames advances the clock so that animations, counts and
 * coroutines can finish. The helpers look objects up by name in the engine's list and read back
 * animator flags, texts and the menu manager. Every fact shares the engine's static objects and
 * clock, so the facts run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job, through the example's scenes, then the branches and error paths the jobs rest on.</summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each fact, so this reset runs before every one; the star
    /// counts 5 and 12 feed the picker's star texts.
    /// </summary>
    public GameTests()
    {
        GeneralSettings.loadLevelPicker = 0;
        GeneralSettings.soundOn = 1;
        GeneralSettings.musicOn = 1;
        GeneralSettings.worldNumber = 1;
        GeneralSettings.levelNumber = 1;
        GeneralSettings.EarnedStarsPerWorld = new[] { 5, 12, 0 };
        GeneralSettings.currentPoints = 0;
        GeneralSettings.currentGold = 0;
        Input.overRideNeeded = false;
        Scenes.Register();
    }

    static void Load(string scene)
    {
        Application.LoadLevel(scene);
        // Frames(0) runs exactly one frame, the one that gives the new scene's behaviours Awake
        // and Start.
        Frames(0);
    }

    static void Frames(float seconds)
    {
        // The loop counts from 0 through seconds inclusive, so Frames(1) steps about 31 frames, a
        // little over a second.
        for (float time = 0; time <= seconds; time += 1f / 30)
            Engine.Step(1f / 30);
    }

    /// <summary>
    /// Returns the first object in creation order with that name, active or not, unlike
    /// GameObject.Find.
    /// </summary>
    static GameObject Object(string name) { return Engine.Objects.Find(o => o.name == name); }
    static bool IsOpen(string name) { return Object(name).GetComponent<Animator>().GetBool("IsOpen"); }
    static string Text(string name) { return Object(name).GetComponent<Text>().text; }
    static MenuManager Manager { get { return Object("Canvas").GetComponent<MenuManager>(); } }

    static WorldChange OpenPicker()
    {
        Load("MainMenu");
        Manager.ShowMenu(Object("LevelPicker"));
        // This frame runs Awake and Start for any behaviour that became active when the picker was
        // shown.
        Frames(0);
        return Object("WorldsHolder").GetComponent<WorldChange>();
    }

    static void Drag(float dx)
    {
        Program.Drag(dx);
        // A second of frames lets the half-second slide clips end, so the next move does not fall
        // during a slide.
        Frames(1);
    }

    [Fact]
    public void MenuStartHidesPanelsSetsSpritesAndOpensCurrentMenu()
    {
        // Sound is switched off before the load, so start-up must choose the off sprite, while
        // music stays on.
        GeneralSettings.soundOn = 0;
        Load("MainMenu");
        Assert.True(IsOpen("MainMenu"));
        Assert.False(Object("LevelPicker").activeSelf || Object("Settings").activeSelf || Object("Shop").activeSelf);
        Assert.Equal("SoundOff", Manager.Sound.image.sprite.name);
        Assert.Equal("MusicOn", Manager.Music.image.sprite.name);
        Load("MapScene");
        // In the map scene every panel must be inactive or closed.
        Assert.DoesNotContain(Engine.Objects, o => o.activeSelf && o.GetComponent<Animator>() && o.GetComponent<Animator>().GetBool("IsOpen"));
    }

    [Fact]
    public void LoadLevelPickerOpensThePickerOnItsWorld()
    {
        // The value 3 asks the main menu to open the picker on the third world, West, where the
        // right button is disabled because it is the last world.
        GeneralSettings.loadLevelPicker = 3;
        Load("MainMenu");
        Frames(0);
        Assert.True(IsOpen("LevelPicker"));
        Assert.False(Object("MainMenu").activeSelf);
        Assert.Equal("West", Text("WorldNames"));
        Assert.False(Object("ButtonRight").GetComponent<Button>().interactable);
        Assert.True(Object("W3").activeSelf && !Object("W1").activeSelf && !Object("W2").activeSelf);
    }

    [Fact]
    public void MenuNavigationOpensClosesAndTogglesPanels()
    {
        Load("MainMenu");
        Manager.ShowMenu(Object("Settings"));
        Assert.False(IsOpen("MainMenu"));
        Assert.True(Object("Settings").activeSelf && IsOpen("Settings"));
        Manager.CloseMenu(Object("Settings").GetComponent<Menu>());
        Assert.False(IsOpen("Settings"));
        Manager.EnableObject(Object("Shop"));
        Assert.True(Object("Shop").activeSelf);
        Manager.DisableObject(Object("Shop"));
        Assert.False(Object("Shop").activeSelf);

        Load("MapScene");
        Manager.ShowMenuMapBottom();
        // ShowMenuMapBottom both activates and opens MapBottom; ShowMenuStory then closes it and
        // activates Story.
        Assert.True(Object("MapBottom").activeSelf && IsOpen("MapBottom"));
        Manager.ShowMenuStory();
        Assert.False(IsOpen("MapBottom"));
        Assert.True(Object("Story").activeSelf);
    }

    [Fact]
    public void PanelAnimationsKeepOneOpenAndTrigger()
    {
        Load("MainMenu");
        Animator settings = Object("Settings").GetComponent<Animator>();
        Animator shop = Object("Shop").GetComponent<Animator>();
        Manager.PlayOpenAnimation(settings);
        Assert.True(Object("Settings").activeSelf && settings.GetBool("IsOpen"));
        // Opening a second panel closes the one opened before it.
        Manager.PlayOpenAnimation(shop);
        Assert.False(settings.GetBool("IsOpen"));
        Assert.True(shop.GetBool("IsOpen"));
        // Opening the open panel again closes it and clears openObject.
        Manager.PlayOpenAnimation(shop);
        Assert.False(shop.GetBool("IsOpen"));
        Assert.Null(Manager.openObject);
        // PlayAnimation sets the named trigger on the canvas animator, which records it as a true
        // bool.
        Manager.PlayAnimation("Fade");
        Assert.True(Manager.menuAnimator.GetBool("Fade"));
    }

    [Fact]
    public void LoadSceneAndLoadSceneAsyncChangeTheScene()
    {
        Load("MainMenu");
        // LoadLevel and LoadLevelAsync both build the scene at once, so the result can be checked
        // straight after the call.
        Manager.LoadScene("Level");
        Assert.Equal("Level", Application.loadedLevelName);
        Assert.NotNull(Object("WinPanel"));
        Manager.LoadSceneAsync("MapScene");
        Assert.Equal("MapScene", Application.loadedLevelName);
    }

    [Fact]
    public void EmptyOrUnknownSceneIsLoggedAndTheSceneStays()
    {
        Load("MainMenu");
        StringWriter log = new StringWriter();
        // Debug.Log writes to Console, so redirecting Console captures the manager's messages.
        Console.SetOut(log);
        Manager.LoadScene("");
        Manager.LoadSceneAsync("Nowhere");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // The empty name gets its own message, while the unknown one carries LoadLevel's 'not in
        // the build' text.
        Assert.Contains("Can't load scene: Level name to set", log.ToString());
        Assert.Contains("Can't load scene: Scene 'Nowhere'", log.ToString());
    }

    [Fact]
    public void ToggleSoundAndMusicSetSettingSpriteAndMusic()
    {
        Load("MainMenu");
        Manager.ToggleSound();
        Assert.Equal(0, GeneralSettings.soundOn);
        Assert.Equal("SoundOff", Manager.Sound.image.sprite.name);
        // Two toggles bring music back on, which must also restart the music source.
        Manager.ToggleMusic();
        Manager.ToggleMusic();
        Assert.Equal("MusicOn", Manager.Music.image.sprite.name);
        Assert.True(SoundManagerScript.Music.isPlaying);
        Manager.ToggleMusic();
        Assert.Equal(0, GeneralSettings.musicOn);
        Assert.Equal("MusicOff", Manager.Music.image.sprite.name);
        Assert.False(SoundManagerScript.Music.isPlaying);
    }

    [Fact]
    public void SoundEffectsPlayOnlyWithSoundOn()
    {
        Load("MainMenu");
        AudioSource[] effects = Engine.Objects.Where(o => o.transform.parent == Object("SoundManager").transform && o.name != "Music")
            .Select(o => o.GetComponent<AudioSource>()).ToArray();
        // Off is tried before on: AudioSource.Play sets isPlaying and only Stop clears it, so an
        // 'on' round first would leave all nine playing during the 'off' round.
        foreach (int soundOn in new[] { 0, 1 })
        {
            GeneralSettings.soundOn = soundOn;
            Manager.PlayClickSound();
            // Every method whose name starts with 'play' and ends with 'Sound' is called with no
            // target and no arguments, so each must be static and take no parameters.
            foreach (var play in typeof(SoundManagerScript).GetMethods().Where(m => m.Name.StartsWith("play") && m.Name.EndsWith("Sound")))
                play.Invoke(null, null);
            // Ten sound children minus Music leaves nine effects: all must be playing when sound
            // is on and none when it is off.
            Assert.Equal(9, effects.Count(effect => effect.isPlaying == (soundOn == 1)));
        }
    }

    [Fact]
    public void InAppRequestGoesToTheAndroidActivity()
    {
        Load("MainMenu");
        Manager.StartInAppProcess("coins_100");
        // The activity object is named after its class plus currentActivity, and Calls is never
        // cleared, so only the ending of the last call is checked.
        Assert.EndsWith("currentActivity.PorukaOdUnity(coins_100)", AndroidJavaObject.Calls.Last());
    }

    [Fact]
    public void HideBannerReachesTheCMS()
    {
        Load("MainMenu");
        Manager.HideBanner();
        // Instance is set by the CMS's Awake in the frame that Load steps.
        Assert.True(ZenvirixCMS.Instance.bannerHidden);
    }

    [Fact]
    public void WinPanelCountsUpShowsStarsThenEnablesButtonsAndAsksInterstitial()
    {
        GeneralSettings.worldNumber = 3;
        GeneralSettings.levelNumber = 7;
        GeneralSettings.currentPoints = 1250;
        GeneralSettings.currentGold = 40;
        Load("Level");
        WinPanelScript win = Object("WinPanel").GetComponent<WinPanelScript>();
        // World 3 takes W3Name, and level 7 is padded to two digits.
        Assert.Equal("Kingdom of West", win.worldText.text);
        Assert.Equal("Level 07", win.levelText.text);
        // Two stars are shown. After one second the buttons are still off. After three more
        // seconds the counts have reached their totals, only stars one and two have played their
        // sound and particles, and the buttons are on.
        win.PlayStarsCoroutine(2);
        Frames(1);
        Assert.False(win.buttons[0].interactable);
        Frames(3);
        Assert.Equal("1250", win.pointsText.text);
        Assert.Equal("40", win.coinsText.text);
        Assert.True(SoundManagerScript.Star2.isPlaying);
        Assert.False(SoundManagerScript.Star3.isPlaying);
        Assert.True(win.star2.transform.Find("WinStarParticle").GetComponent<ParticleSystem>().isPlaying);
        Assert.False(win.star3.transform.Find("WinStarParticle").GetComponent<ParticleSystem>().isPlaying);
        Assert.All(win.buttons, button => Assert.True(button.interactable));
        Assert.Equal("interstitial_level_end", ZenvirixCMS.Instance.lastAction);
    }

    [Fact]
    public void WorldPickerMovesBetweenWorlds()
    {
        WorldChange picker = OpenPicker();
        Assert.Equal("North", Text("WorldNames"));
        picker.MoveRight();
        // World 2 shows EarnedStarsPerWorld[1], 12, out of 81.
        Assert.Equal("12/81", Text("WorldStars"));
        Assert.True(Object("ButtonLeft").GetComponent<Button>().interactable);
        // A second of frames finishes the slide, after which only W2 is active.
        Frames(1);
        Assert.True(Object("W2").activeSelf && !Object("W1").activeSelf);
        picker.MoveRight();
        Frames(1);
        picker.MoveLeft();
        Frames(1);
        Assert.Equal("East", Text("WorldNames"));
        Assert.True(Object("ButtonRight").GetComponent<Button>().interactable);
        Assert.True(Object("W2").activeSelf && !Object("W3").activeSelf);
        picker.resetStarCount();
        // resetStarCount shows the first world's 5, padded to two digits, even though world 2 is
        // on screen.
        Assert.Equal("05/81", Text("WorldStars"));
    }

    [Fact]
    public void SwipePast190ChangesWorld()
    {
        OpenPicker();
        // A drag of 250 to the left goes forward one world, and 250 to the right goes back.
        Drag(-250);
        Assert.Equal("East", Text("WorldNames"));
        Drag(250);
        Assert.Equal("North", Text("WorldNames"));
    }

    [Fact]
    public void NoWorldChangeDuringASlideOrOnAShortOrOverriddenSwipe()
    {
        WorldChange picker = OpenPicker();
        // Three moves follow each other with no frames between them, all within the slide that the
        // first one starts; the picker must end on East.
        picker.MoveRight();
        picker.MoveRight();
        picker.MoveLeft();
        Assert.Equal("East", Text("WorldNames"));
        // A drag of 150 is too short to change the world, and with overRideNeeded set even 250
        // changes nothing.
        Drag(150);
        Input.overRideNeeded = true;
        Drag(250);
        Assert.Equal("East", Text("WorldNames"));
    }
}
