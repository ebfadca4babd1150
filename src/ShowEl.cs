/*
 * Keeps three toggles (objet, outil, none) mutually exclusive after asking Constructeur for
 * permission. Clicks are ignored until finInitialisation is called. When the clicked toggle is on,
 * showEl is sent to Constructeur, which can answer through msg. A "good" answer unchecks the other
 * two toggles; any other answer disables the clicked toggle.
 */
using UnityEngine;
using sydenor;
using UnityEngine.UI;

public class ShowEl : MonoBehaviour {
    public Toggle Item;
    public Toggle Tool;
    public Toggle None;

    string msgRetour;

    bool initialisation = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    public void ElClick(string el) {
        if ( !initialisation ) {
            bool isOn = false;
            if ( el == "objet" ) {
                isOn = Item.isOn;
            }
            else if ( el == "outil" ) {
                isOn = Tool.isOn;
            }
            else {
                isOn = None.isOn;
            }
            if ( isOn ) {
                // Reset to "good" before the message is sent, so a receiver that never calls msg
                // counts as accepting. SendMessage runs synchronously, so any reply is already
                // stored when the check below runs.
                msgRetour = "good";

                GameObject.Find( "Constructeur" ).SendMessage( "showEl", el );

                if ( msgRetour == "good" ) {
                    if ( el == "objet" ) {
                        Tool.isOn = false;
                        None.isOn = false;
                    }
                    else if ( el == "outil" ) {
                        Item.isOn = false;
                        None.isOn = false;
                    }
                    else { //el == "aucun"
                        Item.isOn = false;
                        Tool.isOn = false;
                    }
                }
                else {
                    if ( el == "objet" )
                        Item.enabled = false;
                    else if ( el == "outil" )
                        Tool.enabled = false;
                    else
                        None.enabled = false;
                }
            }
        }
        
    }

    public void msg(string s) {
        msgRetour = s;
    }

    public void finInitialisation() {
        initialisation = false;
    }
}
