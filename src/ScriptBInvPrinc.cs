using UnityEngine;
using CalviTraPrinc;
using Utiles;

//Attacher ce script au fond d'un objet de l'invPrinc
public class ScriptBInvPrinc : MonoBehaviour
{
    private string id;
    private int numero;

    // Use this for initialization
    void Start()
    {
 
    }

    /// <summary>
    /// An empty id shows a transparent icon so that the slot looks empty to the player.
    /// </summary>
    public void changerId(string newId)
    {
        id = newId;

        if (id != string.Empty)
        {
            transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite = DortadorPrinc.getMiniature(id);
        }
        else //id == string.Empty, l'icon en fait, on met une icon trans ( puisque le joueur est censé penser que c'est vide)
        {
            transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite = DortadorPrinc.getMinTrans();
        }
    }

    public string getId()
    {
        return id;
    }

    /// <summary>
    /// The slot number is sent as a string together with the id, because SendMessage carries one
    /// argument.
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
