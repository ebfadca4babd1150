using UnityEngine;
using UnityEngine.UI;
using Utiles;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Handles the selected object and tool. A short click places the object on the grid. A long click
/// applies the tool with a progress bar. The element held on screen is swapped with an animation
/// under camGun.
/// </summary>
public class Constructeur : MonoBehaviour
{
    /// <summary>
    /// L'id de l'objet sélectionné dans l'inventaire. Cela correspond au nom de l'objet à construire.
    /// </summary>
    private string idObjet;
    /// <summary>
    /// L'id de l'outil sélectionné dans l'inventaire.
    /// </summary>
    private string idOutil=string.Empty;
    // Script Construct Mod.
    public ConstructMod constMod;
    // L'emplacement des différents GameObjects sous la forme de prefabs composant l'uninvers du jeu. Leur emplacement sera ensuite recalculé dans les méthodes points de passages.
    public GameObject[] ObjetsJeu;
    // Les textures difffuses contenus dans l'univers du jeu.
    public Texture[] TexturesJeu;
    // La caméra du joueur, elle est indispensable au lancer de rayon permettant la position de l'objet lors de la construction.
    public Camera cameraJoueur;
    // Caméra montrant l'outil à l'écran.
    public Camera camGun;
    // L'emplacement ou l'objet peut-être construit.
    private IdPosStruct IcanBe;
    /// <summary>
    /// Euler angles in degrees, applied with Rotate after the prefab's own rotation when an object
    /// is placed.
    /// </summary>
    private Vector3 IcanBeRot;
    // Image du fond de la barre de progression.
    public Image fondBarre;
    // Image de la barre de progression.
    public Image Barre;
    // Coroutine de la barre de progression.
    private Coroutine cor;
    // Barre de progression déja en cours.
    private bool corEnCours;
    // Position initiale.
    private Vector3 posInitBarre;
    // Dimensions initiales.
    private Vector2 sdInitBarre;
    // Savoir si on est en pause ou dans l'inventaire.
    private bool invOrPause;
    // Savoir si on peut utiliser les outils.
    private bool CanUseTool=true;
    // Elément affiché sur l'écran.
    private string CamElementAffiche="objet";
    // Durée du switch d'élements.
    public float dureeSwitchElement;
    // Modèles de tous les éléments possible apparaitre dans le menu rapide.
    public GameObject[] ElementCam;
    // Position d'arrivée pour chaque ara apparaître.
    public Vector3[] posFin;
    // Etat d'acceptation du changement : 0 => Impossible, 1 => Fait disapparaitre, 2 => Fait apparaitre, 3 => Possible.
    private int EtatChangement=3;
    // Element présent à l'écran.
    private GameObject ElementALecran;
    // A reconfigurer l'animation de changement.
    private bool reconf;
    // Objet à apparaitre.
    private string idObjetApparaitre=string.Empty;
    // Objet à disparaitre.
    private string idObjetDisparaitre=string.Empty;
    // Fait sauter l'état 1.
    private bool jumpToState2;
    // Temps du début du clic.
    private float tDebutClick=-1;
    // Bool click.
    private bool click;
    // Temps du clic.
    private float TClick=-1;
    // Bool du clic long.
    private bool clickLong;
    // Temps du clic long tant que le bouton de souris est appuyé.
    private float Tlong=-1;
    // Le temps du clic court.
    public float T_COURT;
    // Le temps du clic long.
    public float T_LONG;
    // Delta de temps.
    private float delta;
    // Dernier objet apparu.
    private IdPosStruct iprec;
    // Dernier objet pointé.
    private GameObject highHitPrec;
    // Facteur pour les raycasts.
    private float factDivCHHeight=2;
    public CompManager compMan;

    // Al'initialisation.
    private void Start()
    {
        // Objet highhilighté précédent, initalisé au début.
        highHitPrec=new GameObject();
        // Ecoute des clicks.
        StartCoroutine(ClickMgr());
        // Position initiale.
        posInitBarre=Barre.rectTransform.position;
        // Dimensions initiales.
        sdInitBarre=Barre.rectTransform.sizeDelta;
        // Le fond de la barre de progression est désactivée au début.
        fondBarre.transform.gameObject.SetActive(false);
        // La barre de progression est désactivée au début.
        Barre.transform.gameObject.SetActive(false);
    }

    // En fonction de l'id de l'élément sélectionné, appel à une fonction locale.
    /// <summary>
    /// Met à jour l'objet à construire ou l'outil à utiliser à partir de son id.
    /// </summary>
    /// <param name="idSel">Id de l'élément à configurer.</param>
    public void selection(string idSel)
    {
        // "ob" and "ou" clear the object or the tool. The element on screen is destroyed only if
        // it belongs to that kind.
        if(idSel=="ob")
        {
            // Retirer l'objet.
            idObjet=string.Empty;
            if(ElementALecran!=null&&CamElementAffiche=="objet")
            {
                Destroy(ElementALecran);
            }
        }
        else if(idSel=="ou")
        {
            // Retirer l'outil.
            idOutil=string.Empty;
            if(ElementALecran!=null&&CamElementAffiche=="outil")
            {
                Destroy(ElementALecran);
            }
        }
        else if (FonctionsUtiles.getNature(idSel)=="outil")
        {
            // Outil.
            idObjetDisparaitre=idOutil;
            // The previous id must be saved before it is overwritten. It is the element to animate
            // away.
            idOutil=idSel;
            // Animates only when tools are on screen and the id really changes. Otherwise only the
            // id is stored, and showEl displays it later.
            if(CamElementAffiche=="outil"&&idObjetDisparaitre!=idOutil)
            {
                // State 3: no animation is running, so a new one is started.
                if(EtatChangement==3)
                {
                    idObjetApparaitre=idOutil;
                    // With nothing shown before, there is nothing to send away.
                    if(idObjetDisparaitre!=string.Empty)
                    {
                        StartCoroutine(ChangerAnim());
                    }
                    else
                    {
                        // StartCoroutine runs ChangerAnim up to its first yield before returning,
                        // and the flag is read before that yield. So it can be reset right after
                        // the call. A later pass started by reconf skips the disappear phase only
                        // when it has nothing to send away either.
                        jumpToState2=true;
                        StartCoroutine(ChangerAnim());
                        jumpToState2=false;
                    }
                }
                else if (EtatChangement==2)
                {
                    // While an element is appearing, reconf asks the running ChangerAnim to break
                    // off and make another pass with this id, instead of starting a second
                    // coroutine.
                    idObjetApparaitre=idOutil;
                    reconf=true;
                }
                else
                {
                    // While the old element is leaving, only the target changes. ChangerAnim reads
                    // idObjetApparaitre after that phase, so the last choice wins.
                    idObjetApparaitre=idOutil;
                }
            }
        }
        else
        {
            // Objet.
            idObjetDisparaitre=idObjet;
            idObjet=idSel;
            if(CamElementAffiche=="objet"&&idObjetDisparaitre!=idObjet)
            {
                if(EtatChangement==3)
                {
                    idObjetApparaitre=idObjet;
                    // A texture has no model on screen, so a previous texture counts as nothing
                    // shown.
                    if(idObjetDisparaitre!=string.Empty&&FonctionsUtiles.getNature(idObjetDisparaitre)!="texture")
                    {
                        StartCoroutine(ChangerAnim());
                    }
                    else
                    {
                        jumpToState2=true;
                        StartCoroutine(ChangerAnim());
                        jumpToState2=false;
                    }
                }
                else if (EtatChangement==2)
                {
                    idObjetApparaitre=idObjet;
                    reconf=true;
                }
                else
                {
                    idObjetApparaitre=idObjet;
                }
            }
        }
    }

    // Initialise l'objet et l'outil sélectionnés.
    /// <summary>
    /// Initialise l'objet et l'outil sélectionnés et affiche l'élément correspondant.
    /// </summary>
    /// <param name="val">Id de l'objet puis id de l'outil.</param>
    public void initialis(string[] val)
    {
        // val needs at least two entries: the object id, then the tool id. An empty string means
        // none. A non-empty id is parsed as an index into ElementCam.
        idObjet=val[0];
        if(idObjet!=string.Empty&&FonctionsUtiles.getNature(idObjet)!="texture"&&CamElementAffiche=="objet")
        {
            // Créer l'objet.
            ElementALecran=(GameObject)Instantiate(ElementCam[int.Parse(idObjet)],ElementCam[int.Parse(idObjet)].transform.position,ElementCam[int.Parse(idObjet)].transform.rotation);
            ElementALecran.transform.parent=camGun.transform;
            // Same layer as every other element put under camGun in this class.
            ElementALecran.layer=6;
            // The prefab's world position and rotation are reused as the local pose under camGun.
            ElementALecran.transform.localPosition=ElementCam[int.Parse(idObjet)].transform.position;
            ElementALecran.transform.localScale=ElementCam[int.Parse(idObjet)].transform.localScale;
            ElementALecran.transform.localRotation=ElementCam[int.Parse(idObjet)].transform.rotation;
        }
        // Shown only if tools are the element currently displayed.
        idOutil=val[1];
        if(idOutil!=string.Empty&&CamElementAffiche=="outil")
        {
            // Créer l'outil.
            ElementALecran=(GameObject)Instantiate(ElementCam[int.Parse(idOutil)],ElementCam[int.Parse(idOutil)].transform.position,ElementCam[int.Parse(idOutil)].transform.rotation);
            ElementALecran.transform.parent=camGun.transform;
            ElementALecran.layer=6;
            ElementALecran.transform.localPosition=ElementCam[int.Parse(idOutil)].transform.position;
            ElementALecran.transform.localScale=ElementCam[int.Parse(idOutil)].transform.localScale;
            ElementALecran.transform.localRotation=ElementCam[int.Parse(idOutil)].transform.rotation;
        }
    }

    // Savoir si le pointeur est au dessus d'une GameObject d'UI.
    private bool IsPointerOverUIObject()
    {
        // Temporary PointerEventData for detecting buttons beneath the mouse.
        PointerEventData data = new PointerEventData(EventSystem.current);
        // Uses the mouse position, not the screen point used for the building ray.
        data.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        // List that will hold return results.
        List<RaycastResult> raycastResults = new List<RaycastResult>();

        // Place all UI button results into raycastResults list.
        EventSystem.current.RaycastAll(data, raycastResults);

        // If the list isn't empty we are over a UI gameObject.
        return raycastResults.Count > 0;
    }

    // Met à jour l'état des outils pouvant être utilisés ou non.
    /// <summary>
    /// Configurer la possibilité d'utiliser des outiles.
    /// </summary>
    /// <param name="nv">Oui ou non.</param>
    public void setCanUseTool(bool nv)
    {
        // Checked only for long clicks. Short-click placement ignores it.
        CanUseTool=nv;
    }

    // Met à jour le facteur.
    /// <summary>
    /// Configure le facteur pour le raycast permettant de détecter l'élément sous le curseur.
    /// </summary>
    /// <param name="nv">Valeur du facteur.</param>
    public void setFactDivCHHeight(float nv)
    {
        // The building ray goes through screen x at half width and y at Screen.height divided by
        // this value. At 1080 pixels high, 2 gives y 540 and 3 gives y 360.
        factDivCHHeight=nv;
    }

    // Met à jour le booléen en pause ou inventaire.
    /// <summary>
    /// Configure le booléen indiquant si l'on est en pause.
    /// </summary>
    /// <param name="nv">Oui ou non.</param>
    public void setInvOrPause(bool nv)
    {
        // Blocks both short and long clicks in Update.
        invOrPause=nv;
    }

    // A la mise à jour de l'état du jeu.
    private void Update ()
    {
        // Site highlight.
        RaycastHit hit;
        // Lancer de rayons permettant de savoir où mettre l'objet.
        // On utilise une caméra supplémentaire car celle du joueur va être modifiée après.
        Ray ray=Camera.main.ScreenPointToRay(new Vector3(Screen.width/2f,Screen.height/factDivCHHeight,0));
        // Si l'on touche un objet.
        if (Physics.Raycast(ray,out hit,10))
        {
            // Highlight is sent only when the target changes. The new target is lit before the
            // previous one is unlit.
            if(hit.transform.gameObject!=highHitPrec)
            {
                if(hit.transform.gameObject.GetComponent("ObjBasicScript")!=null)
                {
                    hit.transform.gameObject.SendMessage("Highlight");
                    // Gives constMod the cell and id of the object now under the ray.
                    constMod.setIpsHighl(new IdPosStruct(hit.transform.gameObject.GetComponent<ObjBasicScript>().getPosInt(),hit.transform.gameObject.GetComponent<ObjBasicScript>().getId()));
                }
                if(highHitPrec!=null&&highHitPrec.GetComponent("ObjBasicScript")!=null)
                {
                    highHitPrec.SendMessage("EnlevHighlight");
                }
                highHitPrec=hit.transform.gameObject;
            }
        }
        else
        {
            if(highHitPrec!=null&&highHitPrec.GetComponent("ObjBasicScript")!=null)
            {
                highHitPrec.SendMessage("EnlevHighlight");
            }
            highHitPrec=null;
        }
        // A short click places the selected object. It works only off the UI and outside pause or
        // inventory.
        if(click && !IsPointerOverUIObject() && !invOrPause)
        {
            if(Physics.Raycast(ray,out hit,10) && (hit.transform.gameObject.GetComponent("ObjBasicScript")!=null))
            {
                // getSpecial "non" is an ordinary block, "1" a door that rotates on click, and "2"
                // stairs. Only "non" and "2" accept placement on them.
                string idEntr=hit.transform.gameObject.GetComponent<ObjBasicScript>().getId();
                string spe=FonctionsUtiles.getSpecial(idEntr);
                if(spe=="non")
                {
                    if(idObjet!=string.Empty&&FonctionsUtiles.getNature(idObjet)=="objet")
                    {
                        // Information sur l'objet.
                        IdPosStruct[] tabParams=new IdPosStruct[2];
                        // The first entry carries the hit point and the id to place. The second
                        // carries the player camera position in its vector part.
                        tabParams[0]=new IdPosStruct(hit.point,idObjet);
                        tabParams[1]=new IdPosStruct(new MyVectInt(0,0,0),cameraJoueur.transform.position);
                        // SendMessage calls whereCanIbe synchronously, so anything it sends back
                        // through YouCanBe or YouCanBeRot is already in IcanBe and IcanBeRot when
                        // they are read just below.
                        hit.transform.gameObject.SendMessage("whereCanIbe",tabParams);
                        // Si l'élément peut être crée, on le crée.
                        if(!FonctionsUtiles.estNull(IcanBe))
                            {
                            // Copies the cell and position out of IcanBe for the new object.
                            IdPosStruct nouv=new IdPosStruct(new MyVectInt(IcanBe.getPosInt().getX(),IcanBe.getPosInt().getY(),IcanBe.getPosInt().getZ()),new Vector3(IcanBe.getPosVect().x,IcanBe.getPosVect().y,IcanBe.getPosVect().z));
                            // Instancier le gameobject correspondant à l'objet choisi.
                            GameObject g=(GameObject)Instantiate(ObjetsJeu[int.Parse(idObjet)],nouv.getPosVect(),ObjetsJeu[int.Parse(idObjet)].GetComponent<Transform>().rotation);
                            // Pour que l'objet soit bien en face de la caméra.
                            g.GetComponent<Transform>().Rotate(IcanBeRot.x,IcanBeRot.y,IcanBeRot.z);
                            // Donner les attributs d'un objet de jeu.
                            g.GetComponent<ObjBasicScript>().setId(idObjet);
                            g.GetComponent<ObjBasicScript>().setPosInt(nouv.getPosInt());
                            // Indestructible ou non.
                            g.GetComponent<ObjBasicScript>().setIndestructibilite(string.Empty);
                            // Nom de la rotation, sert pour les singles.
                            g.GetComponent<ObjBasicScript>().setNomRot(IcanBe.getId());
                            // S'il faut modifier le manager des marches.
                            if(FonctionsUtiles.getSpecial(idObjet)=="2")
                            {
                                // Stairs (special "2") are also registered with stairsMgr.
                                smanag.stairsMgr.ajouter(g);
                            }
                        }
                        else
                        {
                            // Erreur.
                            Debug.Log("L'objet ne peut pas etre place a cet endroit");
                        }
                    }  
                }
                else if(FonctionsUtiles.getSpecial(idEntr)=="1")
                {
                    // Porte speciale.
                    hit.transform.gameObject.GetComponent<porteSpec>().effectuerRot();
                }
                else if(FonctionsUtiles.getSpecial(idEntr)=="2")
                {
                    // Escaliers.
                    if(idObjet!=string.Empty&&FonctionsUtiles.getNature(idObjet)=="objet")
                    {
                        // Information sur l'objet.
                        IdPosStruct[] tabParams=new IdPosStruct[2];
                        tabParams[0]=new IdPosStruct(hit.point,idObjet);
                        tabParams[1]=new IdPosStruct(new MyVectInt(0,0,0),cameraJoueur.transform.position);
                        hit.transform.gameObject.SendMessage("whereCanIbe",tabParams);
                        // Si l'élément peut être crée, on le crée.
                        if(!FonctionsUtiles.estNull(IcanBe))
                        {
                            IdPosStruct nouv=new IdPosStruct(new MyVectInt(IcanBe.getPosInt().getX(),IcanBe.getPosInt().getY(),IcanBe.getPosInt().getZ()),new Vector3(IcanBe.getPosVect().x,IcanBe.getPosVect().y,IcanBe.getPosVect().z));
                            // Instancier le gameobject correspondant à l'objet choisi.
                            GameObject g=(GameObject)Instantiate(ObjetsJeu[int.Parse(idObjet)],nouv.getPosVect(),ObjetsJeu[int.Parse(idObjet)].GetComponent<Transform>().rotation);
                            // Pour que l'objet soit bien en face de la caméra.
                            g.GetComponent<Transform>().Rotate(IcanBeRot.x,IcanBeRot.y,IcanBeRot.z);
                            // Donner les attributs d'un objet de jeu.
                            g.GetComponent<ObjBasicScript>().setId(idObjet);
                            g.GetComponent<ObjBasicScript>().setPosInt(nouv.getPosInt());
                            // Indestructible ou non.
                            g.GetComponent<ObjBasicScript>().setIndestructibilite(string.Empty);
                            // Nom de la rotation, sert pour les singles.
                            g.GetComponent<ObjBasicScript>().setNomRot(IcanBe.getId());
                            // S'il faut modifier le manager des marches.
                            if(FonctionsUtiles.getSpecial(idObjet)=="2")
                            {
                                smanag.stairsMgr.ajouter(g);
                            }
                        }
                        else
                        {
                            // Erreur.
                            Debug.Log("L'objet ne peut pas etre place a cet endroit");
                        }
                    }  
                }  
            }
        }
                else if(clickLong && !IsPointerOverUIObject() && CanUseTool && !invOrPause)
        {
            // A long click applies the selected tool to the object under the ray. It also requires
            // CanUseTool.
            if(Physics.Raycast(ray,out hit,10) && (hit.transform.gameObject.GetComponent("ObjBasicScript")!=null))
            {
                // Id and cell of the current target, compared with iprec on later frames.
                IdPosStruct ipsAct=hit.transform.gameObject.GetComponent<ObjBasicScript>().getIdPos();
                // The tool runs on the first frame of a long press, or while comparerIdPos holds
                // between iprec and the object hit now. Otherwise the else below stops the bar and
                // restarts the timer from the current Tlong.
                if(iprec==null||FonctionsUtiles.comparerIdPos(iprec,ipsAct))
                {
                if(idOutil=="01")
                {
                    // Enlever un objet, temps.
                    if(!corEnCours)
                    {
                        // The bar is given the same 0.7 s as the action threshold below. Tlong
                        // counts time held beyond T_LONG, and delta is its value at the last
                        // action or reset. With T_LONG 0.5, the first action fires after holding
                        // about 1.2 s (Tlong just over 0.7, delta 0), and the next one at Tlong
                        // 1.4, so actions repeat every 0.7 s while the button is held.
                        CommencerBarreProg(0.7f);
                    }
                    if(Tlong-delta>0.7f)
                    {
                        // delta moves up before the action, so the next one needs another full 0.7
                        // s of holding.
                        delta=Tlong;
                        if(corEnCours)
                        {
                            // The bar is stopped here. corEnCours turns false, so if the press
                            // goes on, the next frame starts a fresh bar for the next repeat.
                            ArreterBarreProg();
                        }
                        // Enlever un objet.
                        if(hit.transform.gameObject.GetComponent<ObjBasicScript>().retirer())
                        {
                            // S'il faut modifier le manager des marches.
                            if(FonctionsUtiles.getSpecial(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId())=="2")
                            {
                                // Stairs leave stairsMgr before the object is destroyed.
                                smanag.stairsMgr.enlever(hit.transform.gameObject);
                            }
                            Destroy(hit.transform.gameObject);
                        }
                    }
                }
                else if(idOutil=="02")
                {
                    // Texturer un objet.
                    if(Tlong-delta>1)
                    {
                        // Texturing repeats every 1 s of holding and shows no bar. It applies only
                        // when the selected object is a texture.
                        delta=Tlong;
                        if(FonctionsUtiles.getNature(idObjet)=="texture")
                        {
                            if(hit.transform.gameObject.GetComponent<ObjBasicScript>().texturer(idObjet))
                            {
                                // The material index comes from the object id and the texture id.
                                hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),FonctionsUtiles.getNumMat(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),idObjet));
                            }
                        }
                    }
                }
                else if(idOutil=="09")
                {
                    // Colorier jaune, temps.
                    if(!corEnCours)
                    {
                        CommencerBarreProg(0.7f);
                    }
                    if(Tlong-delta>0.7f)
                    {
                        delta=Tlong;
                        if(corEnCours)
                        {
                            ArreterBarreProg();
                        }
                        // Colorier en jaune.
                        if(hit.transform.gameObject.GetComponent<ObjBasicScript>().colorier(1))
                        {
                            // Only the yellow and brown tools send id 20 to porteSpec. The other
                            // colors give id 20 the generic material path.
                            if(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId()=="20")
                            {
                                hit.transform.gameObject.GetComponent<porteSpec>().setTextureCol("jaune");
                            }
                            else if(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId()!="28")
                            {
                                hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),FonctionsUtiles.getNumMat(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),"01"));
                            }
                            else
                            {
                                string mat=hit.transform.gameObject.GetComponent<Renderer>().sharedMaterial.name;
                                // The door with id 28 picks its material from the current material
                                // name. The name "28", or any name whose third character is not
                                // 'v', gives the base door. A fourth character '2' gives the open
                                // door and '3' the closed one. Any other fourth character leaves
                                // the material as it is. Each color uses a base index b, with open
                                // at b+9 and closed at b+18. Here b is 2, giving 2, 11 and 20.
                                if(mat=="28"||mat[2]!='v')
                                {
                                    // Petite porte de base.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",2);
                                }
                                else if(mat[3]=='2')
                                {
                                    // Petite porte ouverte.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",11);
                                }
                                else if(mat[3]=='3')
                                {
                                    // Petite porte fermée.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",20);
                                }
                            }
                        }
                    }
                }
                else if(idOutil=="10")
                {
                    // Colorier rouge, temps.
                    if(!corEnCours)
                    {
                        CommencerBarreProg(0.7f);
                    }
                    if(Tlong-delta>0.7f)
                    {
                        delta=Tlong;
                        if(corEnCours)
                        { 
                           ArreterBarreProg();
                        }
                        // Tool ids map to colorier values: 09→1, 10→2, 21→3, 22→4, 23→5, 24→6,
                        // 25→7, 35→8, 36→9, 37→10. Each value goes with the code "01" to "10"
                        // given to getNumMat.
                        if(hit.transform.gameObject.GetComponent<ObjBasicScript>().colorier(2))
                        {
                            // For id 28, red changes nothing beyond colorier(2). There is no door
                            // material branch here.
                            if(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId()!="28")
                            {
                              hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),FonctionsUtiles.getNumMat(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),"02"));
                            }
                        }
                    }
                }
                else if(idOutil=="21")
                {
                    // Colorier marron, temps.
                    if(!corEnCours)
                    {
                        CommencerBarreProg(0.7f);
                    }
                    if(Tlong-delta>0.7f)
                    {
                        delta=Tlong;
                        if(corEnCours)
                        {
                            ArreterBarreProg();
                        }
                        if(hit.transform.gameObject.GetComponent<ObjBasicScript>().colorier(3))
                        {
                            if(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId()=="20")
                            {
                                hit.transform.gameObject.GetComponent<porteSpec>().setTextureCol("marron");
                            }
                            else if(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId()!="28")
                            {
                                hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),FonctionsUtiles.getNumMat(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),"03"));
                            }
                            else
                            {
                                string mat=hit.transform.gameObject.GetComponent<Renderer>().sharedMaterial.name;
                                if(mat=="28"||mat[2]!='v')
                                {
                                    // Petite porte de base.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",1);
                                }
                                else if(mat[3]=='2')
                                {
                                    // Petite porte ouverte.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",10);
                                }
                                else if(mat[3]=='3')
                                {
                                    // Petite porte fermée.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",19);
                                }
                            }
                        }
                    }
                }
                else if(idOutil=="22")
                {
                    // Colorier kaki, temps.
                    if(!corEnCours)
                    {
                        CommencerBarreProg(0.7f);
                    }
                    if(Tlong-delta>0.7f)
                    {
                        delta=Tlong;
                        if(corEnCours)
                        {
                            ArreterBarreProg();
                        }
                        if(hit.transform.gameObject.GetComponent<ObjBasicScript>().colorier(4))
                        {
                            if(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId()!="28")
                            {
                                hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),FonctionsUtiles.getNumMat(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),"04"));
                            }
                            else
                            {
                                string mat=hit.transform.gameObject.GetComponent<Renderer>().sharedMaterial.name;
                                if(mat=="28"||mat[2]!='v')
                                {
                                    // Petite porte de base.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",0);
                                }
                                else if(mat[3]=='2')
                                {
                                    // Petite porte ouverte.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",9);
                                }
                                else if(mat[3]=='3')
                                {
                                    // Petite porte fermée.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",18);
                                }
                            }
                        }
                    }
                }
                else if(idOutil=="23")
                {
                    // Colorier violet, temps.
                    if(!corEnCours)
                    {
                        CommencerBarreProg(0.7f);
                    }
                    if(Tlong-delta>0.7f)
                    {
                        delta=Tlong;
                        if(corEnCours)
                        {
                            ArreterBarreProg();
                        }
                        if(hit.transform.gameObject.GetComponent<ObjBasicScript>().colorier(5))
                        {
                            if(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId()!="28")
                            {
                                hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),FonctionsUtiles.getNumMat(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),"05"));
                            }
                            else
                            {
                                string mat=hit.transform.gameObject.GetComponent<Renderer>().sharedMaterial.name;
                                if(mat=="28"||mat[2]!='v')
                                {
                                    // Petite porte de base.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",3);
                                }
                                else if(mat[3]=='2')
                                {
                                    // Petite porte ouverte.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",12);
                                }
                                else if(mat[3]=='3')
                                {
                                    // Petite porte fermée.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",21);
                                }
                            }
                        }
                    }
                }
                else if(idOutil=="24")
                {
                    // Colorier rose, temps.
                    if(!corEnCours)
                    {
                        CommencerBarreProg(0.7f);
                    }
                    if(Tlong-delta>0.7f)
                    {
                        delta=Tlong;
                        if(corEnCours)
                        {
                            ArreterBarreProg();
                        }
                        if(hit.transform.gameObject.GetComponent<ObjBasicScript>().colorier(6))
                        {
                            if(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId()!="28")
                            {
                                hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),FonctionsUtiles.getNumMat(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),"06"));
                            }
                            else
                            {
                                string mat=hit.transform.gameObject.GetComponent<Renderer>().sharedMaterial.name;
                                if(mat=="28"||mat[2]!='v')
                                {
                                    // Petite porte de base.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",4);
                                }
                                else if(mat[3]=='2')
                                {
                                    // Petite porte ouverte.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",13);
                                }
                                else if(mat[3]=='3')
                                {
                                    // Petite porte fermée.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",22);
                                }
                            }
                        }
                    }
                }
                else if(idOutil=="25")
                {
                    // Colorier blanc, temps.
                    if(!corEnCours)
                    {
                        CommencerBarreProg(0.7f);
                    }
                    if(Tlong-delta>0.7f)
                    {
                        delta=Tlong;
                        if(corEnCours)
                        {
                            ArreterBarreProg();
                        }
                        if(hit.transform.gameObject.GetComponent<ObjBasicScript>().colorier(7))
                        {
                            if(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId()!="28")
                            {
                              hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),FonctionsUtiles.getNumMat(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),"07"));
                            }
                            else
                            {
                                string mat=hit.transform.gameObject.GetComponent<Renderer>().sharedMaterial.name;
                                if(mat=="28"||mat[2]!='v')
                                {
                                    // Petite porte de base.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",5);
                                }
                                else if(mat[3]=='2')
                                {
                                    // Petite porte ouverte.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",14);
                                }
                                else if(mat[3]=='3')
                                {
                                    // Petite porte fermée.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",23);
                                }
                            }
                        }
                    }
                }
                else if(idOutil=="35")
                {
                    // Colorier bleu, temps.
                    if(!corEnCours)
                    {
                        CommencerBarreProg(0.7f);
                    }
                    if(Tlong-delta>0.7f)
                    {
                        delta=Tlong;
                        if(corEnCours)
                        {
                            ArreterBarreProg();
                        }
                        if(hit.transform.gameObject.GetComponent<ObjBasicScript>().colorier(8))
                        {
                            if(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId()!="28")
                            {
                                hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),FonctionsUtiles.getNumMat(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),"08"));
                            }
                            else
                            {
                                string mat=hit.transform.gameObject.GetComponent<Renderer>().sharedMaterial.name;
                                if(mat=="28"||mat[2]!='v')
                                {
                                    // Petite porte de base.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",6);
                                }
                                else if(mat[3]=='2')
                                {
                                    // Petite porte ouverte.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",15);
                                }
                                else if(mat[3]=='3')
                                {
                                    // Petite porte fermée.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",24);
                                }
                            }
                        }
                    }
                }
                else if(idOutil=="36")
                {
                    // Colorier gris, temps.
                    if(!corEnCours)
                    {
                        CommencerBarreProg(0.7f);
                    }
                    if(Tlong-delta>0.7f)
                    {
                        delta=Tlong;
                        if(corEnCours)
                        {
                            ArreterBarreProg();
                        }
                        if(hit.transform.gameObject.GetComponent<ObjBasicScript>().colorier(9))
                        {
                            if(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId()!="28")
                            {
                                hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),FonctionsUtiles.getNumMat(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),"09"));
                            }
                            else
                            {
                                string mat=hit.transform.gameObject.GetComponent<Renderer>().sharedMaterial.name;
                                if(mat=="28"||mat[2]!='v')
                                {
                                    // Petite porte de base.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",7);
                                }
                                else if(mat[3]=='2')
                                {
                                    // Petite porte ouverte.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",16);
                                }
                                else if(mat[3]=='3')
                                {
                                    // Petite porte fermée.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",25);
                                }
                            }
                        }
                    }
                }
                else if(idOutil=="37")
                {
                    // Colorier noir, temps.
                    if(!corEnCours)
                    {
                        CommencerBarreProg(0.7f);
                    }
                    if(Tlong-delta>0.7f)
                    {
                        delta=Tlong;
                        if(corEnCours)
                        {
                            ArreterBarreProg();
                        }
                        if(hit.transform.gameObject.GetComponent<ObjBasicScript>().colorier(10))
                        {
                            if(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId()!="28")
                            {
                                hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),FonctionsUtiles.getNumMat(hit.transform.gameObject.GetComponent<ObjBasicScript>().getId(),"10"));
                            }
                            else
                            {
                                string mat=hit.transform.gameObject.GetComponent<Renderer>().sharedMaterial.name;
                                if(mat=="28"||mat[2]!='v')
                                {
                                    // Petite porte de base.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",8);
                                }
                                else if(mat[3]=='2')
                                {
                                    // Petite porte ouverte.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",17);
                                }
                                else if(mat[3]=='3')
                                {
                                    // Petite porte fermée.
                                    hit.transform.gameObject.GetComponent<Renderer>().material=compMan.getMaterial("28",26);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Any other tool does nothing. The timer follows Tlong, so a tool picked
                    // during the press does not fire at once.
                    if(corEnCours)
                    {
                        ArreterBarreProg();
                    }
                    delta=Tlong;
                }
                }
                else
                {
                    // A new target restarts the bar and the timer.
                    if(corEnCours)
                    {
                        ArreterBarreProg();
                    }
                    delta=Tlong;
                }
                // Updated on every frame a long press hits an object.
                iprec=ipsAct;
            }
            else
            {
                // A long press pointing at nothing also restarts the timer.
                if(corEnCours)
                {
                    ArreterBarreProg();
                }
                delta=Tlong;
            }
        }
        else
        {
            // No click in progress: delta returns to 0 and iprec to null, so the next long press
            // starts fresh.
            if(corEnCours)
            {
                ArreterBarreProg();
            }
            delta=0;
            iprec=null;
        }
    }

    // Position de l'emplacement où peut être posé l'objet.
    /// <summary>
    /// Envoi la position de l'emplacement où peut être posé l'objet.
    /// </summary>
    /// <param name="pos">Position de l'emplacement.</param>
    public void YouCanBe(IdPosStruct pos)
    {
        // Read in Update right after whereCanIbe.
        IcanBe=pos;
    }
    // Rotation de l'objet.
    /// <summary>
    /// Envoi la rotation pour l'emplacement où peut être posé l'objet.
    /// </summary>
    /// <param name="rot">Rotation pour l'emplacement.</param>
    public void YouCanBeRot(Vector3 rot)
    {
        IcanBeRot=rot;
    }

    // Ecouter les clics.
    private IEnumerator ClickMgr()
    {
        // Waits one frame before listening.
        yield return null;

        bool infini=true;
        while(infini)
        {
            // Down and Up are true only on the frame the button changes. A press is timed from
            // tDebutClick.
            if (Input.GetMouseButtonDown(0))
            {
                // Clic vient d'être fait.
                tDebutClick=Time.time;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // Lâchage du clic.
                TClick=Time.time;
                // A release before T_COURT is a short click. A release between T_COURT and T_LONG
                // triggers nothing. Any release also ends a long click and resets the timers.
                if(TClick-tDebutClick<T_COURT)
                {
                    // Il s'agit d'un clic (court).
                    click=true;
                    // Keeps click true across one more frame. Yielded coroutines resume after
                    // Update, so the next Update sees the flag once, and it is cleared below
                    // before any other Update runs.
                    yield return null;
                }
                // Any release ends both kinds of click and marks no press as running.
                click=false;
                tDebutClick=-1;
                clickLong=false;
                Tlong=-1;
            }
            else if(tDebutClick!=-1)
            {
                TClick=Time.time;
                if(TClick-tDebutClick>T_LONG)
                {
                    // Il s'agit d'un clic long.
                    clickLong=true;
                    // Time held beyond T_LONG. Example: pressed at t=10 with T_LONG 0.5, then at
                    // t=11.2 Tlong is 0.7.
                    Tlong=TClick-tDebutClick-T_LONG;
                }
            }
            yield return null;
        }
    }

    // Changer les éléments de la caméra du viseur.
    private IEnumerator ChangerAnim()
    {
        reconf=true;
        bool repartir=false;
        while(reconf)
        {
            reconf=false;
            Vector3 vitesse;
            if(!jumpToState2&&idObjetDisparaitre!=string.Empty)
            {
                EtatChangement=1;
                // Faire partir l'élément.
                if(!repartir)
                {
                    // Speed is set so the trip to posFin takes dureeSwitchElement/2. Example: from
                    // y 0 to posFin y -1 with a duration of 0.6 gives -3.33 per second, or 0.3 s.
                    vitesse=((posFin[int.Parse(idObjetDisparaitre)]-ElementCam[int.Parse(idObjetDisparaitre)].transform.position)/(dureeSwitchElement/2));
                }
                else
                {
                    vitesse=((posFin[int.Parse(idObjetDisparaitre)]-ElementALecran.transform.localPosition)/(dureeSwitchElement/2));
                    repartir=false;
                }
                // The sign of the y speed chooses the stop test. Movement ends on the first frame
                // past the target. It also ends if ElementALecran is destroyed meanwhile, for
                // instance by selection("ob").
                if(vitesse.y<0)
                {
                    while(ElementALecran!=null && ElementALecran.transform.localPosition.y>posFin[int.Parse(idObjetDisparaitre)].y)
                    {
                        ElementALecran.transform.localPosition=ElementALecran.transform.localPosition+vitesse*Time.deltaTime;
                        yield return null;
                    }
                }
                else
                {
                    while(ElementALecran!=null && ElementALecran.transform.localPosition.y<posFin[int.Parse(idObjetDisparaitre)].y)
                    {
                        ElementALecran.transform.localPosition=ElementALecran.transform.localPosition+vitesse*Time.deltaTime;
                        yield return null;
                    }
                }
            }
            // An empty id or a texture has no model to show. The state goes straight back to 3.
            if(idObjetApparaitre!=string.Empty&&FonctionsUtiles.getNature(idObjetApparaitre)!="texture")
            {
                EtatChangement=2;

                // The old element is removed only once it has left, or right away when the first
                // phase was skipped.
                Destroy(ElementALecran);

                // Créer l'objet.
                ElementALecran=(GameObject)(Instantiate(ElementCam[int.Parse(idObjetApparaitre)],posFin[int.Parse(idObjetApparaitre)],ElementCam[int.Parse(idObjetApparaitre)].transform.rotation));
                ElementALecran.transform.parent=camGun.transform;
                ElementALecran.layer=6;
                // The new element starts at posFin in camGun space and travels back to the prefab
                // position, which acts as its rest pose.
                ElementALecran.transform.localPosition=posFin[int.Parse(idObjetApparaitre)];
                ElementALecran.transform.localScale=ElementCam[int.Parse(idObjetApparaitre)].transform.localScale;
                ElementALecran.transform.localRotation=ElementCam[int.Parse(idObjetApparaitre)].transform.rotation;

                // Faire apparaitre l'élément.
                vitesse=((ElementCam[int.Parse(idObjetApparaitre)].transform.position-posFin[int.Parse(idObjetApparaitre)])/(dureeSwitchElement/2));
                // Same stop rule as the disappear phase, toward the rest position.
                if(vitesse.y<0)
                {
                    while(ElementALecran!=null && ElementALecran.transform.localPosition.y>ElementCam[int.Parse(idObjetApparaitre)].transform.position.y)
                    {
                        // When reconf is set during the appear phase, the element stops where it
                        // is. repartir makes the next pass send it away from its current position.
                        // The outer loop then brings in whatever idObjetApparaitre holds at that
                        // moment.
                        if(!reconf)// Arriver au bout si pas de retour.
                        {
                            ElementALecran.transform.localPosition=ElementALecran.transform.localPosition+vitesse*Time.deltaTime;
                            yield return null;
                        }
                        else
                        {
                            // Tells the next pass to start from the current position instead of
                            // the rest pose.
                            repartir=true;
                            break;
                        }
                    }
                }
                else
                {
                    while(ElementALecran!=null && ElementALecran.transform.localPosition.y<ElementCam[int.Parse(idObjetApparaitre)].transform.position.y)
                    {
                        if(!reconf)// Arriver au bout si pas de retour.
                        {
                            ElementALecran.transform.localPosition=ElementALecran.transform.localPosition+vitesse*Time.deltaTime;
                            yield return null;
                        }
                        else
                        {
                            repartir=true;
                            break;
                        }
                    }
                }
                // State 3 means idle. selection starts a new ChangerAnim only in this state.
                EtatChangement=3;
            }
            else
            {
                EtatChangement=3;
            }
        }
    }

    // Afficher ou cacher la barre pour avoir une animation de progression.
    /// <summary>
    /// Fonction permettant de commencer la barre de progression indiquant ses actions en cours.
    /// </summary>
    /// <param name="duree">Durée de commencement de la barre de progression.</param>
    public void CommencerBarreProg(float duree)
    {
        fondBarre.transform.gameObject.SetActive(true);
        Barre.transform.gameObject.SetActive(true);
        // cor is kept so ArreterBarreProg can stop this bar early.
        cor=StartCoroutine(BarreProg(duree));
    }
    /// <summary>
    /// Fonction permettant d'arrêter la barre de progression indiquant ses actions en cours.
    /// </summary>
    public void ArreterBarreProg()
    {
        // cor must come from an earlier CommencerBarreProg. Callers only get here when corEnCours
        // is true.
        StopCoroutine(cor);
        corEnCours=false;
        Barre.rectTransform.position=posInitBarre;
        Barre.rectTransform.sizeDelta=sdInitBarre;
        fondBarre.transform.gameObject.SetActive(false);
        Barre.transform.gameObject.SetActive(false);
    }
    private IEnumerator BarreProg(float dur)
    {
        // Set before the first yield. CommencerBarreProg therefore returns with corEnCours already
        // true, which stops Update from starting a second bar on the next frame.
        corEnCours=true;
        // The width grows by the full background width over dur seconds. The bar is also moved by
        // half of each step, which keeps its left edge still while it widens. Example: background
        // width 200 and dur 0.7 give about 285.7 units per second.
        float vitesse=fondBarre.rectTransform.sizeDelta.x/dur;
        // The bar ends once its x comes within 1 unit of the background's x. After that it is
        // reset and hidden.
        while(Barre.rectTransform.position.x<fondBarre.rectTransform.position.x-1)
        {
            float avance=vitesse*Time.deltaTime;
            Barre.rectTransform.sizeDelta=new Vector2(Barre.rectTransform.sizeDelta.x+avance,Barre.rectTransform.sizeDelta.y);
            // Half of the growth, so the left edge stays fixed while the bar widens.
            Barre.rectTransform.localPosition=new Vector3(Barre.rectTransform.localPosition.x+avance/2,Barre.rectTransform.localPosition.y,Barre.rectTransform.localPosition.z);
            yield return null;
        }
        // Restores the pose saved in Start and hides the bar. Update starts a new one on the next
        // frame if the press still goes on.
        Barre.rectTransform.position=posInitBarre;
        Barre.rectTransform.sizeDelta=sdInitBarre;
        fondBarre.transform.gameObject.SetActive(false);
        Barre.transform.gameObject.SetActive(false);
        corEnCours=false;
    }

    // Créer un cube normal à partir d'une marche, d'une fenetre ou d'un coin.
    /// <summary>
    /// Fonction créant un cube normal à partir d'un élement pouvant être normal ou enfermé.
    /// </summary>
    /// <param name="ips">Cube normal à créer.</param>
    public GameObject CreerCN(IdPosString ips)
    {
        // Création des materiaux pour les attributs, coin, marche et fenetres.
        // Field widths are taken from the largest id and color count, minus one digit. Example: a
        // max id of 120 gives intTaille 2, and 10 colors give colsTaille 1. A 3-character
        // attribute is then cut to its first character as the color code.
        int intTaille=FonctionsUtiles.obtenirMaxIdInv().ToString().Length-1;
        int colsTaille=FonctionsUtiles.obtenirMaxColsInv().ToString().Length-1;
        // Converts a grid cell to world space in steps of 1/8 with an offset of 3. Cell x=11 gives
        // 1.0, cell x=3 gives 0, and cell x=0 gives -0.375.
        Vector3 nouv=new Vector3((ips.getPosInt().getX()-3)/8.0f,(ips.getPosInt().getY()-3)/8.0f,(ips.getPosInt().getZ()-3)/8.0f);
        // Instancier le gameobject correspondant à l'objet choisi.
        GameObject g=(GameObject)Instantiate(ObjetsJeu[int.Parse(ips.getId())],nouv,Quaternion.identity);
        string att=ips.getAttrib();
        if(att!=string.Empty)
        {
            // Only an attribute of exactly this combined length is split. Any other non-empty
            // attribute is passed whole to getNumMat below.
            if(att.Length==intTaille+colsTaille)
            {
                string codeCoul=string.Empty;
                for(int i=0;i<colsTaille;i++)
                {
                    codeCoul+=att[i];
                }
                g.GetComponent<Renderer>().material=compMan.getMaterial(ips.getId(),FonctionsUtiles.getNumMat(ips.getId(),codeCoul));
            }
            else
            {
                // Chercher si materiaux pas coloriable.
                string texture="coloriable";
                // Reads "<id>.txt" in the resources folder to the end. Any line equal to "pas
                // coloriable" marks the object as texturable. StreamReader throws
                // FileNotFoundException if the file is absent.
                System.IO.StreamReader fich=new System.IO.StreamReader(sydenor.SceneMgr.getRessourcesFolder()+ips.getId()+".txt");
                bool continuer=true;
                string ligne=string.Empty;
                while(continuer)
                {
                    ligne=fich.ReadLine();
                    if(ligne=="pas coloriable")
                    {
                        texture="texturable";
                    }
                    if(ligne==null)
                    {
                        continuer=false;
                    }
                }
                fich.Close();
                if(texture=="coloriable")
                {
                    g.GetComponent<Renderer>().material=compMan.getMaterial(ips.getId(),FonctionsUtiles.getNumMat(ips.getId(),att));
                }
                else
                {
                    g.GetComponent<Renderer>().material=compMan.getMaterial(ips.getId(),FonctionsUtiles.getNumMat(ips.getId(),att));
                }
            }
        }
        // Donner les attributs d'un objet de jeu.
        g.GetComponent<ObjBasicScript>().setId(ips.getId());
        g.GetComponent<ObjBasicScript>().setPosInt(ips.getPosInt());
        return g;
    }

    // Changer l'élément affiché sur la caméra du viseur.
    /// <summary>
    /// Affiche l'objet, l'outil ou rien sur la caméra du viseur, si aucun changement n'est en cours.
    /// </summary>
    /// <param name="el">Elément à afficher : "objet", "outil" ou vide.</param>
    public void showEl(string el)
    {
        // Does nothing if el is already shown. Switching happens only when no animation runs
        // (state 3). Otherwise "bad" is reported and nothing changes.
        if(el!=CamElementAffiche)
        {
            if(el==string.Empty)
            {
                if(EtatChangement==3)
                {
                    // Ne rien afficher.
                    CamElementAffiche=string.Empty;
                    if(ElementALecran!=null)
                    {
                        Destroy(ElementALecran);
                    }
                    // The object named "Element" is told through "msg" whether the switch was
                    // accepted.
                    GameObject.Find("Element").SendMessage("msg","good");
                }
                else
                {
                    GameObject.Find("Element").SendMessage("msg","bad");
                }
            }
            else if(el=="objet")
            {
                if(EtatChangement==3)
                {
                    // Afficher l'objet.
                    CamElementAffiche="objet";
                    if(ElementALecran!=null)
                    {
                        Destroy(ElementALecran);
                    }
                    if(idObjet!=string.Empty&&FonctionsUtiles.getNature(idObjet)!="texture")
                    {
                        ElementALecran=(GameObject)Instantiate(ElementCam[int.Parse(idObjet)],ElementCam[int.Parse(idObjet)].transform.position,ElementCam[int.Parse(idObjet)].transform.rotation);
                        ElementALecran.transform.parent=camGun.transform;
                        ElementALecran.layer=6;
                        ElementALecran.transform.localPosition=ElementCam[int.Parse(idObjet)].transform.position;
                        ElementALecran.transform.localScale=ElementCam[int.Parse(idObjet)].transform.localScale;
                        ElementALecran.transform.localRotation=ElementCam[int.Parse(idObjet)].transform.rotation;
                    }
                    GameObject.Find("Element").SendMessage("msg","good");
                }
                else
                {
                    GameObject.Find("Element").SendMessage("msg","bad");
                }
            }
            else if(EtatChangement==3)
            {
                // Afficher l'outil.
                CamElementAffiche="outil";
                // Any value other than empty or "objet" is treated as the tool.
                if(ElementALecran!=null)
                {
                    Destroy(ElementALecran);
                }
                if(idOutil!=string.Empty)
                {
                    ElementALecran=(GameObject)Instantiate(ElementCam[int.Parse(idOutil)],ElementCam[int.Parse(idOutil)].transform.position,ElementCam[int.Parse(idOutil)].transform.rotation);
                    ElementALecran.transform.parent=camGun.transform;
                    ElementALecran.layer=6;
                    ElementALecran.transform.localPosition=ElementCam[int.Parse(idOutil)].transform.position;
                    ElementALecran.transform.localScale=ElementCam[int.Parse(idOutil)].transform.localScale;
                    ElementALecran.transform.localRotation=ElementCam[int.Parse(idOutil)].transform.rotation;
                }
                GameObject.Find("Element").SendMessage("msg","good");
            }
            else
            {
                GameObject.Find("Element").SendMessage("msg","bad");
            }
        }
    }
}
