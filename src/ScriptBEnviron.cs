/*
 * Makes a set of toggles behave like radio buttons for an environment choice. Coche clears t1 and
 * t2, checks this object's own toggle again, then sends changConfigEnvir with nom to the "Placeur"
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using CalviTraPrinc;
using sydenor;
using CalviTra;
using Utiles;

public class ScriptBEnviron : MonoBehaviour
{
    public Toggle t1;
    public Toggle t2;
    private bool varAuto;

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
    }

    public void Coche(string nom) {

        // While varAuto is true, Coche does nothing, so calls made while the toggles are being set
        // from code are ignored. Both peers get the flag before their isOn changes, and this
        // object sets it before its own toggle is checked again.
        if ( !varAuto ) {

            t1.GetComponent<ScriptBEnviron>().setVarAuto( true );
            t2.GetComponent<ScriptBEnviron>().setVarAuto( true );

            t1.isOn = false;
            t2.isOn = false;

            t1.GetComponent<ScriptBEnviron>().setVarAuto( false );
            t2.GetComponent<ScriptBEnviron>().setVarAuto( false );

            varAuto = true;

            // on reaffiche le toggle activé
            gameObject.GetComponent<Toggle>().isOn = true;

            varAuto = false;

            GameObject.Find("Placeur").SendMessage("changConfigEnvir", nom);
        }
    }

    public void setVarAuto( bool nva ) {
        varAuto = nva;
    }

}
