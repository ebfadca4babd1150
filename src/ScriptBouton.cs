using UnityEngine;
using CalviTra;
using UnityEngine.UI;
using Utiles;

//Attacher ce script au prefab des elements
public class ScriptBouton : MonoBehaviour {
    private string id;
    private int numero;
    public int nObjBarre;

	// Use this for initialization
	void Start () {
        
    }
	
    public void changerId(string newId) {
        id = newId;

        if ( id != string.Empty ) {
            transform.GetChild( 1 ).GetComponent<UnityEngine.UI.Image>().sprite = Dortador.getMiniature( id );
        }
        else //id == string.Empty, l'icon en fait, on met une icon trans ( puisque le joueur est censé penser que c'est vide)
        {
            transform.GetChild( 1 ).GetComponent<UnityEngine.UI.Image>().sprite = Dortador.getMinTrans();
        }
    }

    /// <summary>
    /// A selected button is tinted grey (#BFBFBF). An unselected one goes back to white.
    /// </summary>
    public void selectionner( bool sel ) {
        if ( sel ) {
            Color c;
            c = new Color();
            ColorUtility.TryParseHtmlString( "#BFBFBF", out c );
            GetComponent<Button>().image.color = c;
        }    
        else
            GetComponent<Button>().image.color = Color.white;

    }

    public void prevenirDortador() {
        GameObject.Find("Dortador").SendMessage("selection", numero);
    }

    /// <summary>
    /// An empty slot sends the category instead of an id: slots below nObjBarre send "ob" and the
    /// rest send "ou".
    /// </summary>
    public void prevenirConst() {
        // if null, prevenir scriptBConst mais pas dortador (objet ou outil envoi différent)
        if ( id == string.Empty ) {
            if ( numero < nObjBarre ) { //objet
                GameObject.Find( "Constructeur" ).SendMessage( "selection", "ob" );
            }
            else { //outil
                GameObject.Find( "Constructeur" ).SendMessage( "selection", "ou" );
            }
        }
        else {
            GameObject.Find("Constructeur").SendMessage("selection", id);
        }
    }

    public string getId()
    {
        return id;
    }

    public void changeNum( int newNum ) {
        numero = newNum;
    }
}
