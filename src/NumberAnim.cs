using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Counts the Text on this object up from 0 to a number over one second, a frame at a time.
/// </summary>
public class NumberAnim : MonoBehaviour
{
    public void animateNumber(int number)
    {
        StartCoroutine(CountUp(number));
    }

    IEnumerator CountUp(int number)
    {
        Text text = GetComponent<Text>();
        for (float elapsed = 0; elapsed < 1; elapsed += Time.deltaTime)
        {
            text.text = ((int)(number * elapsed)).ToString();
            yield return null;
        }
        text.text = number.ToString();
    }
}
