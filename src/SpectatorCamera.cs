using UnityEngine;

public class SpectatorCamera : MonoBehaviour {

        private float mHdg = 0.0f;//heading : horizontal orientation
        private float mPitch = 0.0f;

        public float sensitivityX = 4.0f;
        public float sensitivityY = 4.0f;

        public float moveSpeed = 18.0f;

        public float AngleYMin = -360.0f;
        public float AngleYMax = 360.0f;

        void Start()
        {

        }

        void Update()
        {
            // Mouse movement is scaled by sensitivity but not by deltaTime, while movement is
            // scaled by deltaTime so the speed does not depend on frame rate.
            float mouseDeltaX = Input.GetAxis("Mouse X") * sensitivityX;
            float mouseDeltaY = Input.GetAxis("Mouse Y") * sensitivityY;

            //We send these values to the 3 functions( move forwards, change
            MoveForwards(Input.GetAxis("Vertical") * moveSpeed * Time.deltaTime);
            //Heading and straf)
            ChangeHeading(mouseDeltaX);
            // Mouse Y is negated so that moving the mouse up looks up, because a positive pitch
            // around x tilts the view down.
            ChangePitch(-mouseDeltaY);
            Strafe(Input.GetAxis("Horizontal") * moveSpeed * Time.deltaTime);


        }


        private void MoveForwards(float aVal)
        {

            //permet d'aller dans la direction où l'on regarde lors de l'appuie sur le bouton
            Vector3 forward = transform.forward;
            forward.Normalize();
            transform.position += aVal * forward;
        }
        private void Strafe(float aVal)
        {

            transform.position += aVal * transform.right;
        }
        private void ChangeHeight(float aVal)
        {

            transform.position += aVal * Vector3.up;
        }
        private void ChangeHeading(float aVal)
        {
            //Changements des valeurs mHdg et mPitch pour pouvoir rotater dans la bonne direction
            mHdg += aVal;
            WrapAngle(ref mHdg);
            //transform.eulerAngles=(50, 50, 20) correspond à une rotation de 50° suivant x, suivant y, suivant z
            transform.localEulerAngles = new Vector3(mPitch, mHdg, 0);
        }
        private void ChangePitch(float aVal)
        {
            mPitch += aVal;
            // The pitch is wrapped first and then clamped, so with the default limits of -360 to
            // 360 the clamp changes nothing.
            WrapAngle(ref mPitch);

            if (mPitch > AngleYMax)
                mPitch = AngleYMax;
            if (mPitch < AngleYMin)
                mPitch = AngleYMin;
            //transform.eulerAngles = (50, 50, 20) correspond à une rotation de 50° suivant x, suivant y, suivant z
            transform.localEulerAngles = new Vector3(mPitch, mHdg, 0);
        }

        /// <summary>
        /// Only one turn is added or removed, so the range stays within about ±360 as long as the
        /// per-frame change is smaller than 360. For example, 370 becomes 10.
        /// </summary>
        public static void WrapAngle(ref float angle) {
            if (angle < -360)
                angle += 360;
            if (angle > 360)
                angle -= 360;
        }
}
