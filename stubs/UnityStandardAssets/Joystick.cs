// Stand-in for the joystick of Unity's Standard Assets cross-platform input, the image that a
// finger drags to walk in mode mobile: while a finger that began on it is held, the Horizontal and
// Vertical axes are its offset from the centre divided by the radius (half the width), within
// -1..1, and they go back to 0 when it ends.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class Joystick : MonoBehaviour
    {
        int finger = -1;

        void Update()
        {
            var rect = (RectTransform)transform;
            float radius = rect.sizeDelta.x / 2;
            for (int i = 0; i < Input.touchCount; i++)
            {
                var t = Input.GetTouch(i);
                Vector2 d = t.position - rect.anchoredPosition;
                if (t.phase == TouchPhase.Began && d.magnitude < radius) finger = t.fingerId;
                if (t.fingerId != finger) continue;
                bool ended = t.phase == TouchPhase.Ended;
                Input.axes["Horizontal"] = ended ? 0 : Mathf.Clamp(d.x / radius, -1, 1);
                Input.axes["Vertical"] = ended ? 0 : Mathf.Clamp(d.y / radius, -1, 1);
                if (ended) finger = -1;
            }
        }
    }
}
