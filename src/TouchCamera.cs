/*
 * Pans, zooms and rolls the camera from touch input, once per frame. The two nullable slots in
 * oldTouchPositions hold the gesture state. Both null means no finger was down. Only slot 0 set
 * means a one-finger drag. Both set means a two-finger pinch. When the finger count changes, the
 * slots are first reset to the current positions without moving the camera, so the next frame
 * measures its deltas from a fresh starting point.
 */
using UnityEngine;

public class TouchCamera : MonoBehaviour
{
    Vector2 oldTouchVector;
    float oldTouchDistance;
    /// <summary>
    /// A non-null slot 1 marks the previous frame as a two-finger frame, and the one-finger branch
    /// reads it to detect that a pinch has just ended.
    /// </summary>
    Vector2?[] oldTouchPositions = { null, null };

    void Update()
    {
        if (Input.touchCount == 0)
        {
            oldTouchPositions[0] = oldTouchPositions[1] = null; //évite un éventuel faux mouvement
        }


        else
        if (Input.touchCount == 1)  //translation
        {
            // This resets the drag's starting point when there was no previous touch, or when the
            // previous frame was a pinch. Without it, lifting one finger of a pinch would make the
            // camera jump.
            if (oldTouchPositions[0] == null || oldTouchPositions[1] != null)
            {
                oldTouchPositions[0] = Input.GetTouch(0).position;
                oldTouchPositions[1] = null;
            }
            else
            {
                // The pixel delta from the new touch to the old one is scaled by orthographicSize
                // / pixelHeight * 2, because the view spans 2 * orthographicSize world units
                // vertically. For example, with size 5 and 1000 px height, a 100 px drag moves the
                // camera 1 unit the opposite way, so the scene follows the finger.
                Vector2 posTouch = Input.GetTouch(0).position;

                //déplacement de la caméra pour rester au plus proche de la position du touché
                transform.position = transform.position + transform.TransformDirection(((Vector2)(oldTouchPositions[0] - posTouch) * GetComponent<Camera>().orthographicSize / GetComponent<Camera>().pixelHeight) * 2f);

                oldTouchPositions[0] = posTouch;
            }

        }

        else //agrandissement ou rétrécissement
        {
            // The two fingers have just touched down, so only the starting positions, vector and
            // distance are recorded this frame.
            if (oldTouchPositions[1] == null)
            {
                //les deux doigts viennent de toucher l'écran
                oldTouchPositions[0] = Input.GetTouch(0).position;
                oldTouchPositions[1] = Input.GetTouch(1).position;

                oldTouchVector = (Vector2)(oldTouchPositions[0] - oldTouchPositions[1]);
                oldTouchDistance = oldTouchVector.magnitude;
            }


            else
            {

                //déplacement de la camera pour rester au plus proche du centre des 2 doigts
                Vector2 screen = new Vector2(GetComponent<Camera>().pixelWidth, GetComponent<Camera>().pixelHeight);
                Vector2[] touchPosition = { Input.GetTouch(0).position, Input.GetTouch(1).position };


                //rotation et agrandissement

                //mouvement de rotation
                var newTouchVector = touchPosition[0] - touchPosition[1];
                var newTouchDistance = newTouchVector.magnitude;

                // (p0 + p1 - screen) * size / height equals the old midpoint's offset from the
                // screen centre in world units. Adding it here, before the zoom, and subtracting
                // the new midpoint's offset after the zoom keeps the world point under the
                // fingers' midpoint on screen.
                transform.position = transform.position + transform.TransformDirection(((Vector2)(oldTouchPositions[0] + oldTouchPositions[1] - screen) * GetComponent<Camera>().orthographicSize / screen.y));

                // The cross product of the old and new finger vectors, divided by both lengths, is
                // the sine of the angle between them. It is clamped to [-1, 1] so that rounding
                // cannot push Asin out of its domain, then converted to degrees for a roll about
                // the view axis.
                transform.localRotation *= Quaternion.Euler(new Vector3(0, 0, Mathf.Asin(Mathf.Clamp((oldTouchVector.y * newTouchVector.x - oldTouchVector.x * newTouchVector.y) / oldTouchDistance / newTouchDistance, -1, 1)) / Mathf.PI * 180));

                //mouvement d'ajustement
                GetComponent<Camera>().orthographicSize *= oldTouchDistance / newTouchDistance;
                // This uses the size just rescaled by old / new distance. For example, fingers
                // moving from 100 to 200 px apart halve the size and zoom in.
                transform.position -= transform.TransformDirection((touchPosition[0] + touchPosition[1] - screen) * GetComponent<Camera>().orthographicSize / screen.y);



                // These values become the baseline for the next frame's deltas.
                oldTouchPositions[0] = touchPosition[0];
                oldTouchPositions[1] = touchPosition[1];
                oldTouchVector = newTouchVector;
                oldTouchDistance = newTouchDistance;
            }
        }

    }

}
