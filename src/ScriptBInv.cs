using UnityEngine;
using CalviTra;
using Utiles;

//Attacher ce script au fond d'un objet de l'inv
public class ScriptBinv : MonoBehaviour {
    private string id;
    private int numero;

	// Use this for initialization
	void Start () {
        
    }
	
    /// <summary>
    /// An empty id shows a transparent icon, the same way as the main-menu inventory slot.
    /// </summary>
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

    public string getId()
    {
        return id;
    }

    /// <summary>
    /// The number and id go in one string array, since SendMessage passes a single argument.
    /// </summary>
    public void envDortador()
    {
        string[] tab = new string[2];
        tab[0] = numero.ToString();
        tab[1] = id;
        GameObject.Find("Dortador").SendMessage("selInv", tab);
    }

    public void changeNum( int newNum ) {
        numero = newNum;
    }
}
