/*
 * Orbits this camera around target under mouse control. Start seeds yaw and pitch from the current
 * Euler angles and stops any attached Rigidbody from rotating. When a target is set, LateUpdate
 * turns the mouse axes into new angles and the scroll wheel into a clamped distance. It then
 * shortens that distance if a Linecast hits geometry and places the camera that far behind the
 * target along the new rotation.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Orbit with zoom")]
public class MouseOrbitImproved : MonoBehaviour {
     
    public Transform target;
 
    public float distance = 5.0f;
    public float xSpeed = 120.0f;
    public float ySpeed = 120.0f;
    
    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;  
 
    public float distanceMin = .5f;
    public float distanceMax = 15f;
 
    private Rigidbody rigidbody;
        
        float x = 0.0f;
        float y = 0.0f;
     
    // Use this for initialization
    void Start () {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        // Pitch above 180 is mapped to a negative angle, so 350 becomes -10 and the clamp against
        // yMinLimit treats it as slightly below level.
        y = angles.x > 180f ? angles.x - 360f : angles.x;
    
        rigidbody = GetComponent<Rigidbody>();
    
        // Make the rigid body not change rotation
           if (rigidbody != null)
        {
            rigidbody.freezeRotation = true;
        }
    }
     
    void LateUpdate ()
        {
            if (target) {
   // Yaw speed grows with distance: at distance 5, a full axis value adds 120 * 5 * 0.02 = 12
   // degrees in one frame.
   x += Input.GetAxis("Mouse X") * xSpeed * distance * 0.02f;
                y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;    y = ClampAngle(y, yMinLimit, yMaxLimit);
                  Quaternion rotation = Quaternion.Euler(y, x, 0);     
            // Scrolling forward shrinks the distance. An axis value of 0.1 at distance 5 gives 5 -
            // 0.5 = 4.5, which is then held between distanceMin and distanceMax.
            distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * 5, distanceMin, distanceMax);   
                        RaycastHit hit;        
             // If geometry lies between the target and the camera, the distance becomes the hit
             // distance so the camera is pulled in to the obstacle. This change persists into
             // later frames.
             if (Physics.Linecast (target.position, transform.position, out hit))         
             {             
       distance =hit.distance;        
             }              
                  Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);           
                 Vector3 position = rotation * negDistance + target.position;                 
                 transform.rotation = rotation;                   
                 transform.position = position;             
             }
             
          }
     
    /// <summary>
    /// Wraps the angle by 360 at most once before clamping, so -370 becomes -10, which stays inside
    /// the default -20 to 80 range.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max) {
     if (angle < -360)
         angle += 360;
     if (angle > 360)
         angle -= 360;
     return Mathf.Clamp (angle, min, max);  
    }
    
}
