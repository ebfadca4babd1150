// Stand-in for the first-person controller of Unity's Standard Assets (the game uses a modified
// copy whose fields below are public): it moves the player with the Horizontal and Vertical axes
// at m_RunSpeed, along where the view faces on the ground plane, and turns the view with the mouse
// axes, until "desactRV" leaves the view to the touch swiper. Only what the scripts set and call.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        public float m_JumpSpeed = 10;
        public float m_RunSpeed = 5;
        public float m_GravityMultiplier = 2;
        public float m_StickToGroundForce = 10;
        bool rotateView = true;

        void Update()
        {
            // The camera is the player's first child, as in the asset's prefab.
            var cam = transform.GetChild(0);
            if (rotateView)
            {
                transform.Rotate(0, Input.GetAxis("Mouse X") * 2, 0);
                cam.localRotation = cam.localRotation * Quaternion.Euler(-Input.GetAxis("Mouse Y") * 2, 0, 0);
            }
            // The swiper turns the camera, not the player: the walk follows the camera, flattened.
            Vector3 forward = cam.forward, right = cam.right;
            forward.y = 0; right.y = 0;
            forward.Normalize(); right.Normalize();
            var move = forward * Input.GetAxis("Vertical") + right * Input.GetAxis("Horizontal");
            transform.position = transform.position + move * m_RunSpeed * Time.deltaTime;
        }

        void desactRV()
        {
            rotateView = false;
        }
    }
}
