using UnityEngine;

/// <summary>
/// Public handlers with no argument or one int can be bound to button events.
/// </summary>
public class ShopScript : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
	
	}

    public void WatchVideo()
    {

    }

    public void BuyInApp(int inApp)
    {

    }
}
