/*
 * Holds static handles to the game's audio sources and gates every sound on the global settings.
 * `Start` fills the handles from child objects found by name, so any static call made before that
 * runs finds a null field. Each effect plays only when `soundOn` is 1, and music only when
 * `musicOn` is 1. Every sound except the click is skipped while it is already playing. If several
 * instances exist, the last `Start` to run sets the shared fields.
 */
using UnityEngine;

public class SoundManagerScript : MonoBehaviour
{
    public static AudioSource Click;
    public static AudioSource Error;
    public static AudioSource Find;
    public static AudioSource Hint;
    public static AudioSource Music;
    public static AudioSource TimeUp;
    public static AudioSource Win;

    public static AudioSource Star1;
    public static AudioSource Star2;
    public static AudioSource Star3;

    void Start()
    {
        // Each named child must exist and hold an `AudioSource`; otherwise `Find` returns null and
        // the `GetComponent` call throws.
        Click       = gameObject.transform.Find("Click").GetComponent<AudioSource>();
        Error       = gameObject.transform.Find("Error").GetComponent<AudioSource>();
        Find        = gameObject.transform.Find("Find").GetComponent<AudioSource>();
        Hint        = gameObject.transform.Find("Hint").GetComponent<AudioSource>();
        Music       = gameObject.transform.Find("Music").GetComponent<AudioSource>();
        TimeUp      = gameObject.transform.Find("TimeUp").GetComponent<AudioSource>();
        Win         = gameObject.transform.Find("Win").GetComponent<AudioSource>();
        Star1       = gameObject.transform.Find("Star1").GetComponent<AudioSource>();
        Star2       = gameObject.transform.Find("Star2").GetComponent<AudioSource>();
        Star3       = gameObject.transform.Find("Star3").GetComponent<AudioSource>();
    }

    public static void playClickSound()
    {
        // There is no `isPlaying` check, so quick repeated clicks restart the sound.
        if(GeneralSettings.soundOn == 1)
            Click.Play();
    }
    public static void playErrorSound()
    {
        if ((GeneralSettings.soundOn == 1)&&(!Error.isPlaying))
            Error.Play();
    }

    public static void playFindSound()
    {
        if ((GeneralSettings.soundOn == 1)&&(!Find.isPlaying))
            Find.Play();
    }
    public static void playHintSound()
    {
        if ((GeneralSettings.soundOn == 1) && (!Hint.isPlaying))
            Hint.Play();
    }

    public static void playMusic()
    {
        if ((GeneralSettings.musicOn == 1)&&(!Music.isPlaying))
            Music.Play();
    }
    public static void stopMusic()
    {
        // Ignores `musicOn`, so music stops even after the setting is turned off.
        if(Music.isPlaying)
            Music.Stop();
    }

    public static void playTimeUpSound()
    {
        if ((GeneralSettings.soundOn == 1)&&(!TimeUp.isPlaying))
            TimeUp.Play();
    }

    public static void playWinSound()
    {
        if ((GeneralSettings.soundOn == 1)&&(!Win.isPlaying))
            Win.Play();
    }

    /// <summary>
    /// The three star sounds use separate sources, so they can overlap.
    /// </summary>
    public static void playStar1Sound()
    {
        if ((GeneralSettings.soundOn == 1)&&(!Star1.isPlaying))
            Star1.Play();
    }
    public static void playStar2Sound()
    {
        if ((GeneralSettings.soundOn == 1)&&(!Star2.isPlaying))
            Star2.Play();
    }
    public static void playStar3Sound()
    {
        if ((GeneralSettings.soundOn == 1) && (!Star3.isPlaying))
            Star3.Play();
    }
}
