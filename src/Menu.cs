using UnityEngine;

/// <summary>
/// A menu panel, opened and closed through the "IsOpen" bool of the Animator on its object.
/// </summary>
public class Menu : MonoBehaviour
{
    public bool IsOpen
    {
        get { return GetComponent<Animator>().GetBool("IsOpen"); }
        set { GetComponent<Animator>().SetBool("IsOpen", value); }
    }
}
