/*
 * Orbits the camera around a target: one-finger drags turn it, while the scroll wheel and
 * two-finger pinches change its distance. Each frame the pitch is clamped, pitch and yaw build a
 * rotation, and the camera eases toward the point that far behind the target along it.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
	
	public Transform target;
	public float distance = 1.5f;
	public int cameraSpeed = 5;
	public float xSpeed = 175f;
	public float ySpeed = 75f;
	public int yMinLimit = 10;
	public int yMaxLimit = 80;
	public float minDistance=0.5f;
	public float maxDistance=1.5f;
	public float pinchSpeed;
	private float lastDist;
	private float curDist;
	
	private float x = 0.0f;
	private float y = 0.0f;
	private Touch touch;
	
	// Use this for initialization
	void Start ()
	{
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		// Euler pitch comes back in 0..360, so 350 becomes -10 before it is clamped.
		y = angles.x > 180f ? angles.x - 360f : angles.x;
		
		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
	}
	
	void Update()
	{
		if(target && GetComponent<Camera>())
		{
			// The scroll step is proportional to the current distance: scroll 0.1 at distance 1.5
			// adds 0.15.
			distance+=Input.GetAxis("Mouse ScrollWheel")*distance;
			
			distance = Mathf.Clamp(distance, minDistance, maxDistance);
			
			if(Input.touchCount == 1)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					touch = Input.GetTouch(0);
					
					// At the default xSpeed of 175, a 10-pixel horizontal drag adds 10*175*0.02 =
					// 35 degrees of yaw.
					x += touch.deltaPosition.x * xSpeed * 0.02f;
					y -= touch.deltaPosition.y * ySpeed * 0.02f;
				}
			}
			
			// zoom
			if(Input.touchCount > 1)
			{
				// A new pinch starts from the spread its fingers have now.
				if(Input.GetTouch(1).phase == TouchPhase.Began)
				{
					lastDist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
				}
				if(Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
				{
					Touch touchZero = Input.GetTouch(0);
					Touch touchOne = Input.GetTouch(1);
					curDist = Vector2.Distance(touchZero.position, touchOne.position);
					
					// Spreading fingers move the camera away and pinching brings it closer.
					if ( curDist > lastDist )
					{
						distance += Vector2.Distance (touchZero.deltaPosition, touchOne.deltaPosition)*pinchSpeed/10;
					}
					else
					{
						distance -= Vector2.Distance (touchZero.deltaPosition, touchOne.deltaPosition)*pinchSpeed/10;
					}
					
					lastDist = curDist;
				}
			}
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
			Vector3 position = rotation * negDistance + target.position;
			
			// With cameraSpeed 5 at 60 fps, each frame covers about 8% of the gap, while the
			// rotation snaps at once.
			transform.position = Vector3.Lerp(transform.position, position, cameraSpeed * Time.deltaTime);
			transform.rotation = rotation;
		}
	}
	
	static float ClampAngle (float angle, float min, float max) {
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp (angle, min, max);
	}
}
