/*
 * Switches between two objects and two animations on every new tap or mouse press anywhere on
 * screen. Start puts it in the off state, and each press flips objectState and calls the matching
 * activate or deactivate method.
 */
using UnityEngine;

public class TogglableItem : MonoBehaviour
{
	enum TOGGLE_STATE
	{
		OBJECT_OFF,
		OBJECT_ON
	}

	public Animation	idleAnimation;
	public Animation	playAnimation;

	public GameObject	objectOn;
	public GameObject	objectOff;

	TOGGLE_STATE objectState = TOGGLE_STATE.OBJECT_OFF;

	void Start ()
	{
		ObjectDeactivate ();
	}

	void Update ()
	{
		if ((Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) || Input.GetMouseButtonDown (0)) {
			if (objectState == TOGGLE_STATE.OBJECT_OFF) {
				ObjectActivate ();
			} else if (objectState == TOGGLE_STATE.OBJECT_ON) {
				ObjectDeactivate ();
			}
		}
	}

	void ObjectActivate ()
	{
		// Objects are swapped only when both are assigned; the state still changes either way.
		if (objectOff && objectOn) {
			objectOff.SetActiveRecursively (false);
			objectOn.SetActiveRecursively (true);
		}
		
		// Animations are swapped only when both are assigned.
		if (idleAnimation && playAnimation) {
			idleAnimation.Stop ();
			playAnimation.Play ();
		}

		objectState = TOGGLE_STATE.OBJECT_ON;
	}

	void ObjectDeactivate ()
	{
		if (objectOff && objectOn) {
			objectOff.SetActiveRecursively (true);
			objectOn.SetActiveRecursively (false);
		}
		
		if (idleAnimation && playAnimation) {
			playAnimation.Stop ();
			idleAnimation.Play ();
		}

		objectState = TOGGLE_STATE.OBJECT_OFF;
	}

}
