// Stand-in for the first-person controller of Unity's Standard Assets (a modified copy in the game,
// with the fields below public): only what the scripts set and call.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        public float m_JumpSpeed = 10;
        public float m_RunSpeed = 10;
        public float m_GravityMultiplier = 2;
        public float m_StickToGroundForce = 10;
    }
}
