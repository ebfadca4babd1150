using UnityEngine;
using Utiles;
using UnityEngine.UI;
using sydenor;

public class SceneMgrEnd : MonoBehaviour {

	//Récup le canvas de confirmation de retour a mainMenu.
	public GameObject fenDelete;
	//Récup le canvas de confirmation de reprise de correction.
	public GameObject fenCorrect;
	//Récup le bouton delete.
	public GameObject boutDelete;
	public GameObject boutNextLevel;
	public GameObject panel_MainM_Cont_Delete;
	public GameObject[] boutonsABloquer;
	public GameObject ImageEtoiles;
	public Text textErreurs;
	public GameObject Reussi;
	public GameObject Echec;
	public GameObject boutonLampe;
	public Sprite[] SpritesEtoiles;
	public Sprite[] correctBulles;
	public Sprite trans;

	public Image bg;
	public Sprite[] imagesNiveau;

	private int nbCorr;

	// Use this for initialization
	void Start () {
		// getLvl() is 1-based, so level 1 uses imagesNiveau[0].
		bg.sprite = imagesNiveau[SceneMgr.getLvl() - 1];
		//On désactive par défaut les interfaces de confirmation delete et correction.
		fenDelete.SetActive(false);
		fenCorrect.SetActive(false);
		//Si on est au nombre maximum de niveaux on désactive le bouton next et on centre le panneau DELETE + MAIN MENU.
		if(SceneMgr.getNombreNiveaux() == SceneMgr.getLvl())
		{
			boutNextLevel.SetActive(false);
			panel_MainM_Cont_Delete.GetComponent<RectTransform>().localPosition = new Vector3(0f, panel_MainM_Cont_Delete.GetComponent<RectTransform>().localPosition.y, panel_MainM_Cont_Delete.GetComponent<RectTransform>().localPosition.z);
		}else
		{
			string ligneSaveNivSuiv = SceneMgr.getFileSaveLine(SceneMgr.getLvl() + 1);
			// A save line starting with 'B' for the next level hides the next-level button. The
			// remaining panel is then shifted right by 13% of the screen width, not centred as it
			// is on the last level.
			if(ligneSaveNivSuiv[0] == 'B')
			{
				boutNextLevel.SetActive(false);
				panel_MainM_Cont_Delete.GetComponent<RectTransform>().localPosition = new Vector3(0.13f*Screen.width, panel_MainM_Cont_Delete.GetComponent<RectTransform>().localPosition.y, panel_MainM_Cont_Delete.GetComponent<RectTransform>().localPosition.z);
			}
		}
		if (SceneMgr.getResConf().aTilReussi())
		{
			Echec.SetActive(false);
			Reussi.SetActive(true);
		} else
		{
			Echec.SetActive(true);
			Reussi.SetActive(false);
		}
		if (SceneMgr.getResConf().getNerreur() == 1)
		{
			textErreurs.text = "1 mistake";
		} else
		{
			textErreurs.text = SceneMgr.getResConf().getNerreur().ToString() + " mistakes";
		}
		if(SceneMgr.getResConf().getNEtoiles() != 0)
		{
			// Stars from 1 to 5 map to sprites 0 to 4, and zero stars uses sprite 5.
			// SpritesEtoiles therefore needs at least 6 entries.
			ImageEtoiles.GetComponent<Image>().sprite = SpritesEtoiles[SceneMgr.getResConf().getNEtoiles() - 1];
		}else
		{
			ImageEtoiles.GetComponent<Image>().sprite = SpritesEtoiles[5];
		}
		//On récupère le nmbre de correction possible via FileSave:
		string ligneSaveNiv = SceneMgr.getFileSaveLine(SceneMgr.getLvl());
		// The remaining-correction count is the single digit at index 4 of the level's save line,
		// so it is limited to 0-9.
		nbCorr = int.Parse(string.Empty + ligneSaveNiv[4]);
		if(nbCorr > 0)
		{
			// correctBulles is indexed by count-1, so it needs as many sprites as the largest
			// count. With zero corrections the bulb is hidden behind the transparent sprite and
			// the button is disabled.
			boutonLampe.transform.GetChild(0).GetComponent<Image>().sprite = correctBulles[nbCorr - 1];
		}else
		{
			boutonLampe.transform.GetChild(0).GetComponent<Image>().sprite = trans;
			boutonLampe.GetComponent<Button>().interactable = false;
		}
	}
	
	void Update()
	{
		// The Escape key on mobile sends "retour", the same action as an on-screen back button.
		if (SceneMgr.getMode() == "mobile" && Input.GetKeyDown (KeyCode.Escape))
		{
			effectuerFonction ("retour");
		}
	}

	public void effectuerFonction(string fonction)
	{
		// Opening a confirmation window disables only the buttons that are currently active.
		// Closing it with "retour" re-enables the same set, so buttons hidden in Start stay
		// untouched, and the lamp stays disabled while no correction is left.
		if(fonction == "delete")
		{
			actDesactFenDelete();
			for(int i=0;i<boutonsABloquer.Length;i++)
			{
				if(boutonsABloquer[i].activeSelf)
				{
					boutonsABloquer[i].GetComponent<Button>().interactable=false;
				}
			}
		}else if(fonction == "retour" && SceneMgr.getMenu()=="fenDelete")
		{
			actDesactFenDelete();
			for(int i=0;i<boutonsABloquer.Length;i++)
			{
				if(boutonsABloquer[i].activeSelf && (boutonsABloquer[i] != boutonLampe || nbCorr > 0))
				{
					boutonsABloquer[i].GetComponent<Button>().interactable=true;
				}
			}
		}else if(fonction == "correct")
		{
			actDesactFenCorrect();
			for(int i=0;i<boutonsABloquer.Length;i++)
			{
				if(boutonsABloquer[i].activeSelf)
				{
					boutonsABloquer[i].GetComponent<Button>().interactable=false;
				}
			}
		}else if(fonction == "retour" && SceneMgr.getMenu()=="fenCorrect")
		{
			actDesactFenCorrect();
			for(int i=0;i<boutonsABloquer.Length;i++)
			{
				if(boutonsABloquer[i].activeSelf && (boutonsABloquer[i] != boutonLampe || nbCorr > 0))
				{
					boutonsABloquer[i].GetComponent<Button>().interactable=true;
				}
			}
		}
		// SceneMgr is called after the local UI change for every action, including ones not
		// handled above.
		SceneMgr.effectuerFonction(fonction);
	}

	public void actDesactFenDelete()
	{
		if(fenDelete.activeSelf)
		{
			fenDelete.SetActive(false);
		}else
		{
			fenDelete.SetActive(true);
		}
	}

	public void actDesactFenCorrect()
	{
		if(fenCorrect.activeSelf)
		{
			fenCorrect.SetActive(false);
		}else
		{
			fenCorrect.SetActive(true);
		}
	}
}
