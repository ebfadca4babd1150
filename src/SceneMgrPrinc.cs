/*
 * Builds the main level menu and handles its commands. Start chooses the resources folder by mode
 * and treats the run as a first launch when no SceneMgr exists yet; in that case it resets
 * others[2] to "noSceneYet" and creates a SceneMgr. It then starts bm, fills the level buttons
 * from save.txt and copies the stored ParamsStruct into the settings window. On mobile, when this
 * is not a first launch, it may show an interstitial ad. effectuerFonction locks or unlocks the
 * buttons and the scroll view as windows open and close. It saves the settings when leaving
 * "parametres" and passes every command on to SceneMgr.effectuerFonction.
 */
using UnityEngine;
using System.IO;
using CalviTraPrinc;
using sydenor;
using UnityEngine.UI;

public class SceneMgrPrinc : MonoBehaviour {

    public string             mode;
    public GameObject         fenParametres;
    public GameObject         fenClose;
    public GameObject[]       boutonsLevel;
    public Sprite[]           ImagesEtoiles;
    public Sprite             imageBloque;
    public GameObject[]       boutonsABloquer;
    /// <summary>
    /// One flag per level button, set when save.txt marks that level 'B'. The unlock loops skip
    /// flagged buttons, so locked levels never become clickable.
    /// </summary>
    private bool[]            indexBoutsLevelBloque;
    public ScrollRect         scr;

    public DortadorPrinc          bm;
    /// <summary>
    /// nEl, nGroupes, carMaxId, carMaxGroupes and nNiveaux are only handed to the SceneMgr
    /// constructor; nNiveaux is also returned by getNombreNiveaux.
    /// </summary>
    public int                nEl;
    public int                carMaxId;
    public int                carMaxGroupes;
    public int                nNiveaux;
    public int                nGroupes;
    public GameObject         srInvCouverture;



    void Start() {

        // Stays false only when others.txt was read and a SceneMgr already existed.
        bool premiereFois = false;   // on verifie qu'on est pas mode mobile en cours de redemarrage -> premiere fois = false
        
        string path = string.Empty;
        // "pc" reads from the streaming assets folder; any other mode uses the persistent data
        // folder.
        if ( mode == "pc" )
            path = Application.streamingAssetsPath + "/Ressources/";
        else
            path = Application.persistentDataPath + "/Ressources/";
        string[] others = new string[1] ;
        // When mode is "mobile" and others.txt does not exist yet, or mode is neither value, the
        // final else treats this as a first launch without touching the file. others.txt needs at
        // least three lines for the writes to index 2.
        if ( mode == "pc" ) {
            others = File.ReadAllLines( path +  "others.txt" );
            if ( !SceneMgr.isSmCree() ) {
                premiereFois = true;
                others[2] = "noSceneYet";
                File.WriteAllLines( path + "others.txt", others );
            }
        }
        else if ( mode == "mobile" && File.Exists( Application.persistentDataPath + "/Ressources/others.txt" ) ) {
            //cas mobile, si pas premiere fois on lit other.txt sinon interdit on le fait pas
            others = File.ReadAllLines( path + "others.txt" );
            if ( !SceneMgr.isSmCree() ) {
                premiereFois = true;
                others[2] = "noSceneYet";
                File.WriteAllLines( path + "others.txt", others );
            }        
        } else
            premiereFois = true;

        indexBoutsLevelBloque = new bool[ boutonsLevel.Length ];
        for ( int i = 0 ; i < boutonsLevel.Length ; i++ )
            indexBoutsLevelBloque[ i ] = false;

        if ( premiereFois ) {
            // Runs only on a first launch. The SceneMgr static calls below, such as
            // getRessourcesFolder, getParamsStruct and getMode, come after this point.
            SceneMgr SM = new SceneMgr( mode, nEl, nGroupes, carMaxId, carMaxGroupes, nNiveaux );
        }

        // Re-read so that others reflects the file after the steps above; on the mobile
        // first-launch path it had not been read at all.
        others = File.ReadAllLines(path + "others.txt");

        // Called only after the SceneMgr step above has run.
        bm.MyStart();


        //affichage save
            //lecture
            StreamReader sr = new StreamReader( SceneMgr.getRessourcesFolder() + "save.txt" );
            sr.ReadLine(); //structure
            // Here the second line of save.txt is parsed as the number of level lines. The loop
            // reads that many lines and indexes boutonsLevel by i, so the count must not exceed
            // boutonsLevel.Length.
            string ligneNiv = sr.ReadLine();
            for ( int i = 0; i < int.Parse( ligneNiv ); i++ ) {
                string line = sr.ReadLine();

                // 'B' at index 0 locks the level: it gets the locked sprite, is made
                // non-clickable, has its star image (child 1) and title (child 0) hidden, and is
                // flagged in indexBoutsLevelBloque.
                if ( line[0] == 'B' ) {
                    boutonsLevel[i].GetComponent<Button>().image.sprite = imageBloque;
                    boutonsLevel[i].GetComponent<Button>().interactable = false;
                    boutonsLevel[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
                    boutonsLevel[i].transform.GetChild(0).GetComponent<Text>().enabled = false;
                    indexBoutsLevelBloque[i] = true;
                }

                // The digit at index 2 is the star count. Counts 1 to 5 use ImagesEtoiles[n - 1],
                // so '3' gives ImagesEtoiles[2]; 0 uses ImagesEtoiles[5]. The array therefore
                // needs six sprites.
                int nEtoiles = (int) char.GetNumericValue( line[2] );
                if ( nEtoiles != 0 )
                    boutonsLevel[i].transform.GetChild(1).GetComponent<Image>().sprite = ImagesEtoiles[ nEtoiles - 1 ];
                else // C'etait le cas ou il n'y a pas d'etoile
                    boutonsLevel[i].transform.GetChild(1).GetComponent<Image>().sprite = ImagesEtoiles[5];

                //title
                string nomlevel = line.Substring(8);  // on met uniquement le nom du puzzle
                // The title is the text from index 8 onward, as on the presentation screen.
                boutonsLevel[i].transform.GetChild(0).GetComponent<Text>().text = nomlevel;
                
            }
            sr.Close();
        // affichage parametres
        ParamsStruct ps = SceneMgr.getParamsStruct();
        // The settings window is read by child position. Child 0 is the sound toggle, 1 the
        // auto-jump toggle, 2 the sensitivity slider, 3 the field-of-view slider and 4 a group of
        // three toggles (objet, outil, none). The same layout is read back in effectuerFonction.
        if ( ps.sonActive() ) {
            fenParametres.transform.GetChild(0).transform.GetChild(0).GetComponent<Toggle>().isOn = true;
        } else {
            fenParametres.transform.GetChild(0).transform.GetChild(0).GetComponent<Toggle>().isOn = false;
        }
        if ( ps.autoJumpActive() ) {
            fenParametres.transform.GetChild(1).transform.GetChild(0).GetComponent<Toggle>().isOn = true;
        } else {
            fenParametres.transform.GetChild(1).transform.GetChild(0).GetComponent<Toggle>().isOn = false;
        }
        fenParametres.transform.GetChild(2).transform.GetChild(0).GetComponent<Slider>().minValue = 0;
        fenParametres.transform.GetChild(2).transform.GetChild(0).GetComponent<Slider>().maxValue = 100;
        // The value is set after minValue and maxValue, so it is clamped to the new range and not
        // the old one. The field-of-view slider below follows the same order, with its bounds
        // taken from getFovG and getFovD.
        fenParametres.transform.GetChild(2).transform.GetChild(0).GetComponent<Slider>().value = ps.getSensibilite();

        fenParametres.transform.GetChild(3).transform.GetChild(0).GetComponent<Slider>().minValue = ps.getFovG();
        fenParametres.transform.GetChild(3).transform.GetChild(0).GetComponent<Slider>().maxValue = ps.getFovD();
        fenParametres.transform.GetChild(3).transform.GetChild(0).GetComponent<Slider>().value = ps.getChampDeVision();
        if ( ps.getObjetOuOutil() == "objet" ) {
            // All three branches wrap their isOn changes between setJoueurClick(false) and
            // setJoueurClick(true) on the group's ElementRadio.
            fenParametres.transform.GetChild(4).GetComponent<ElementRadio>().setJoueurClick( false );
            fenParametres.transform.GetChild(4).transform.GetChild(0).GetComponent<Toggle>().isOn = true;
            fenParametres.transform.GetChild(4).transform.GetChild(1).GetComponent<Toggle>().isOn = false;
            fenParametres.transform.GetChild(4).transform.GetChild(2).GetComponent<Toggle>().isOn = false;
            fenParametres.transform.GetChild(4).GetComponent<ElementRadio>().setJoueurClick(true);
        }
        else if ( ps.getObjetOuOutil() == "outil" ) {
            fenParametres.transform.GetChild(4).GetComponent<ElementRadio>().setJoueurClick(false);
            fenParametres.transform.GetChild(4).transform.GetChild(0).GetComponent<Toggle>().isOn = false;
            fenParametres.transform.GetChild(4).transform.GetChild(1).GetComponent<Toggle>().isOn = true;
            fenParametres.transform.GetChild(4).transform.GetChild(2).GetComponent<Toggle>().isOn = false;
            fenParametres.transform.GetChild(4).GetComponent<ElementRadio>().setJoueurClick(true);
        }
        else {// getObjetOuOutil() == "none"
            // Any value other than "objet" or "outil" selects the third toggle.
            fenParametres.transform.GetChild(4).GetComponent<ElementRadio>().setJoueurClick(false);
            fenParametres.transform.GetChild(4).transform.GetChild(0).GetComponent<Toggle>().isOn = false;
            fenParametres.transform.GetChild(4).transform.GetChild(1).GetComponent<Toggle>().isOn = false;
            fenParametres.transform.GetChild(4).transform.GetChild(2).GetComponent<Toggle>().isOn = true;
            fenParametres.transform.GetChild(4).GetComponent<ElementRadio>().setJoueurClick(true);
        }
        // Both windows are hidden only after their controls have been filled.
        fenParametres.SetActive(false);
        fenClose.SetActive(false);

        //affichage uniquement mobile -> lancer une pub
        if ( SceneMgr.getMode() == "mobile" && !premiereFois ) {
            // The ad is shown when the second-to-last entry of the comma path in others[2] is not
            // "presentation" and SceneMgr.canShowPrincAd() agrees. For example,
            // "x,presentation,princ" gives lieuxParent[1] = "presentation", so no ad is shown. The
            // path needs at least two entries.
            string[] lieuxParent = Utiles.FonctionsUtiles.couper( others[2], ',', Utiles.FonctionsUtiles.nombreDans( ',', others[2] ) + 1 );
            if ( lieuxParent[lieuxParent.Length - 2] != "presentation" && SceneMgr.canShowPrincAd() ) {
                SceneMgr.showInterstitial();
            }
        }

	}

    void Update() {
        // Escape acts as "retour" only in mobile mode.
        if ( SceneMgr.getMode() == "mobile" ) {
            if ( Input.GetKeyDown( KeyCode.Escape ) ) {
                effectuerFonction( "retour" );
            }
        }
    }

    /// <summary>
    /// The "retour" branches are chosen by SceneMgr.getMenu(). Branches that open something disable
    /// every boutonsABloquer entry, every unlocked level button and the scroll view; the matching
    /// return branches enable them again. Unlike the presentation screen, the active state of a
    /// button is not checked here.
    /// </summary>
    public void effectuerFonction(string fonction)
    {
        if ( fonction == "retour" && SceneMgr.getMenu() == "parametres" ) {
            actDesactParams();
            for ( int i = 0 ; i < boutonsABloquer.Length ; i++ ) {
                boutonsABloquer[i].GetComponent<Button>().interactable = true;
            }
            for ( int i = 0; i < boutonsLevel.Length; i++ ) {
                if ( !indexBoutsLevelBloque[i] ) 
                    boutonsLevel[i].GetComponent<Button>().interactable = true;
            }
            //permet le scroll view
            scr.enabled = true;

            // The settings are read back from the controls using the same child layout as Start,
            // packed into a ParamsStruct and handed to SceneMgr.setParametres. This happens only
            // when leaving the settings window.
            bool tmpSon = fenParametres.transform.GetChild(0).transform.GetChild(0).GetComponent<Toggle>().isOn;   
            bool tmpAutoJump = fenParametres.transform.GetChild(1).transform.GetChild(0).GetComponent<Toggle>().isOn;
            float tmpSensibilite = fenParametres.transform.GetChild(2).transform.GetChild(0).GetComponent<Slider>().value;
            float tmpChampDeVision = fenParametres.transform.GetChild(3).transform.GetChild(0).GetComponent<Slider>().value;
            string tmpObjetOuOutil = string.Empty;
            // The first checked toggle wins; when none is checked, the value is "none".
            if ( fenParametres.transform.GetChild(4).transform.GetChild(0).GetComponent<Toggle>().isOn )
                tmpObjetOuOutil = "objet";
            else if ( fenParametres.transform.GetChild(4).transform.GetChild(1).GetComponent<Toggle>().isOn )
                tmpObjetOuOutil = "outil";
            else
                tmpObjetOuOutil = "none";

            ParamsStruct ps = new ParamsStruct( tmpSon, tmpAutoJump, tmpSensibilite, tmpChampDeVision, tmpObjetOuOutil );
            
            SceneMgr.setParametres( ps );
        }
        else if ( fonction == "parametres" ) {
            actDesactParams();
            for ( int i = 0 ; i < boutonsABloquer.Length ; i++ ) {
                boutonsABloquer[i].GetComponent<Button>().interactable = false;
            }
            for ( int i = 0; i < boutonsLevel.Length; i++ ) {
                if ( !indexBoutsLevelBloque[i] )
                    boutonsLevel[i].GetComponent<Button>().interactable = false;
            }
            //empeche le scroll view
            scr.enabled = false;
        }
        else if ( fonction == "inventaire" ) {
            // "inventaire" only locks input here. Hiding happens on the matching "retour", through
            // bm.cacherInv.
            for ( int i = 0 ; i < boutonsABloquer.Length ; i++ ) {
                boutonsABloquer[i].GetComponent<Button>().interactable = false;
            }
            for ( int i = 0; i < boutonsLevel.Length; i++ ) {
                if ( !indexBoutsLevelBloque[i] )
                    boutonsLevel[i].GetComponent<Button>().interactable = false;
            }
            //empeche le scroll view
            scr.enabled = false;
        }

        else if ( fonction == "retour" && SceneMgr.getMenu() == "menuPrinc" ) {
            // "retour" from the main menu opens the close window and locks everything behind it.
            actDesactFenClose();
            for ( int i = 0 ; i < boutonsABloquer.Length ; i++ ) {
                boutonsABloquer[i].GetComponent<Button>().interactable = false;
            }
            for ( int i = 0; i < boutonsLevel.Length; i++ ) {
                if ( !indexBoutsLevelBloque[i] ) 
                    boutonsLevel[i].GetComponent<Button>().interactable = false;
            }
            //empeche le scroll view
            scr.enabled = false;
        }

        else if (fonction == "retour" && SceneMgr.getMenu() == "fenClose" )
        {
            actDesactFenClose();
            for (int i = 0; i < boutonsABloquer.Length; i++)
            {
                boutonsABloquer[i].GetComponent<Button>().interactable = true;
            }
            for ( int i = 0; i < boutonsLevel.Length; i++ ) {
                if ( !indexBoutsLevelBloque[i] ) 
                    boutonsLevel[i].GetComponent<Button>().interactable = true;
            }
            scr.enabled = true;
        } 

        else if (fonction == "retour" && SceneMgr.getMenu() == "inventaire") { //on a appuyé sur la fleche des boutons level
            for (int i = 0; i < boutonsABloquer.Length; i++) {
                boutonsABloquer[i].GetComponent<Button>().interactable = true;
            }
            for ( int i = 0; i < boutonsLevel.Length; i++ ) {
                if ( !indexBoutsLevelBloque[i] )
                    boutonsLevel[i].GetComponent<Button>().interactable = true;
            }
            scr.enabled = true;
            bm.cacherInv();
        }

        else if ( fonction == "info" ) {
            // "info" shows the cover object without changing any button; its "retour" hides the
            // cover and calls bm.cacherInfo.
            srInvCouverture.SetActive( true );
        }
        else if ( fonction == "retour" && SceneMgr.getMenu() == "info" ) {
            srInvCouverture.SetActive( false );
            bm.cacherInfo();
        }

        // Every command reaches SceneMgr, whether or not a branch matched.
        SceneMgr.effectuerFonction(fonction);
    }

    /// <summary>
    /// Flips the settings window between shown and hidden.
    /// </summary>
    public void actDesactParams()
    {
        if ( fenParametres.activeSelf )
        {
            fenParametres.SetActive( false );
        }
        else
        {
            fenParametres.SetActive( true );
        }
    }
    /// <summary>
    /// Flips the close window between shown and hidden.
    /// </summary>
    public void actDesactFenClose()
    {
        if ( fenClose.activeSelf ) {
            fenClose.SetActive( false );
        }
        else {
            fenClose.SetActive ( true );
        }
    }

    public int getNombreNiveaux() {
        return nNiveaux;
    }

    public string getMode() {
        return mode;
    }

}
