/*
 * Sets up the presentation screen of the current level from the save data, and routes that
 * screen's button commands. Start picks the level picture, reads the level's line in save.txt to
 * choose between Play or Continue/Delete and to build the title, and may open the fenRate window
 * depending on others.txt, which it then writes back. effectuerFonction opens or closes fenDelete
 * or fenRate, locks or unlocks the visible buttons, and then passes every command on to
 * SceneMgr.effectuerFonction. Update turns Escape into "retour" in mobile mode.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using sydenor;

public class SceneMgrPres : MonoBehaviour {

    public GameObject     fenDelete;
    public GameObject[]   boutonsABloquer;
    public GameObject     boutPlay;
    public GameObject     boutContinue;
    public GameObject     boutDelete;
    public Sprite[]       imagePresSprite;
    public Image          imagePres;
    public Text           titre;
    public GameObject     fenRate;
    
	// Use this for initialization
	void Start () {
        fenDelete.SetActive(false);
        
        // Level numbers start at 1, so level 1 uses imagePresSprite[0]. The array needs at least
        // as many sprites as there are levels.
        imagePres.sprite = imagePresSprite[ SceneMgr.getLvl () - 1 ];

        //lire la save
        StreamReader sr = new StreamReader(SceneMgr.getRessourcesFolder() + "save.txt" );
        string line = string.Empty;
        char etat = 'N';

        sr.ReadLine(); //structure
        sr.ReadLine(); //ligne vide
        // The two lines above are skipped. After the loop, line holds the level's own line: for
        // level 3 it is the third line after those two.
        for ( int i = 0; i < SceneMgr.getLvl(); i++ ) {
            line = sr.ReadLine();
        }
        // Index 6 is the state flag. 'S' leaves only Play visible, and any other character hides
        // Play instead. The line needs at least seven characters.
        etat = line[6];

        sr.Close();

        // affichage bouton play
        if ( etat == 'S' ) {
            boutDelete.SetActive( false );
            boutContinue.SetActive( false );
            // Centres Play horizontally by setting x to 0 and keeping y. The two-argument Vector3
            // also sets z to 0.
            boutPlay.GetComponent<RectTransform>().localPosition = new Vector3( 0, boutPlay.GetComponent<RectTransform>().localPosition.y );
        } else {//etat == 'E'
            boutPlay.SetActive( false );
        }

        // Everything from index 8 to the end of the line is the level name.
        string nomlevel = line.Substring(8);  // on met uniquement le nom du puzzle
        titre.text = "LEVEL " + SceneMgr.getLvl().ToString() + ": " + nomlevel;

        //lecture others.txt
        string[] others = File.ReadAllLines(SceneMgr.getRessourcesFolder() + "others.txt");
        // others.txt is only examined and rewritten when its first line is one of these four
        // values.
        if ( others[0] == "10" || others[0] == "20" || others[0] == "30" || others[0] == "40") {

            //le jeu a ete relance, provient pas du menu
            string[] parents = Utiles.FonctionsUtiles.couper(others[2], ',', Utiles.FonctionsUtiles.nombreDans(',', others[2]) + 1);

            // parents is others[2] split on every comma. Unless the third-from-last entry is
            // "presentation", others[1] becomes "block". For example, "a,presentation,b,c" gives
            // parents[1] = "presentation", so others[1] is kept.
            if (parents.Length >= 3 && parents[parents.Length - 3] == "presentation") { }
            else { others[1] = "block"; }

            //afficher fenetre satisfaction
            if (others[1] == "block") {
                // The rating window opens only if some entry of the path is "game" or "end".
                // others[1] then becomes "dec" before the file is written.
                bool gameOrEnd = false;
                for (int i = 0; i < parents.Length; i++) {
                    if (parents[i] == "game" || parents[i] == "end") {
                        gameOrEnd = true;
                        break;
                    }
                }
                if (gameOrEnd) {
                    effectuerFonction("montrerFenRate");
                    others[1] = "dec";
                } 
            }

            // The file is rewritten even when nothing in others changed.
            File.WriteAllLines(SceneMgr.getRessourcesFolder() + "others.txt", others );

        }
        
	}

    void Update() {
        if ( SceneMgr.getMode() == "mobile" ) {
            if ( Input.GetKeyDown( KeyCode.Escape ) ) {
                effectuerFonction( "retour" );
            }
        }
    }

    /// <summary>
    /// Every branch that opens or closes a window changes interactable only on boutonsABloquer
    /// entries that are currently active, so hidden buttons keep their state. The "retour" branches
    /// are chosen by SceneMgr.getMenu(). Both "delete" and "yes" toggle fenDelete, so they rely on
    /// it being closed and open respectively.
    /// </summary>
    public void effectuerFonction(string fonction)
    {

        if (fonction == "delete")
        {
            actDesactFenDelete();
            for (int i = 0; i < boutonsABloquer.Length; i++)
            {
                if ( boutonsABloquer[i].activeSelf )
                    boutonsABloquer[i].GetComponent<Button>().interactable = false;
            }
        }
        else if (fonction == "retour" && SceneMgr.getMenu() == "fenDelete")
        {
            actDesactFenDelete();
            for (int i = 0; i < boutonsABloquer.Length; i++)
            {
                if ( boutonsABloquer[i].activeSelf )
                    boutonsABloquer[i].GetComponent<Button>().interactable = true;
            }
        }
        else if (fonction == "yes")
        {
            actDesactFenDelete();
            for (int i = 0; i < boutonsABloquer.Length; i++)
            {
                if ( boutonsABloquer[i].activeSelf )
                    boutonsABloquer[i].GetComponent<Button>().interactable = true;
            }
            // Once a delete is confirmed, the screen looks the same as for an 'S' level: only Play
            // is shown, centred.
            boutDelete.SetActive( false );
            boutContinue.SetActive( false );
            boutPlay.SetActive( true );
            boutPlay.GetComponent<RectTransform>().localPosition = new Vector3( 0, boutPlay.GetComponent<RectTransform>().localPosition.y );
        }

        else if ( fonction == "montrerFenRate" ) {
            fenRate.SetActive( true );
            for ( int i = 0; i < boutonsABloquer.Length; i++ ) {
                if ( boutonsABloquer[i].activeSelf )
                    boutonsABloquer[i].GetComponent<Button>().interactable = false;
            }
        }

        else if ( fonction == "yesRate" ) {
            fenRate.SetActive( false );
            for ( int i = 0; i < boutonsABloquer.Length; i++ ) {
                if ( boutonsABloquer[i].activeSelf )
                    boutonsABloquer[i].GetComponent<Button>().interactable = true;
            }
        }

        else if ( fonction == "retour" && SceneMgr.getMenu() == "fenRate" ) {
            fenRate.SetActive( false );
            for ( int i = 0; i < boutonsABloquer.Length; i++ ) {
                if ( boutonsABloquer[i].activeSelf )
                    boutonsABloquer[i].GetComponent<Button>().interactable = true;
            }
        }

        // Runs after the local UI changes, whichever branch matched, and even when none did.
        SceneMgr.effectuerFonction( fonction );

    }

    /// <summary>
    /// Flips fenDelete between shown and hidden. Calling it twice restores the original state.
    /// </summary>
    public void actDesactFenDelete()
    {
        if ( fenDelete.activeSelf )
        {
            fenDelete.SetActive( false );
        }
        else
        {
            fenDelete.SetActive( true );
        }
    }

}
