/*
 * Drives the in-game interface of a first-person building scene: it sets up controls, the settings
 * window and the camera layout at start, then routes every named UI action through
 * effectuerFonction. Start caches the player's run and jump speeds, picks mobile or desktop
 * controls, resets to one full-screen camera and fills the settings window from the stored
 * parameters. effectuerFonction switches between a full view, a top/bottom split with the model
 * camera on top, and a corner inset, rescaling field of view when entering or leaving the split.
 * It also opens and closes the settings, pause, inventory and info panels, freezing or restoring
 * player movement. Each action is forwarded to sydenor.SceneMgr only at the end, so the screen
 * configuration and menu read inside a branch are the values SceneMgr held before that forwarding.
 */
using UnityEngine;

public class SceneMgrGame : MonoBehaviour {
	
	/// <summary>
	/// Layout objects toggled per view: after "upScreen" only downScr is active, while after
	/// "downScreen" the other three are active and downScr is hidden.
	/// </summary>
	public GameObject upScr = null;
	public GameObject downScr = null;
	public GameObject leftScr = null;
	public GameObject rightScr = null;

	/// <summary>
	/// Buttons made non-interactable while the pause panel is open and re-enabled on leaving it;
	/// only entries active at that moment are touched.
	/// </summary>
	public GameObject[] boutonsABloquer;
	/// <summary>
	/// Buttons locked while the settings window is open, following the same active-only rule.
	/// </summary>
	public GameObject[] boutonsABloquerParams;
	/// <summary>
	/// Buttons locked while the inventory is open.
	/// </summary>
	public GameObject[] boutonsABloquerInv;
	
	/// <summary>
	/// Separator bars: barreSepH marks the top/bottom split, the D pair frames a right-hand inset
	/// and the G pair a left-hand inset.
	/// </summary>
	public GameObject barreSepH = null;	
	public GameObject barreSepHD = null;
	public GameObject barreSepVD = null;
	public GameObject barreSepHG = null;
	public GameObject barreSepVG = null;

	/// <summary>
	/// Starts false and flips on each "inventaire" action, choosing whether that action freezes or
	/// restores the player.
	/// </summary>
	private bool invActive;

	public GameObject fenPause = null;
	
	public Camera princCam = null;
	public Camera modeleCam = null;
	
	public GameObject fenParametres = null;

	/// <summary>
	/// Side length of the corner inset as a percentage of both screen width and height; it is
	/// divided by 100 to give a viewport fraction, so 30 gives a 0.3 by 0.3 inset.
	/// </summary>
	public float pourcentageEcrGD_longueur = 0;

	public GameObject swiperMobile = null;
	public GameObject controlleurMobile = null;

	public GameObject crossHair = null;
	public GameObject constructeur = null;

	public GameObject joystickBut = null;
	public GameObject jumpBut = null;

	/// <summary>
	/// Player speeds cached in Start so they can be restored after pause or inventory set them to
	/// zero on mobile.
	/// </summary>
	float jumpSpeed;
	float runSpeed;

	public GameObject fmanag=null;

	public ConstructMod constMod = null;

	public GameObject fenTips = null;

	/// <summary>
	/// Bottom bar, moved to y 288.2 when the main camera fills the screen and to 261.8 when it has
	/// only the lower half.
	/// </summary>
	public RectTransform barreBas;

	/// <summary>
	/// Shown while the info panel is open and hidden when "retour" closes it.
	/// </summary>
	public GameObject srInvCouverture;
	
	void Start(){

		// The interstitial is shown only in mobile mode and only when SceneMgr allows an ad for
		// this game.
		if(sydenor.SceneMgr.getMode()=="mobile" && sydenor.SceneMgr.cansShowGameAd()){
			sydenor.SceneMgr.showInterstitial ();	
		}

		string[] others = System.IO.File.ReadAllLines(sydenor.SceneMgr.getRessourcesFolder()+"others.txt");
		if(others[1]=="dec"){
			others[0]=(int.Parse(others[0])-1).ToString();
			if(others[0]=="0"){
				others[1]="block";
			}
			System.IO.File.WriteAllLines(sydenor.SceneMgr.getRessourcesFolder()+"others.txt",others);
		}

		// The tips window appears only when SceneMgr reports exactly one game played.
		if(sydenor.SceneMgr.getNombrePartiesJouees()==1){
			fenTips.SetActive(true);
		}

		// Read before any menu can zero them, so these are the controller's configured values.
		jumpSpeed = princCam.transform.parent.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_JumpSpeed;
		runSpeed = princCam.transform.parent.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_RunSpeed;

		if(sydenor.SceneMgr.getMode() == "mobile"){
			controlleurMobile.SetActive(true);
			swiperMobile.SetActive(true);

			// On mobile, the player object is sent "desactRV" after the touch controls are
			// enabled.
			princCam.transform.parent.SendMessage("desactRV");
		}
		else{
			controlleurMobile.SetActive(false);
			swiperMobile.SetActive(false);
		}

		// Resets to the single full-screen layout, matching the "fullscreen" configuration stored
		// below.
		downScr.SetActive(true);
		upScr.SetActive(false);
		leftScr.SetActive(false);
		rightScr.SetActive(false);

		barreSepH.SetActive(false);
		
		barreSepHD.SetActive(false);
		barreSepVD.SetActive(false);
		
		barreSepHG.SetActive(false);
		barreSepVG.SetActive(false);		

		modeleCam.gameObject.SetActive(false);
		sydenor.SceneMgr.setEcranConf("fullscreen");

		// The settings window children are indexed by position: 0 sound, 1 auto-jump, 2
		// sensitivity, 3 field of view, 4 the three-way object/tool/none choice; reordering them
		// in the hierarchy breaks every lookup here and in "retour".
		sydenor.ParamsStruct pars = sydenor.SceneMgr.getParamsStruct ();

		if(pars.sonActive()){
			fenParametres.transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Toggle>().isOn = true;
		}
		else{
			fenParametres.transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Toggle>().isOn = false;
		}

		// Auto-jump is applied by raising the step height to 0.8 and the slope limit to 90
		// degrees, against 0.6 and 45 when off; the same pairs are reapplied when settings are
		// saved.
		if(pars.autoJumpActive()){
			fenParametres.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Toggle>().isOn = true;
			princCam.transform.parent.GetComponent<CharacterController>().stepOffset = 0.8f;
			princCam.transform.parent.GetComponent<CharacterController>().slopeLimit = 90f;
		}
		else{
			fenParametres.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Toggle>().isOn = false;
			princCam.transform.parent.GetComponent<CharacterController>().stepOffset = 0.6f;
			princCam.transform.parent.GetComponent<CharacterController>().slopeLimit = 45f;
		}
		
		fenParametres.transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Slider>().minValue = 0f;
		fenParametres.transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Slider>().maxValue = 100f;
		fenParametres.transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Slider>().value = pars.getSensibilite();
		
		// At start the layout is full screen, so the slider uses the uncompensated FovG to FovD
		// range; "parametres" resets it on each opening because the split layout needs a different
		// range.
		fenParametres.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Slider>().minValue = pars.getFovG();
		fenParametres.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Slider>().maxValue = pars.getFovD();
		fenParametres.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Slider>().value = pars.getChampDeVision();
		
		// Any value other than "objet" or "outil" selects the third toggle and passes an empty
		// string to showEl; "objet" makes no showEl call at all.
		if(pars.getObjetOuOutil()=="objet"){
			fenParametres.transform.GetChild(4).transform.GetChild(0).GetComponent<UnityEngine.UI.Toggle>().isOn = true;
			fenParametres.transform.GetChild(4).transform.GetChild(1).GetComponent<UnityEngine.UI.Toggle>().isOn = false;
			fenParametres.transform.GetChild(4).transform.GetChild(2).GetComponent<UnityEngine.UI.Toggle>().isOn = false;
		}
		else if(pars.getObjetOuOutil()=="outil"){
			fenParametres.transform.GetChild(4).transform.GetChild(0).GetComponent<UnityEngine.UI.Toggle>().isOn = false;
			fenParametres.transform.GetChild(4).transform.GetChild(1).GetComponent<UnityEngine.UI.Toggle>().isOn = true;
			fenParametres.transform.GetChild(4).transform.GetChild(2).GetComponent<UnityEngine.UI.Toggle>().isOn = false;
			constructeur.GetComponent<Constructeur>().showEl("outil");
		}
		else{
			fenParametres.transform.GetChild(4).transform.GetChild(0).GetComponent<UnityEngine.UI.Toggle>().isOn = false;
			fenParametres.transform.GetChild(4).transform.GetChild(1).GetComponent<UnityEngine.UI.Toggle>().isOn = false;
			fenParametres.transform.GetChild(4).transform.GetChild(2).GetComponent<UnityEngine.UI.Toggle>().isOn = true;
			constructeur.GetComponent<Constructeur>().showEl(string.Empty);
		}

		// Called after all three toggles are set, before the window is hidden.
		fenParametres.transform.GetChild (4).GetComponent<ShowEl>().finInitialisation ();

		
		fenParametres.SetActive(false);
		fenPause.SetActive(false);		
	}

	void Update(){
		// On mobile the Escape key, which Android maps to its back button, acts like the on-screen
		// back action.
		if(sydenor.SceneMgr.getMode()=="mobile" && Input.GetKeyDown(KeyCode.Escape)){
			effectuerFonction("retour");
		}
	}
	
	/// <summary>
	/// Dispatches a UI action name to its branch, then forwards the same name to
	/// sydenor.SceneMgr.effectuerFonction; unknown names only get forwarded. The one exception is
	/// "retour" from the inventory, which returns early after forwarding "inventaire" through a
	/// recursive call.
	/// </summary>
	public void effectuerFonction(string fonction){
		if(fonction=="upScreen"){

			barreBas.anchoredPosition = new Vector2(barreBas.anchoredPosition.x,288.2f);

			downScr.SetActive(true);
			upScr.SetActive(false);
			leftScr.gameObject.SetActive(false);
			rightScr.SetActive(false);
			
			modeleCam.gameObject.SetActive(false);
			
			princCam.rect = new Rect (0,0,1,1);
			
			// Leaving the split undoes its field-of-view compensation. The split sets fov = (champ
			// / FovG) * petit, so dividing by petit and multiplying by FovG gives back champ: with
			// FovG 60, petit 40 and champ 75, the split shows 50 and this restores 75. From other
			// layouts the fov is left as is.
			if(sydenor.SceneMgr.getEcranCnf() == "milieu"){
				// Width over half the height is the aspect ratio of one split half, e.g.
				// 1920/(1080/2) gives about 3.56; dividing by 2f keeps this a float division.
				float proportions = (Screen.width / (Screen.height/2f));
				
				float[] valsFOVComp = Utiles.FonctionsUtiles.getFOVComp(proportions);
				
				float petitFovComp = valsFOVComp[0];
				
				float nouveauFov = (princCam.fieldOfView / petitFovComp) * sydenor.SceneMgr.getParamsStruct().getFovG();
				
				princCam.fieldOfView = nouveauFov;
				modeleCam.fieldOfView = nouveauFov;
			}

			barreSepH.SetActive(false);
			
			barreSepHD.SetActive(false);
			barreSepVD.SetActive(false);
			
			barreSepHG.SetActive(false);
			barreSepVG.SetActive(false);
			
			// The crosshair returns to the screen centre, and the constructor's divisor of 2
			// matches that height.
			crossHair.GetComponent<RectTransform>().position = new Vector3( Screen.width/2f,Screen.height/2f,0);
			
			constructeur.GetComponent<Constructeur>().setFactDivCHHeight(2);
		}
		
		else if(fonction=="downScreen"){

			barreBas.anchoredPosition = new Vector2(barreBas.anchoredPosition.x,261.8f);

			downScr.SetActive(false);
			upScr.SetActive(true);
			leftScr.SetActive(true);
			rightScr.SetActive(true);
			
			modeleCam.gameObject.SetActive(true);
			
			// Model camera takes the top half of the viewport and the main camera the bottom half.
			modeleCam.rect = new Rect(0,1.0f-0.5f,1,0.5f);
			princCam.rect = new Rect (0,0,1,1.0f-0.5f);

			float proportions = (Screen.width / (Screen.height/2f));
			float[] valsFOVComp = Utiles.FonctionsUtiles.getFOVComp(proportions);
			float petitFovComp = valsFOVComp[0];
			// Maps the stored field of view onto the half-screen scale: champ equal to FovG gives
			// exactly petitFovComp, and larger values scale proportionally.
			float nouveauFov = (sydenor.SceneMgr.getParamsStruct().getChampDeVision() / sydenor.SceneMgr.getParamsStruct().getFovG()) * petitFovComp;

			princCam.fieldOfView = nouveauFov;
			modeleCam.fieldOfView = nouveauFov;
			
			barreSepH.SetActive(true);
			
			barreSepHD.SetActive(false);
			barreSepVD.SetActive(false);
			
			barreSepHG.SetActive(false);
			barreSepVG.SetActive(false);
			
			// Height/4 is the centre of the lower half where the main camera now draws, which is
			// why the constructor divisor becomes 4.
			crossHair.GetComponent<RectTransform>().position = new Vector3( Screen.width/2f,Screen.height/4f,0);
			
			constructeur.GetComponent<Constructeur>().setFactDivCHHeight(4);

			constMod.setValsDivRay("mil");
		}
		
		else if(fonction=="leftScreen"){
			// From the split, "leftScreen" moves to a top-left inset over a full-screen main
			// camera; from the "right" configuration it returns to the top/bottom split instead.
			// Other configurations do nothing here apart from forwarding.
			if(sydenor.SceneMgr.getEcranCnf() == "milieu"){

				barreBas.anchoredPosition = new Vector2(barreBas.anchoredPosition.x,288.2f);

				float largeurMod = pourcentageEcrGD_longueur/100.0f;
				
				float hauteurMod = pourcentageEcrGD_longueur/100.0f;
				
				// Viewport origin is bottom-left, so y = 1 - hauteurMod pins the inset to the top
				// edge; with 30 percent the rect is (0, 0.7, 0.3, 0.3).
				modeleCam.rect = new Rect(0,1-hauteurMod,largeurMod,hauteurMod);
				princCam.rect = new Rect(0,0,1,1);

				float proportions = (Screen.width / (Screen.height/2f));
				float[] valsFOVComp = Utiles.FonctionsUtiles.getFOVComp(proportions);
				float petitFovComp = valsFOVComp[0];
				// Same inverse compensation as "upScreen", since the main camera goes from half to
				// full screen.
				float nouveauFov = (princCam.fieldOfView / petitFovComp) * sydenor.SceneMgr.getParamsStruct().getFovG();
				
				princCam.fieldOfView = nouveauFov;
				modeleCam.fieldOfView = nouveauFov;
				
				barreSepH.SetActive(false);
				
				barreSepHD.SetActive(false);
				barreSepVD.SetActive(false);
				
				barreSepHG.SetActive(true);
				barreSepVG.SetActive(true);

				constructeur.GetComponent<Constructeur>().setFactDivCHHeight(2);

				constMod.setValsDivRay("gauche");

				crossHair.GetComponent<RectTransform>().position = new Vector3( Screen.width/2f,Screen.height/2f,0);
			}
			else if(sydenor.SceneMgr.getEcranCnf() == "right"){

				// Rebuilds exactly the layout, field of view and crosshair that "downScreen"
				// produces.
				barreBas.anchoredPosition = new Vector2(barreBas.anchoredPosition.x,261.8f);

				modeleCam.rect = new Rect(0,0.5f,1,0.5f);
				princCam.rect = new Rect (0,0,1,0.5f);

				float proportions = (Screen.width / (Screen.height/2f));
				float[] valsFOVComp = Utiles.FonctionsUtiles.getFOVComp(proportions);
				float petitFovComp = valsFOVComp[0];
				float nouveauFov = (sydenor.SceneMgr.getParamsStruct().getChampDeVision() / sydenor.SceneMgr.getParamsStruct().getFovG()) * petitFovComp;
				
				princCam.fieldOfView = nouveauFov;
				modeleCam.fieldOfView = nouveauFov;
				
				barreSepH.SetActive(true);
				
				barreSepHD.SetActive(false);
				barreSepVD.SetActive(false);
				
				barreSepHG.SetActive(false);
				barreSepVG.SetActive(false);

				constructeur.GetComponent<Constructeur>().setFactDivCHHeight(4);

				constMod.setValsDivRay("mil");

				crossHair.GetComponent<RectTransform>().position = new Vector3( Screen.width/2f,Screen.height/4f,0);
			}
		}
		
		else if(fonction=="rightScreen"){
			// Mirror of "leftScreen": from the split it moves to a top-right inset, and from the
			// "left" configuration it returns to the split.
			if(sydenor.SceneMgr.getEcranCnf() == "milieu"){
				
				barreBas.anchoredPosition = new Vector2(barreBas.anchoredPosition.x,288.2f);

				float largeurMod = pourcentageEcrGD_longueur/100.0f;
				
				float hauteurMod = pourcentageEcrGD_longueur/100.0f;
				
				// x = 1 - largeurMod pins the inset to the right edge; with 30 percent the rect is
				// (0.7, 0.7, 0.3, 0.3).
				modeleCam.rect = new Rect(1.0f-largeurMod,1.0f-hauteurMod,largeurMod,hauteurMod);
				princCam.rect = new Rect (0,0,1,1);

				float proportions = (Screen.width / (Screen.height/2f));
				float[] valsFOVComp = Utiles.FonctionsUtiles.getFOVComp(proportions);
				float petitFovComp = valsFOVComp[0];
				float nouveauFov = (princCam.fieldOfView / petitFovComp) * sydenor.SceneMgr.getParamsStruct().getFovG();
				
				princCam.fieldOfView = nouveauFov;
				modeleCam.fieldOfView = nouveauFov;

				barreSepH.SetActive(false);
				
				barreSepHD.SetActive(true);
				barreSepVD.SetActive(true);
				
				barreSepHG.SetActive(false);
				barreSepVG.SetActive(false);

				constructeur.GetComponent<Constructeur>().setFactDivCHHeight(2);

				constMod.setValsDivRay("droite");

				crossHair.GetComponent<RectTransform>().position = new Vector3( Screen.width/2f,Screen.height/2f,0);
			}
			else if(sydenor.SceneMgr.getEcranCnf() == "left"){

				barreBas.anchoredPosition = new Vector2(barreBas.anchoredPosition.x,261.8f);

				modeleCam.rect = new Rect(0,0.5f,1,0.5f);
				princCam.rect = new Rect (0,0,1,0.5F);

				float proportions = (Screen.width / (Screen.height/2f));
				float[] valsFOVComp = Utiles.FonctionsUtiles.getFOVComp(proportions);
				float petitFovComp = valsFOVComp[0];
				float nouveauFov = (sydenor.SceneMgr.getParamsStruct().getChampDeVision() / sydenor.SceneMgr.getParamsStruct().getFovG()) * petitFovComp;
				
				princCam.fieldOfView = nouveauFov;
				modeleCam.fieldOfView = nouveauFov;
				
				barreSepH.SetActive(true);
				
				barreSepHD.SetActive(false);
				barreSepVD.SetActive(false);
				
				barreSepHG.SetActive(false);
				barreSepVG.SetActive(false);
				
				constructeur.GetComponent<Constructeur>().setFactDivCHHeight(4);

				constMod.setValsDivRay("mil");

				crossHair.GetComponent<RectTransform>().position = new Vector3( Screen.width/2f,Screen.height/4f,0);
			}
		}
		
		else if(fonction == "parametres"){
			for(int i = 0;i < boutonsABloquerParams.Length;i++){
				if(boutonsABloquerParams[i].activeSelf){
					boutonsABloquerParams[i].GetComponent<UnityEngine.UI.Button>().interactable = false;
				}
			}
			
			// Outside the split the slider works on the stored scale FovG to FovD; in the split it
			// uses the compensated range, entries 0 and 2 of getFOVComp, and starts from the
			// camera's current fov. "retour" relies on this minValue to convert back.
			if(sydenor.SceneMgr.getEcranCnf() != "milieu"){
				fenParametres.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Slider>().minValue = sydenor.SceneMgr.getParamsStruct().getFovG();
				fenParametres.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Slider>().maxValue = sydenor.SceneMgr.getParamsStruct().getFovD();
				fenParametres.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Slider>().value = sydenor.SceneMgr.getParamsStruct().getChampDeVision();
			}
			else{
				float proportions = (Screen.width / (Screen.height/2f));
				float[] valsFOVComp = Utiles.FonctionsUtiles.getFOVComp(proportions);

				fenParametres.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Slider>().minValue = valsFOVComp[0];
				fenParametres.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Slider>().maxValue = valsFOVComp[2];
				fenParametres.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Slider>().value = princCam.fieldOfView;
			}

			// Called after the slider is set, toggling the window, which is expected to be hidden
			// here.
			actDesactParams();
		}
		
		else if(fonction=="retour"){
			// The menu name comes from SceneMgr before this action is forwarded, so it names the
			// menu being closed.
			if(sydenor.SceneMgr.getMenu()=="parametres"){
				for(int i = 0;i < boutonsABloquerParams.Length;i++){
					if(boutonsABloquerParams[i].activeSelf){
						boutonsABloquerParams[i].GetComponent<UnityEngine.UI.Button>().interactable = true;
					}
				}
				
				bool son = fenParametres.transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Toggle>().isOn;
				bool autoJump = fenParametres.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityEngine.UI.Toggle>().isOn;

				// Settings take effect only through these character controller values and the
				// stored parameters; the camera field of view is not changed here.
				if(autoJump){
					princCam.transform.parent.GetComponent<CharacterController>().stepOffset = 0.8f;
					princCam.transform.parent.GetComponent<CharacterController>().slopeLimit = 90f;
				}
				else{
					princCam.transform.parent.GetComponent<CharacterController>().stepOffset = 0.6f;
					princCam.transform.parent.GetComponent<CharacterController>().slopeLimit = 45f;
				}

				float sensibilite = fenParametres.transform.GetChild(2).transform.GetChild(0).GetComponent<UnityEngine.UI.Slider>().value;
				float champDeVision = 0;

				if(sydenor.SceneMgr.getEcranCnf() != "milieu"){
					champDeVision = fenParametres.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Slider>().value;
				}
				else{
					// Converts the compensated slider value back to the stored scale using the
					// minValue set when the window opened: slider 50 with minimum 40 and FovG 60
					// stores 75, the inverse of the split formula.
					champDeVision = (fenParametres.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Slider>().value 
				           / fenParametres.transform.GetChild(3).transform.GetChild(0).GetComponent<UnityEngine.UI.Slider>().minValue)
						* sydenor.SceneMgr.getParamsStruct().getFovG();
				}

				// Only the first two toggles are read; if neither is on, "none" is stored, which
				// Start treats as the third choice.
				string objetOuOutil = string.Empty;

				if(fenParametres.transform.GetChild(4).transform.GetChild(0).GetComponent<UnityEngine.UI.Toggle>().isOn){
					objetOuOutil = "objet";
				}
				else if(fenParametres.transform.GetChild(4).transform.GetChild(1).GetComponent<UnityEngine.UI.Toggle>().isOn){
					objetOuOutil = "outil";
				}
				else{
					objetOuOutil = "none";
				}
				
				// The whole parameter set is rebuilt from the window and handed to SceneMgr in one
				// call.
				sydenor.ParamsStruct par = new sydenor.ParamsStruct(son,autoJump,sensibilite,champDeVision,objetOuOutil);
				
				sydenor.SceneMgr.setParametres(par);
				
				actDesactParams();
			}
			
			else if(sydenor.SceneMgr.getMenu()=="pause"){
				for(int i = 0;i < boutonsABloquer.Length;i++){
					if(boutonsABloquer[i].activeSelf){
						boutonsABloquer[i].GetComponent<UnityEngine.UI.Button>().interactable = true;
					}
				}

				// On mobile, unfreezing restores the speeds cached in Start and re-enables swiping
				// and flying.
				if(sydenor.SceneMgr.getMode() == "mobile"){
					princCam.transform.parent.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_RunSpeed = runSpeed;
					princCam.transform.parent.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_JumpSpeed = jumpSpeed;

					swiperMobile.GetComponent<swiper>().setCanSwip(true);

					fmanag.GetComponent<flyManager>().setCanFly(true);
				}
				
				constructeur.GetComponent<Constructeur>().setInvOrPause(false);
				
				actDesactPause();
			}
			
			else if(sydenor.SceneMgr.getMenu()=="game"){
				for(int i = 0;i < boutonsABloquer.Length;i++){
					if(boutonsABloquer[i].activeSelf){
						boutonsABloquer[i].GetComponent<UnityEngine.UI.Button>().interactable = false;
					}
				}

				if(sydenor.SceneMgr.getMode() == "mobile"){
					princCam.transform.parent.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_RunSpeed = 0f;
					princCam.transform.parent.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_JumpSpeed = 0f;
					
					swiperMobile.GetComponent<swiper>().setCanSwip(false);

					fmanag.GetComponent<flyManager>().setCanFly(false);
				}
				
				constructeur.GetComponent<Constructeur>().setInvOrPause(true);
				
				actDesactPause();
			}

			else if(sydenor.SceneMgr.getMenu()=="inventaire"){
				// Closes the inventory as its back button does.
				GameObject.Find("Dortador").SendMessage("actDesactInv");
				effectuerFonction("inventaire");
				return;
			}
		}
		
		else if(fonction=="pause"){
			for(int i = 0;i < boutonsABloquer.Length;i++){
				if(boutonsABloquer[i].activeSelf){
					boutonsABloquer[i].GetComponent<UnityEngine.UI.Button>().interactable = false;
				}
			}
			// On mobile, freezing sets run and jump speed to zero and disables swiping and flying;
			// the cached values bring them back later.
			if(sydenor.SceneMgr.getMode() == "mobile"){
				princCam.transform.parent.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_RunSpeed = 0f;
				princCam.transform.parent.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_JumpSpeed = 0f;

				swiperMobile.GetComponent<swiper>().setCanSwip(false);

				fmanag.GetComponent<flyManager>().setCanFly(false);
			}
			
			constructeur.GetComponent<Constructeur>().setInvOrPause(true);
			
			actDesactPause();
		}
	
		else if(fonction=="inventaire"){
			// Open and close share one action name, so invActive alone decides the direction; if
			// it falls out of step with the visible inventory, the next press freezes or unfreezes
			// the wrong way.
			if(!invActive){
				invActive = true;
				for(int i = 0;i < boutonsABloquerInv.Length;i++){
					if(boutonsABloquerInv[i].activeSelf){
						boutonsABloquerInv[i].GetComponent<UnityEngine.UI.Button>().interactable = false;
					}
				}
				if(sydenor.SceneMgr.getMode() == "mobile"){
					princCam.transform.parent.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_RunSpeed = 0f;
					princCam.transform.parent.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_JumpSpeed = 0f;
					swiperMobile.GetComponent<swiper>().setCanSwip(false);

					fmanag.GetComponent<flyManager>().setCanFly(false);
				}
				constructeur.GetComponent<Constructeur>().setInvOrPause(true);
			}
			else{
				invActive = false;
				for(int i = 0;i < boutonsABloquerInv.Length;i++){
					if(boutonsABloquerInv[i].activeSelf){
						boutonsABloquerInv[i].GetComponent<UnityEngine.UI.Button>().interactable = true;
					}
				}
				if(sydenor.SceneMgr.getMode() == "mobile"){
					princCam.transform.parent.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_RunSpeed = runSpeed;
					princCam.transform.parent.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_JumpSpeed = jumpSpeed;
					swiperMobile.GetComponent<swiper>().setCanSwip(true);

					fmanag.GetComponent<flyManager>().setCanFly(true);
				}
				constructeur.GetComponent<Constructeur>().setInvOrPause(false);
			}
		}

		// Checked after the main chain, so it runs for "retour" even when none of the menu
		// branches above matched, as is the case for the info menu.
		if(fonction == "info"){
			srInvCouverture.SetActive(true);
		}
		else if(fonction == "retour" && sydenor.SceneMgr.getMenu() == "info"){
			srInvCouverture.SetActive(false);
			GameObject.Find("Dortador").SendMessage("cacherInfo");
		}

		// Runs for every action except the inventory "retour" path, which has already returned.
		sydenor.SceneMgr.effectuerFonction(fonction);
	}
	
	/// <summary>
	/// Flips the window's active state, so each caller must pair opening and closing calls.
	/// </summary>
	public void actDesactParams(){
		if(fenParametres.activeSelf){
			fenParametres.SetActive(false);
		}
		else{
			fenParametres.SetActive(true);
		}
	}
	
	/// <summary>
	/// Flips the pause panel the same way; "pause", "retour" from game and "retour" from pause all
	/// rely on it alternating.
	/// </summary>
	public void actDesactPause(){
		if(fenPause.activeSelf){
			fenPause.SetActive(false);
		}
		else{
			fenPause.SetActive(true);
		}
	}

	/// <summary>
	/// Exposes the inset percentage so other components can size against the corner inset.
	/// </summary>
	public float getPourcLongMod(){
		return pourcentageEcrGD_longueur;
	}
}
