using UnityEngine;
using Utiles;
using sydenor;

/// <summary>
/// Highlights the block under a fixed screen point while the build camera is active.
/// </summary>
public class ConstructMod : MonoBehaviour
{
	public Camera cameraModel;
	private GameObject highHitPrec; //le dernier hit qui a été highlighted, pas encore détruit
	private float xRay=2f;
	private float yRay=2f;
	private IdPosStruct ipsHighl;
	public SceneMgrGame smg;
	private void Start () {
		// This is a placeholder with no ObjBasicScript, so it never gets EnlevHighlight and the
		// first hit always counts as new.
		highHitPrec=new GameObject(); //un objet vide
		// Id "non" matches no block until setIpsHighl is called.
		ipsHighl=new IdPosStruct(new Vector3(0,0,0),"non");
	}
	private void Update () {
		if(cameraModel.gameObject.activeSelf){ //si la camera est en construction
			/*HIGHLIGHT*/
			RaycastHit hitHighl;
			Ray rayHighl = cameraModel.ScreenPointToRay(new Vector3(xRay,yRay,0));
			if (Physics.Raycast(rayHighl, out hitHighl, 10)){ //si le Raycast hit quelque chose (10 sera facile à changer si il reste comme ça)
				if (hitHighl.transform.gameObject!=highHitPrec){ //si l'objet hit n'est pas celui hit précédemment
					// A block is lit only when both its id and its integer position equal
					// ipsHighl.
					if (hitHighl.transform.gameObject.GetComponent("ObjBasicScript")!=null && ipsHighl.getId()==hitHighl.transform.gameObject.GetComponent<ObjBasicScript>().getId() && ipsHighl.getPosInt().getX()==hitHighl.transform.gameObject.GetComponent<ObjBasicScript>().getPosInt().getX() && ipsHighl.getPosInt().getY()==hitHighl.transform.gameObject.GetComponent<ObjBasicScript>().getPosInt().getY() && ipsHighl.getPosInt().getZ()==hitHighl.transform.gameObject.GetComponent<ObjBasicScript>().getPosInt().getZ()){ //si l'objet hit est bien un objet qui a le scirpt ObjBasicScript est que c'est un objet du type sélectionné
						hitHighl.transform.gameObject.SendMessage("Highlight");//rendre clair l'objet hit
					}
					// The previous object gets EnlevHighlight even if it had not been lit.
					if (highHitPrec!=null && highHitPrec.GetComponent("ObjBasicScript")!=null){ //si il y avait un objet hit précédemment, l'enlever de là et le replacer dans opaque
						highHitPrec.SendMessage("EnlevHighlight");//rendre l'objet précédemment hit à son état opaque
					}
					highHitPrec=hitHighl.transform.gameObject; //le highHitPrec devient l'objet hit
				}
			}
			else{ //sinon l'objet hit c'est rien du tout, mais ne pas appliquer l'effet à des objets qui ne sont pas nulls
				if (highHitPrec!=null && highHitPrec.GetComponent("ObjBasicScript")!=null){
					highHitPrec.SendMessage("EnlevHighlight");//rendre l'objet précédemment hit à son état opaque
				}
				highHitPrec=null;
			}
		}//end if cam en const
		else{//enlever le highlight si on est pas en construction
			if (highHitPrec!=null && highHitPrec.GetComponent("ObjBasicScript")!=null){
				highHitPrec.SendMessage("EnlevHighlight");//rendre l'objet précédemment hit à son état opaque
			}
			highHitPrec=null;
		}
	}
	/// <summary>
	/// Coordinates are in pixels from the bottom-left. Any other posMod keeps the previous point
	/// (2,2 at start).
	/// </summary>
	public void setValsDivRay(string posMod){
		if(posMod=="mil"){
			xRay=Screen.width/2f;
			yRay=Screen.height*3f/4f;
		}
		else if(posMod=="gauche"){
			// For example, at 1920x1080 with 30%, x is 288 and y is 918: the centre of the
			// top-left region.
			xRay=Screen.width*smg.getPourcLongMod()/100f/2f;
			yRay=Screen.height-Screen.height*smg.getPourcLongMod()/100f/2f;
		}
		else if(posMod=="droite"){
			xRay=Screen.width-(Screen.width*smg.getPourcLongMod()/100f/2f);
			yRay=Screen.height-Screen.height*smg.getPourcLongMod()/100f/2f;
		}
	}
	public void setIpsHighl(IdPosStruct nv){
		ipsHighl=new IdPosStruct(new MyVectInt(nv.getPosInt().getX(),nv.getPosInt().getY(),nv.getPosInt().getZ()),nv.getId());
	}
}
