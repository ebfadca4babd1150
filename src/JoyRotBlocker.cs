using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

/// <summary>
/// Joy rot blocker.
/// </summary>
public class JoyRotBlocker : MonoBehaviour {
	
	public GameObject swp;

	public GameObject construct;

	private int fingerIdJoy = -1;

	private bool joyIsFirst;
	// Update is called once per frame
	void Update () 
	{

		List<RaycastResult> uiSousDoigt = IsPointerOverUIObject ();

		// Uses the mouse position, which Unity maps to the single touch, to find the topmost UI
		// element under it.
		if (Input.touchCount == 1 && uiSousDoigt.Count>0)
		{
			// UI hits are compared by object name, so another object with the same name also
			// counts as the joystick.
			if (uiSousDoigt [0].gameObject.transform.name == transform.name) 
			{
				
				swp.GetComponent<swiper> ().setIdToNotCheck (Input.GetTouch (0).fingerId);
				construct.GetComponent<Constructeur> ().setCanUseTool (false);
			}
		}

		if (Input.touchCount == 2) 
		{
			List<RaycastResult> uiSousDoigt2 = IsPointerTwoOverUIObject ();
			if (uiSousDoigt2.Count > 0) 
			{
				if (uiSousDoigt2 [0].gameObject.transform.name == transform.name) 
				{
					// The second finger's id is excluded from swiping so the joystick finger does
					// not rotate the camera.
					swp.GetComponent<swiper> ().setIdToNotCheck (Input.GetTouch (1).fingerId);
					construct.GetComponent<Constructeur> ().setCanUseTool (false);
				}
			}
		}

		if (Input.touchCount == 0) 
		{
			// 1000 is passed once no finger is down, so the excluded finger id is cleared.
			swp.GetComponent<swiper> ().setIdToNotCheck (1000);
			construct.GetComponent<Constructeur> ().setCanUseTool (true);

		}

		if (Input.touchCount == 2) 
		{
			// With two fingers down the tool is always disabled, whether or not either finger is
			// on the joystick.
			construct.GetComponent<Constructeur> ().setCanUseTool (false);
		}
	}

	/// <summary>
	/// Gets the user interface objects under the pointer.
	/// </summary>
	/// <returns>The raycast results of the user interface objects under the pointer.</returns>
	private List<RaycastResult> IsPointerOverUIObject() {

		PointerEventData eventDataCurrentPosition = new PointerEventData (EventSystem.current);
		eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		List<RaycastResult> results = new List<RaycastResult>();
		EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

		return results;
	}

	/// <summary>
	/// Gets the user interface objects under the second touch.
	/// </summary>
	/// <returns>The raycast results of the user interface objects under the second touch.</returns>
	private List<RaycastResult> IsPointerTwoOverUIObject() {

		PointerEventData eventDataCurrentPosition = new PointerEventData (EventSystem.current);
		// Reads touch index 1, so this is only valid while at least two touches exist.
		eventDataCurrentPosition.position = new Vector2(Input.GetTouch(1).position.x, Input.GetTouch(1).position.y);
		List<RaycastResult> results = new List<RaycastResult>();
		EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

		return results;
	}
}
