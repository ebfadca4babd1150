/*
 * Unity component whose only method, Start, has an empty body.
 */
using UnityEngine;

public class taille : MonoBehaviour {

	void Start () {
	
	}
}
