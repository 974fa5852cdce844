/*
 * Drives a three-world picker. Start shows the world stored in GeneralSettings.loadLevelPicker (0
 * means the first) and hides the others. MoveLeft and MoveRight step one world at a time: they
 * update the name, the star label and the arrow buttons, then start a coroutine that slides the
 * old world out and the new one in. The static shownWorld holds the current world, 1 to 3.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WorldChange : MonoBehaviour 
{
	Button leftButton;
	Button rightButton;
	public static int shownWorld = 1;
	public GameObject W1;
	public GameObject W2;
	public GameObject W3;

	public Text WorldNames;
	public Text WorldStars;

	/// <summary>
	/// Per-direction locks, released only when that direction's slide coroutine ends. A move either
	/// way waits for both, so repeated taps or swipes cannot start overlapping slides.
	/// </summary>
	bool leftClickable = true;
	bool rightClickable = true;

    void Start()
    {
		leftButton = GameObject.Find ("ButtonLeft").GetComponent<Button> ();
		rightButton = GameObject.Find ("ButtonRight").GetComponent<Button> ();
		// A stored value outside 0 to 3 matches no branch, so no world is hidden and the labels
		// and buttons keep their scene state.
		shownWorld=GeneralSettings.loadLevelPicker;
		if (shownWorld == 0)
			shownWorld = 1;
		if (shownWorld == 1) {
            Debug.Log("!!!!!!!! SHOW EARNED STARS FOR w1");
			rightButton.interactable = true;
			leftButton.interactable = false;
			WorldNames.text = GeneralSettings.W1Name;
			// Each world counts out of 81 stars, so 7 earned shows as 07/81.
			WorldStars.text = GeneralSettings.EarnedStarsPerWorld[0].ToString("00") + "/81";
			W2.SetActive (false);
			W3.SetActive (false);
		} else if (shownWorld == 2) {	
			leftButton.interactable = true;
			rightButton.interactable = true;
			WorldNames.text = GeneralSettings.W2Name;
			WorldStars.text = GeneralSettings.EarnedStarsPerWorld[1].ToString("00") + "/81";
			W1.SetActive (false);
			W3.SetActive (false);
		} else if (shownWorld == 3) {	
			leftButton.interactable = true;
			rightButton.interactable = false;
			WorldNames.text = GeneralSettings.W3Name;
			WorldStars.text = GeneralSettings.EarnedStarsPerWorld[2].ToString("00") + "/81";
			W1.SetActive (false);
			W2.SetActive (false);
		}
    }

	public void MoveLeft () 
	{
		// At world 1 neither branch matches, so the call does nothing. Moving onto world 1 also
		// disables the left arrow.
		if (leftClickable && rightClickable) {
			if (shownWorld == 2) {	// Opens W1
				leftClickable = false;
				leftButton.interactable = false;
				shownWorld = 1;

				WorldNames.text = GeneralSettings.W1Name;
				WorldStars.text = GeneralSettings.EarnedStarsPerWorld[0].ToString("00") + "/81";
				StartCoroutine (MoveToRight (W2, W1));
			} else if (shownWorld == 3) {
				leftClickable = false;
				// Leaving world 3 re-enables the right arrow. The left arrow stays usable for
				// reaching world 1.
				rightButton.interactable = true;
				shownWorld = 2;

				WorldNames.text = GeneralSettings.W2Name;
				WorldStars.text = GeneralSettings.EarnedStarsPerWorld[1].ToString("00") + "/81";
				StartCoroutine (MoveToRight (W3, W2));
			}
		}
	}

	public void MoveRight () 
	{
		if(rightClickable && leftClickable)
        {
            if (shownWorld == 1)
            { // Opens W2
                rightClickable = false;
                leftButton.interactable = true;
                shownWorld = 2;

                WorldNames.text = GeneralSettings.W2Name;
                WorldStars.text = GeneralSettings.EarnedStarsPerWorld[1].ToString("00") + "/81";
                StartCoroutine(MoveToLeft(W1, W2));
            }
            else if (shownWorld == 2)
            {
                rightClickable = false;
                rightButton.interactable = false;
                shownWorld = 3;

                WorldNames.text = GeneralSettings.W3Name;
                WorldStars.text = GeneralSettings.EarnedStarsPerWorld[2].ToString("00") + "/81";
                StartCoroutine(MoveToLeft(W2, W3));
            }
        }
	}

	/// <summary>
	/// Overlaps the two slides: obj2 appears halfway through obj1's clip, and obj1 is hidden half
	/// of obj2's clip later. With equal clip lengths, that is when obj1's clip ends. The right lock
	/// is released at that point, while obj2 still has half its clip to play.
	/// </summary>
	IEnumerator MoveToLeft(GameObject obj1, GameObject obj2)
	{
		obj1.GetComponent<Animation> ().Play ("CentarLeft");
		yield return new WaitForSeconds (obj1.GetComponent<Animation>().GetClip("CentarLeft").length/2);
		obj2.SetActive (true);
		obj2.GetComponent<Animation> ().Play ("RightCentar");
		yield return new WaitForSeconds (obj2.GetComponent<Animation>().GetClip("RightCentar").length/2);
		obj1.SetActive (false);
		rightClickable = true;
	}

	/// <summary>
	/// Mirror of MoveToLeft with the opposite clips. It releases the left lock that MoveLeft took.
	/// </summary>
	IEnumerator MoveToRight(GameObject obj1, GameObject obj2)
	{
		obj1.GetComponent<Animation> ().Play ("CentarRight");
		yield return new WaitForSeconds (obj1.GetComponent<Animation>().GetClip("CentarRight").length/2);
		obj2.SetActive (true);
		obj2.GetComponent<Animation> ().Play ("LeftCentar");
		yield return new WaitForSeconds (obj2.GetComponent<Animation>().GetClip("LeftCentar").length/2);
		obj1.SetActive (false);
		leftClickable = true;
	}

	/// <summary>
	/// Always writes the first world's earned-star count, whichever world is shown.
	/// </summary>
	public void resetStarCount()
	{
		WorldStars.text = GeneralSettings.EarnedStarsPerWorld [0].ToString ("00") + "/81";
	}
}
