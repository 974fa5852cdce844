/*
 * Turns a horizontal mouse drag on this object's collider into a single world change on the
 * WorldChange found on WorldsHolder.
 */
using UnityEngine;

public class WorldsSwipeScript : MonoBehaviour 
{
	float lastMousePos;
	WorldChange worldChangeScript;
	float deltaMovement;
	bool canDrag;

    void Start()
    {
		lastMousePos = 0;
		worldChangeScript = GameObject.Find ("WorldsHolder").GetComponent<WorldChange> ();
    }

	void OnMouseDown()
	{
		if(!Input.overRideNeeded)
		{
			lastMousePos = UnityEngine.Input.mousePosition.x;
			canDrag = true;
		}
	}

	void OnMouseDrag()
	{
		if (!Input.overRideNeeded) {
			if (canDrag) {
				deltaMovement = UnityEngine.Input.mousePosition.x - lastMousePos;
				// A drag of more than 190 pixels to the right shows the previous world, and one to
				// the left shows the next. canDrag stays false until the next press, so each drag
				// moves at most one world.
				if (deltaMovement > 190) {
					worldChangeScript.MoveLeft ();
					deltaMovement = 0;
					canDrag = false;
				} else if (deltaMovement < -190) {
					worldChangeScript.MoveRight ();
					deltaMovement = 0;
					canDrag = false;
				} //OVERDRAGING PROTECTION, DO NOTHING IF DRAG IS INTERUPTED
			}
		}
	}
}
