using UnityEngine;

public class MouseLook : MonoBehaviour {

	public float mouseSensitivity = 100.0f;
	public float clampAngle = 80.0f;

	private float rotY = 0.0f; // rotation around the up/y axis
	private float rotX = 0.0f; // rotation around the right/x axis

		// Use this for initialization
		void Start () {
		Vector3 rot = transform.localRotation.eulerAngles;
		rotY = rot.y;
		rotX = rot.x > 180f ? rot.x - 360f : rot.x;
		}
		
		// Update is called once per frame
		void Update () {

			float mouseX = Input.GetAxis("Mouse X");
			float mouseY = -Input.GetAxis("Mouse Y");
			
			// Scaling by Time.deltaTime makes turn speed independent of frame rate; with
			// sensitivity 100 an axis value of 1 held for one second turns 100 degrees.
			rotY += mouseX * mouseSensitivity * Time.deltaTime;
			rotX += mouseY * mouseSensitivity * Time.deltaTime;
			
			// Clamping pitch to plus or minus clampAngle, 80 degrees by default, keeps the view
			// from flipping over the top or bottom.
			rotX = Mathf.Clamp (rotX, -clampAngle, clampAngle);
			
			// Roll is always zero, and the rotation is set in world space even though it was read
			// from the local rotation.
			transform.rotation = Quaternion.Euler(rotX, rotY, 0.0f);

		}
}
