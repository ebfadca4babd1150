/*
 * Relays each trigger enter and stay to the object named Fly as EstEntre, and each exit as
 * EstSorti.
 */
using UnityEngine;

public class camBoxColl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	
	void OnTriggerEnter (Collider other){
		GameObject.Find("Fly").SendMessage("EstEntre");

	}
	
	
	void OnTriggerStay (Collider other){
		GameObject.Find("Fly").SendMessage("EstEntre");
	}
	
	
	void OnTriggerExit (Collider other){
		GameObject.Find("Fly").SendMessage("EstSorti");
	}
	

	
	
}
