/*
 * Turns the camera with one-finger drags on a touch screen. Update picks a touch to follow,
 * skipping the finger id set through setIdToNotCheck, and does nothing while canSwip is false.
 * When a touch begins, it records the position and the current angles. Each move then recomputes
 * pitch and yaw from the total drag since that start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class swiper : MonoBehaviour
{
    private Vector3 firstpoint;
    private Vector3 secondpoint;
    private float xAngle;
    private float yAngle;
    private float xAngDebut;
    private float yAngDebut;

	public GameObject cam;

	private int touchToCheck;
	private bool canSwip = true;
	private int idToNotCheck = 1000;


    void Start()
    {
        this.firstpoint = new Vector3(0, 0, 0);
        this.secondpoint = new Vector3(0, 0, 0);
        this.xAngle = 0.0f;
        this.yAngle = 0.0f;

        cam.transform.rotation = Quaternion.Euler(yAngle, xAngle, 0);
        
    }


	
	void Update()
	{
        bool toucheValide = false;
        int touchNum = 1000;
		if (Input.touchCount == 1 && canSwip)
        {
            if (Input.GetTouch(0).fingerId != idToNotCheck)
            {
                toucheValide = true;
                touchNum = 0;
            }
        }
		else if (Input.touchCount > 1 && canSwip)
        {
			if (Input.GetTouch (0).fingerId == idToNotCheck) {
				toucheValide = true;
				touchNum = 1;
			}
			else
			{
                     toucheValide = true;
				touchNum = 0;
			}
        }


		if (toucheValide) {
			if (Input.GetTouch (touchNum).phase == TouchPhase.Began) {
				firstpoint = Input.GetTouch (touchNum).position;
				xAngDebut = xAngle;
				yAngDebut = yAngle;
			}

			if (Input.GetTouch (touchNum).phase == TouchPhase.Moved) {
				secondpoint = Input.GetTouch (touchNum).position;
				// A full-height vertical drag changes pitch by 90 degrees, and a full-width
				// horizontal drag changes yaw by 180. Example: with height 1000, start pitch 10
				// and a 500 px drag upward, the result is 10 - 45 = -35, wrapped to 325.
				yAngle = yAngDebut - (secondpoint.y - firstpoint.y) * 90.0f / Screen.height;
				if (yAngle < 0) {
					yAngle += 360;
				}
				if (yAngle > 360) {
					yAngle -= 360;
				}

				// While pitch lies between 90 and 270, the horizontal direction is inverted.
				if (yAngle > 90 && yAngle < 270) {
					xAngle = xAngDebut - (secondpoint.x - firstpoint.x) * 180.0f / Screen.width;
				} else {
					xAngle = xAngDebut + (secondpoint.x - firstpoint.x) * 180.0f / Screen.width;
				}

				if (xAngle < 0) {
					xAngle += 360;
				}
				if (xAngle > 360) {
					xAngle -= 360;
				}


				cam.transform.rotation = Quaternion.Euler (yAngle, xAngle, 0);
			}
		}
	}	

	public void setTouchToCheck(int nval)
	{
		touchToCheck = nval;
	}

	public void setIdToNotCheck(int nval)
	{
		idToNotCheck = nval;
	}


	public void setCanSwip(bool nv)
	{
		canSwip = nv;
	}


    /// <summary>
    /// Raycasts the current mouse position through the EventSystem and returns true if any UI
    /// object lies under it.
    /// </summary>
    private bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }

}
