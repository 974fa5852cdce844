/// <summary>
/// The game's settings and progress, shared by every scene. soundOn and musicOn are 1 for on and 0 for off,
/// and index the button sprite arrays.
/// </summary>
public static class GeneralSettings
{
    public static int loadLevelPicker = 0;
    public static int soundOn = 1;
    public static int musicOn = 1;

    // Placeholder kingdom names.
    public static string W1Name = "North";
    public static string W2Name = "East";
    public static string W3Name = "West";

    public static int worldNumber = 1;
    public static int levelNumber = 1;
    public static int[] EarnedStarsPerWorld = new int[3];
    public static int currentPoints;
    public static int currentGold;

    public static string cms_interstitial_level_end = "interstitial_level_end";

    public static void ToggleSound()
    {
        soundOn = soundOn == 1 ? 0 : 1;
    }

    public static void ToggleMusic()
    {
        musicOn = musicOn == 1 ? 0 : 1;
        if (musicOn == 1)
            SoundManagerScript.playMusic();
        else
            SoundManagerScript.stopMusic();
    }
}
