using UnityEngine;

public class ModeleCam : MonoBehaviour {


		public Camera princCam;
		public float DiffModHaut;

		// Use this for initialization
		void Start () {

				
		}
		
		// Update is called once per frame
		void Update () {

				// Copies the main camera's pose each frame, offset upward by DiffModHaut, so this
				// model always tracks the main camera.
				transform.position=new Vector3(princCam.transform.position.x,princCam.transform.position.y+DiffModHaut,princCam.transform.position.z);
				transform.rotation=princCam.transform.rotation;
		}
}
