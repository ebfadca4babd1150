/*
 * Swings a door open or shut about a vertical hinge. The door is parented to a temporary pivot
 * object, and that pivot is rotated over several frames. effectuerRot chooses between opening and
 * closing from ouvertOuFerme, and ignores calls while a swing is still running. The hinge point
 * posPar is computed on the first opening and reused by every later swing. setTextureCol swaps the
 * door's material for one of two fetched from the CompManager object.
 */
using UnityEngine;
using System.Collections;

public class porteSpec : MonoBehaviour {

	bool rotating ;
	public float vitesseRot ;
	
	/// <summary>
	/// Holds "ferme" or "ouvert". It flips as soon as a swing starts, not when the swing ends.
	/// </summary>
	string ouvertOuFerme;
	private bool firstTime = true ;
	
	public float degreRot ;

	Vector3 posPar;
	
	public Texture jaune ;
	public Texture marron ;
	
	
	// Use this for initialization
	void Start () {
		
		ouvertOuFerme = "ferme" ;
	
	}
	
	public void effectuerRot(){
		
		if(!rotating){
			
			if(ouvertOuFerme == "ferme"){
				StartCoroutine(ouvrir());
				ouvertOuFerme = "ouvert";
			}else{
				StartCoroutine(fermer());
				ouvertOuFerme = "ferme";
			}
			
			
			
		} 

		
	}
	
	
	IEnumerator ouvrir(){
		rotating = true;
		
		
		// The pivot only becomes the rotation centre once it is moved to posPar below. The door's
		// yaw then follows the pivot's yaw about that point.
		GameObject pivot = new GameObject();
		
		
		
		// The hinge is computed only on the first opening, 0.5 units to one side, from the right
		// angle (0, 90, 180 or 270) nearest the yaw.
		if(firstTime){
			firstTime = false ;
			
			// For example, a yaw of 180 falls in [135, 225) and puts the hinge at x + 0.5, while a
			// yaw of 90 reaches the last branch and puts it at z + 0.5.
			if(transform.eulerAngles.y >= 135f && transform.eulerAngles.y <225f){
				posPar = new Vector3(transform.position.x + 0.5f , transform.position.y , transform.position.z);
			}else{
				if(transform.eulerAngles.y < 45f || transform.eulerAngles.y >= 315f){
					posPar = new Vector3(transform.position.x - 0.5f , transform.position.y , transform.position.z);
				}else{
					if(transform.eulerAngles.y >= 225f && transform.eulerAngles.y <315f){
						posPar = new Vector3(transform.position.x  , transform.position.y , transform.position.z - 0.5f);
					}else{
						posPar = new Vector3(transform.position.x , transform.position.y , transform.position.z + 0.5f);
					}
				}
			}
			
		}
		
		pivot.transform.position = posPar;
		
		// Setting the parent keeps the door's world pose, so only the pivot's later rotation moves
		// it.
		transform.parent = pivot.transform;
		float rotSub = 0f ;
		
		// Each frame adds vitesseRot*deltaTime, the last one only what is left of degreRot. With
		// vitesseRot 90 and degreRot 90, a swing takes about one second.
		while(rotSub < degreRot){
			
			float pas = Mathf.Min(vitesseRot * Time.deltaTime, degreRot - rotSub);
			pivot.transform.eulerAngles = new Vector3(0 , pivot.transform.eulerAngles.y + pas , 0);
			rotSub += pas ;
			yield return null;
		}
		
		// Detaching leaves the door at its rotated world pose. Destroying the pivot stops a
		// leftover object from piling up after each swing.
		pivot.transform.DetachChildren();
		Destroy(pivot);
		
		rotating = false;
	}
	
	
	IEnumerator fermer(){
		rotating = true;
		
		GameObject pivot = new GameObject();
		pivot.transform.position = posPar;
		
		transform.parent = pivot.transform;
		
		float rotSub = 0f ;
		
		while(rotSub < degreRot){
			
			float pas = Mathf.Min(vitesseRot * Time.deltaTime, degreRot - rotSub);
			// This rotates the opposite way by the same degreRot about the saved hinge, undoing
			// the opening swing.
			pivot.transform.eulerAngles = new Vector3(0 , pivot.transform.eulerAngles.y - pas , 0);
			rotSub += pas ;
			yield return null;
		}
		pivot.transform.DetachChildren();
		Destroy(pivot);
		
		rotating = false;
	}
	
	
	
	public void setTextureCol(string nomCouleur){
		// Any name other than "jaune" takes the second material.
		if(nomCouleur == "jaune"){
			GetComponent<Renderer>().material = GameObject.Find("CompManager").GetComponent<CompManager>().getMaterial("20" ,  Utiles.FonctionsUtiles.getNumMat("20","0")) ;
		}else{
			GetComponent<Renderer>().material = GameObject.Find("CompManager").GetComponent<CompManager>().getMaterial("20" ,  Utiles.FonctionsUtiles.getNumMat("20","1"));
		}
	}
	
	
	
}
