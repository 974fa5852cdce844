/*
 * Runs the level-complete panel: Start labels the world and level from GeneralSettings, and
 * PlayStarsCoroutine, given the earned star count, waits out the panel's opening clip, counts up
 * points and gold, and reveals the stars one by one with sound and particles. It then enables the
 * buttons and starts the level-end interstitial CMS action.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class WinPanelScript : MonoBehaviour 
{
	public Text							worldText;
	public Text 						levelText;
	public Text							coinsText;
	public Text							pointsText;
    public GameObject					star1;
	public GameObject					star2;
	public GameObject					star3;
    public AnimationClip				openAnimation;
    public Button[]					    buttons;

    void Start () 
    {
	    // A worldNumber outside 1 to 3 leaves worldText as set in the scene.
	    if (GeneralSettings.worldNumber == 1) 
        {
		    worldText.text = "Kingdom of " + GeneralSettings.W1Name;
	    } 
        else if (GeneralSettings.worldNumber == 2) 
        {
		    worldText.text = "Kingdom of " + GeneralSettings.W2Name;
	    } 
        else if (GeneralSettings.worldNumber == 3) 
        {
		    worldText.text = "Kingdom of " + GeneralSettings.W3Name;
	    }
	    // Pads the level to two digits, so level 5 shows as Level 05.
	    levelText.text = "Level " + GeneralSettings.levelNumber.ToString("00");
    }
    private IEnumerator PlayStars(int number)
    {		
		yield return new WaitForSeconds(openAnimation.length);
        pointsText.gameObject.GetComponent<NumberAnim>().animateNumber(GeneralSettings.currentPoints);
        coinsText.gameObject.GetComponent<NumberAnim>().animateNumber(GeneralSettings.currentGold);
        
        // Stars are cumulative: number 2 plays star1 then star2. Each star waits for its clip to
        // end before its particle burst, so the next star starts only after the previous one
        // lands. A number of 0 or less shows no stars.
        if(number>=1)
        {
            star1.GetComponent<Animation>().Play();
            SoundManagerScript.playStar1Sound();
            yield return new WaitForSeconds(star1.GetComponent<Animation>().clip.length);
            star1.transform.Find("WinStarParticle").GetComponent<ParticleSystem>().Play();
        }
        if(number>=2)
        {
            star2.GetComponent<Animation>().Play();
            SoundManagerScript.playStar2Sound();
            yield return new WaitForSeconds(star2.GetComponent<Animation>().clip.length);
            star2.transform.Find("WinStarParticle").GetComponent<ParticleSystem>().Play();
        }
        if(number>=3)
        {
            star3.GetComponent<Animation>().Play();
            SoundManagerScript.playStar3Sound();
            yield return new WaitForSeconds(star3.GetComponent<Animation>().clip.length);
            star3.transform.Find("WinStarParticle").GetComponent<ParticleSystem>().Play();
        }
        // The buttons become interactable only after the whole sequence, whatever the star count.
        foreach(Button butt in buttons)
            butt.interactable=true;

        ZenvirixCMS.Instance.StartCMSAction(GeneralSettings.cms_interstitial_level_end);
    }

    public void PlayStarsCoroutine(int number)
    {
        StartCoroutine(PlayStars(number));
    }
}
