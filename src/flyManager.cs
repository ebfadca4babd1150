/*
 * Toggles a flying mode on a first-person controller from a UI button, and moves the controller
 * vertically from up and down buttons. appui switches gravity, jump speed, ground stick force and
 * colliderMgr's trigger flag between walking and flying values. It restores the jump speed saved
 * in Start. While entree is set through EstEntre, each direction moves only if the previous move
 * went the other way. setCanFly blocks both directions.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class flyManager : MonoBehaviour {
	
	public GameObject upBut;
	public GameObject downBut;
	
	/// <summary>
	/// This starts false, so the first appui turns flying on.
	/// </summary>
	private bool flyActive ;
	
	public float vitesseFly = 1f;
	
	public FirstPersonController cameraFP;
	public GameObject colliderMgr ;
	
	/// <summary>
	/// Records the last direction moved. It starts at "up", so if entree is set before any move,
	/// only a downward step is allowed first.
	/// </summary>
	private string appuiPrec = "up" ;
	
	private bool entree;
	
	private float vitesseSautInit;
	
	private bool canFly = true;
	
	// Use this for initialization
	void Start () {
		upBut.SetActive(false);
		downBut.SetActive(false);
		// The jump speed is saved before any toggle so appui can restore it. Gravity 2 and stick
		// force 10 are fixed values instead.
		vitesseSautInit = cameraFP.m_JumpSpeed ;
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
	}
	
	
	public void appui(){
		
		if(flyActive){
			
			flyActive = false;
			GetComponent<UnityEngine.UI.Image>().color = Color.white;
			upBut.SetActive(false);
			downBut.SetActive(false);
			
			
			cameraFP.m_GravityMultiplier = 2f;
			cameraFP.m_JumpSpeed = vitesseSautInit;
			cameraFP.m_StickToGroundForce = 10f ;
			
			colliderMgr.GetComponent<Collider>().isTrigger = false;
			
			
		}else{
			flyActive = true;
			
			GetComponent<UnityEngine.UI.Image>().color = Color.yellow;
			upBut.SetActive(true);
			downBut.SetActive(true);
			
			cameraFP.m_GravityMultiplier = 0f;
			cameraFP.m_JumpSpeed = 0;
			cameraFP.m_StickToGroundForce = 0f ;
			
			// As a trigger, this collider stops blocking physically and reports trigger events
			// instead.
			colliderMgr.GetComponent<Collider>().isTrigger = true;
			
			
			
		}
		
	}
	
	
	
	
	
	
	
	public void upAppui(){
		
		if(canFly){
		
			if(!entree){
				// The controller's transform is moved directly, by vitesseFly units per second of
				// frame time. For example, vitesseFly 1 at 60 fps gives about 0.017 units per
				// call.
				cameraFP.transform.position = new Vector3(cameraFP.transform.position.x , cameraFP.transform.position.y + (vitesseFly * Time.deltaTime) , cameraFP.transform.position.z);
				appuiPrec = "up";
			}else{
				if(appuiPrec == "down"){
					cameraFP.transform.position = new Vector3(cameraFP.transform.position.x , cameraFP.transform.position.y + (vitesseFly * Time.deltaTime) , cameraFP.transform.position.z);
					appuiPrec = "up";
				}
			}
		}
			
		
	}
	
	
	
	public void downAppui(){
		
		if(canFly){
		
			if(!entree){
				cameraFP.transform.position = new Vector3(cameraFP.transform.position.x , cameraFP.transform.position.y - (vitesseFly * Time.deltaTime) , cameraFP.transform.position.z);
				appuiPrec = "down";
			}else{
				if(appuiPrec == "up"){
					cameraFP.transform.position = new Vector3(cameraFP.transform.position.x , cameraFP.transform.position.y - (vitesseFly * Time.deltaTime) , cameraFP.transform.position.z);
					appuiPrec = "down";
					
				}
			}
		}
		
		
		
	}
	
	
	public void EstEntre(){
		
		entree = true;
		
		
	}
	
	public void EstSorti(){
		
		entree = false;
		
		
	}
	
	
	public void setCanFly(bool nv){
		
		canFly = nv;
		
	}
	
	
}
