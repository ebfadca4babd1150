/*
 * Keeps three Toggle components mutually exclusive: selection turns on the one named by "item" or
 * "tool", or None for any other string, and turns the other two off. While joueurClick is false,
 * selection does nothing; setJoueurClick sets that flag from outside.
 */
using UnityEngine;
using UnityEngine.UI;
using Utiles;

public class ElementRadio : MonoBehaviour
{
	public GameObject Item;
	public GameObject Tool;
	public GameObject None;
	
	bool joueurClick = true;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void selection(string el)
	{
		if (joueurClick)
		{
			// Cleared before the toggles change, so any nested selection call during the update is
			// ignored.
			joueurClick = false;
			if (el == "item")
			{
				Item.GetComponent <Toggle> ().isOn = true;
				Tool.GetComponent <Toggle> ().isOn = false;
				None.GetComponent <Toggle> ().isOn = false;
			}
			else if (el == "tool")
			{
				Item.GetComponent <Toggle> ().isOn = false;
				Tool.GetComponent <Toggle> ().isOn = true;
				None.GetComponent <Toggle> ().isOn = false;
			}
			else
			{
				Item.GetComponent <Toggle> ().isOn = false;
				Tool.GetComponent <Toggle> ().isOn = false;
				None.GetComponent <Toggle> ().isOn = true;
			}
			joueurClick = true;
		}
		
	}

	public void setJoueurClick(bool nv){
		joueurClick = nv;
	}
}
