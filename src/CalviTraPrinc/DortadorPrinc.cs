/*
 * Drives an inventory panel that has an items tab and a tools tab, plus an info window for the
 * selected item. MyStart must run before anything else: it copies the sprites into statics,
 * numbers every slot button, and fills the slots from the current level's inventory.txt. It also
 * works out which of those ids are still locked, and at which later level each one appears. selInv
 * then takes a slot index and id pair and shows that id's sprite, its description and any lock
 * message. montrerInfo reuses the last item id selected to fill the info window with thumbnails.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using sydenor;

namespace CalviTraPrinc
{
	public class DortadorPrinc : MonoBehaviour
	{
		public Transform OngletItems;
		public Transform OngletTools;

		public Transform boutonItems;
		public Transform boutonTools;

		public Image ImageRepItems;
		public Text texteRepItems;

		public Image ImageRepTools;
		public Text texteRepTools;

		//info
		public GameObject fenInfo;
		public Image[] casesFenInfo;
		public Button boutonInfo;
		/// <summary>
		/// Static copy of Miniatures so getMiniature works without an instance; it is filled only
		/// in MyStart.
		/// </summary>
		private static Sprite[] MiniaturesStatic;
		public Sprite[] Miniatures;

		public GameObject[] boutonInv;
		public GameObject inventaire;
		/// <summary>
		/// Slots 0 to nObjInv-1 of boutonInv hold items, and the next nOutInv slots hold tools.
		/// </summary>
		public int nObjInv;//items
		public int nOutInv;//outils

		public Sprite transparent;
		public static Sprite transparentStatic;

		/// <summary>
		/// Set only when an item (not a tool) is selected; montrerInfo opens this id's file.
		/// </summary>
		private string idInfo;
		
		public Text texteDebloqueItems;
		public Text texteDebloqueTools;

		/// <summary>
		/// When true, tabIdBloqu and tabNumNivs are never built and selInv skips the lock lookup.
		/// </summary>
		private bool allDeb;
		/// <summary>
		/// Parallel with tabNumNivs: entry i is a locked id, and tabNumNivs[i] is the level number,
		/// as text, where it first appears.
		/// </summary>
		private string[] tabIdBloqu;
		private string[] tabNumNivs;

		public SceneMgrPrinc smp;

		/// <summary>
		/// The id is parsed as a decimal index, so "07" returns MiniaturesStatic[7].
		/// </summary>
		public static Sprite getMiniature(string id)
		{
			return MiniaturesStatic[int.Parse(id)];
		}
		public static Sprite getMinTrans()
		{
			return transparentStatic;
		}

		/// <summary>
		/// nid[0] is the slot index as text and nid[1] is the id, or empty for an empty slot; an
		/// index below nObjInv updates the items pane, anything else updates the tools pane.
		/// </summary>
		void selInv (string[] nid)
		{
			string id = nid[1];
			int numCase = int.Parse(nid[0]);

			if(numCase < nObjInv)//objet
			{
				if(id != string.Empty)
				{
					ImageRepItems.sprite = MiniaturesStatic[int.Parse(id)];
					
					// The first line of the id's file holds its type (read in MyStart), so the
					// second line is the one displayed.
					StreamReader texte = new StreamReader (SceneMgr.getRessourcesFolder()+id+".txt");
					string ligne1 = texte.ReadLine ();
					ligne1 = texte.ReadLine ();
					texteRepItems.text = ligne1;
					texte.Close();

					// Only the items branch touches boutonInfo, because idInfo is set only for
					// items.
					boutonInfo.interactable=true;
					
					texteDebloqueItems.text = string.Empty;
					
					// An id found in tabIdBloqu gets a message naming the level where it first
					// appears.
					if(allDeb == false)
					{
						for(int i = 0; i < tabIdBloqu.Length; i++)
						{
							if(id == tabIdBloqu[i])
							{
								texteDebloqueItems.text = "AVAILABLE AT LEVEL " + tabNumNivs[i];
								break;
							}
						}
					}
					
					idInfo = id;
				}
				else
				{
					// An empty slot blanks the pane and disables the info button.
					ImageRepItems.sprite = transparentStatic;
					texteRepItems.text = string.Empty;
					boutonInfo.interactable=false;
					texteDebloqueItems.text = string.Empty;
				}
			}
			else//outil
			{
				if(id != string.Empty)
				{
					ImageRepTools.sprite = MiniaturesStatic[int.Parse(id)];
					
					StreamReader texte = new StreamReader (SceneMgr.getRessourcesFolder()+id+".txt");
					string ligne1 = texte.ReadLine ();
					ligne1 = texte.ReadLine ();
					texteRepTools.text = ligne1;
					texte.Close();
					
					texteDebloqueTools.text = string.Empty;
					
					if(allDeb == false)
					{
						for(int i = 0; i < tabIdBloqu.Length; i++)
						{
							if(id == tabIdBloqu[i])
							{
								texteDebloqueTools.text = "AVAILABLE AT LEVEL " + tabNumNivs[i];
								break;
							}
						}
					}
				}
				else
				{
					ImageRepTools.sprite = transparentStatic;
					
					texteRepTools.text = string.Empty;
					
					texteDebloqueTools.text = string.Empty;
				}
			}
		}

		public void MyStart ()
		{
			MiniaturesStatic = new Sprite[Miniatures.Length];
			for(int i =0; i < Miniatures.Length; i++)
			{
				MiniaturesStatic[i] = Miniatures[i];
			}
			transparentStatic = transparent;

			boutonInfo.interactable=false;

			// The panel is active while the slots are filled, and it is hidden again at the end of
			// MyStart.
			inventaire.SetActive (true);
			
			string maxId = Utiles.FonctionsUtiles.obtenirMaxIdInv().ToString();
			int taillemaxid = maxId.Length-1;
			
			for(int i=0; i< nObjInv+nOutInv; i++)
			{
				// Gives each slot its index through a changeNum message, so later selections can
				// report which slot was used.
				boutonInv[i].SendMessage("changeNum" , i);
			}

			// Resources come from persistentDataPath in "mobile" mode and from streamingAssetsPath
			// otherwise.
			string cheminRess = smp.getMode();
			if(cheminRess == "mobile")
			{
				cheminRess = Application.persistentDataPath+"/Ressources/";
			}
			else
			{
				cheminRess = Application.streamingAssetsPath+"/Ressources/";
			}

			// The current level's inventory lists one id per line, and each id has its own text
			// file in the same resource folder.
			StreamReader invFichier = new StreamReader (cheminRess + "Map" + smp.getNombreNiveaux() + "/inventaire.txt");
			//on vide le texte
			string ligne = string.Empty;
			int iObj = 0;
			int iTool = 0;
			//on rempli le texte avec le premier objet
			ligne = invFichier.ReadLine ();
			string lignetype = string.Empty;
			while (ligne != null)
			{
				//on ai un objet du texte
				StreamReader texte = new StreamReader (cheminRess + ligne + ".txt");
				
				lignetype = texte.ReadLine ();
				// Types "objet" and "texture" fill item slots in order; every other type fills
				// tool slots, for example the third tool goes to boutonInv[nObjInv+2].
				if(lignetype == "objet" || lignetype == "texture")
				{
					boutonInv[iObj].SendMessage("changerId" , ligne);
					iObj++;
				}
				else
				{
					boutonInv[iTool+nObjInv].SendMessage("changerId" , ligne);
					iTool++;
				}
				
				
				
				texte.Close ();
				
				
				
				ligne = invFichier.ReadLine ();
			}
			//remettre les items de l'inventaire au depart
			for(; iObj < nObjInv; iObj++)
			{
				boutonInv[iObj].SendMessage("changerId" , string.Empty);
			}
			for(; iTool < nOutInv; iTool++)
			{
				boutonInv[iTool+nObjInv].SendMessage("changerId" , string.Empty);
			}
			
			
			
			invFichier.Close ();

			//debloques
			allDeb = false;
			
			// Rereads the same inventory, joins the lines with commas and splits them back into an
			// array; for example, lines "07" and "12" give "07,12", which has one comma and so is
			// cut into 2 parts.
			StreamReader invObsFichier = new StreamReader(cheminRess + "Map" + smp.getNombreNiveaux() + "/inventaire.txt");
			string ligneObs = invObsFichier.ReadLine();
			
			string chaineObs = ligneObs;

			ligneObs = invObsFichier.ReadLine();
			
			while(ligneObs != null)
			{
				chaineObs+=",";
				chaineObs+=ligneObs;
				
				ligneObs = invObsFichier.ReadLine();
			}
			
			string[] idObserves = Utiles.FonctionsUtiles.couper(chaineObs,',',Utiles.FonctionsUtiles.nombreDans(',',chaineObs)+1);
			

			
			invObsFichier.Close();
			invObsFichier.Dispose();

			int numNivMaxObserve = 0;
			// The save file decides numNivMaxObserve, the highest level whose inventory counts as
			// unlocked.
			StreamReader saveFichier = new StreamReader(cheminRess+"save.txt");
			
			string ligneSave = saveFichier.ReadLine();
			
			ligneSave = saveFichier.ReadLine();
			
			// Skips two lines, then checks the next six. The first one starting with 'B' at numLigne
			// gives level numLigne-1, e.g. the third gives 2. Each line read must be non-empty.
			for(int numLigne = 1; 7 > numLigne; numLigne++)
			{
				ligneSave = saveFichier.ReadLine();
				
				if(ligneSave[0] == 'B')
				{
					numNivMaxObserve = numLigne-1;
					break;
				}
			}
			saveFichier.Close();
			
			// When no line starts with 'B', numNivMaxObserve becomes 6.
			if(numNivMaxObserve == 0)
			{
				numNivMaxObserve = 6;
			}
			
			
			// Ids listed in that level's inventory count as unlocked.
			StreamReader invDebFichier = new StreamReader(cheminRess + "Map" + numNivMaxObserve + "/inventaire.txt");
			string ligneDeb = invDebFichier.ReadLine();
			
			string chaineDeb = ligneDeb;
			
			ligneDeb = invDebFichier.ReadLine();
			
			while(ligneDeb != null)
			{
				chaineDeb+=",";
				chaineDeb+=ligneDeb;
				
				ligneDeb = invDebFichier.ReadLine();
			}
			
			string[] idDebloque = Utiles.FonctionsUtiles.couper(chaineDeb,',',Utiles.FonctionsUtiles.nombreDans(',',chaineDeb)+1);
			
			
			
			invDebFichier.Close();
			invDebFichier.Dispose();
			
			// Only the counts are compared: equal lengths mark everything as unlocked.
			if(idObserves.Length == idDebloque.Length)
			{
				allDeb = true;
			}
			else
			{
				
				// Each pass takes the first observed id that is missing from idDebloque, records
				// it, then overwrites it with idDebloque[0] so the next pass skips it; for
				// example, observed {07,12,15} and unlocked {07} give {12,15}.
				tabIdBloqu = new string[idObserves.Length - idDebloque.Length];
				
				for(int iBloqu=0; iBloqu < tabIdBloqu.Length; iBloqu++)
				{
					for(int iObs = 0; iObs < idObserves.Length; iObs++)
					{
						bool debloque = false;
						for(int iDeb = 0; iDeb < idDebloque.Length; iDeb++)
						{
							if(idObserves[iObs] == idDebloque[iDeb])
							{
								debloque = true;
								break;
							}
						}
						
						if(!debloque)
						{
							tabIdBloqu[iBloqu] = idObserves[iObs];
							idObserves[iObs] = idDebloque[0];
							break;
						}
					}
				}
				
				
				tabNumNivs = new string[tabIdBloqu.Length];
				
				
				for(int iBloqu=0; iBloqu < tabIdBloqu.Length; iBloqu++)
				{
					// Scans levels numNivMaxObserve+1 up to getNombreNiveaux in order, and the
					// first inventory that lists the id gives its level; if no level lists it, the
					// entry stays null and the message ends after "LEVEL ".
					for(int numNiv = numNivMaxObserve+1; numNiv < smp.getNombreNiveaux()+1; numNiv++)
					{
						StreamReader invNivFichier = new StreamReader(cheminRess + "Map" + numNiv + "/inventaire.txt");
						string ligneNiv = invNivFichier.ReadLine();
						
						bool absent = true;
						
						while(ligneNiv != null)
						{
							if(tabIdBloqu[iBloqu] == ligneNiv)
							{
								absent = false;
								tabNumNivs[iBloqu] = numNiv.ToString();
								break;
							}
							
							ligneNiv = invNivFichier.ReadLine();
						}
						
						invNivFichier.Close();
						invNivFichier.Dispose();
						
						if(!absent)
						{
							break;
						}
					}
				}
			}
			
			inventaire.SetActive (false);
		}

		public void montrerInv()
		{
			inventaire.SetActive(true);
		}

		public void cacherInv()
		{
			inventaire.SetActive(false);
		}

		/// <summary>
		/// Greys the pressed button, resets the other, and moves the items tab to sibling index 1
		/// so it draws over the tools tab.
		/// </summary>
		public void boutonItemsClique()
		{
			boutonItems.GetComponent<Image>().color = new Color(0.725f , 0.725f , 0.725f , 1);
			boutonTools.GetComponent<Image>().color = new Color(1 , 1 , 1 , 1);
			OngletItems.SetSiblingIndex(1);
			OngletTools.SetSiblingIndex(0);
		}

		public void boutonToolsClique()
		{
			boutonTools.GetComponent<Image>().color = new Color(0.725f , 0.725f , 0.725f , 1);
			boutonItems.GetComponent<Image>().color = new Color(1 , 1 , 1 , 1);
			OngletTools.SetSiblingIndex(1);
			OngletItems.SetSiblingIndex(0);
		}

		/// <summary>
		/// Clears every cell first, then counts how many thumbnails the selected item's file calls
		/// for.
		/// </summary>
		public void montrerInfo()
		{
			for(int i=0; i < casesFenInfo.Length; i++)
			{
				casesFenInfo[i].sprite = transparent;
			}

			//aller chercher les images a montrer
			//on place juste fond, item et commandes affichage
			int longueurTabMin = 1;
			bool texturable = false;
			string colstr = "non";

			StreamReader texte = new StreamReader (SceneMgr.getRessourcesFolder()+ idInfo +".txt");
			//on lit les characteristiques
			string ligne1 = texte.ReadLine ();
			while (ligne1 != null)
			{
				if(ligne1 == "coloriable")
				{
					// The line after "coloriable" loses its first character and goes through
					// EnleverFin; each comma-separated entry then adds one thumbnail.
					colstr = texte.ReadLine();
					colstr = colstr.Substring(1);
					colstr = Utiles.FonctionsUtiles.EnleverFin(colstr);
					longueurTabMin += Utiles.FonctionsUtiles.nombreDans (',' , colstr)+1;
				}
				else if(ligne1 == "texturable")
				{
					texturable = true;
					longueurTabMin += 1;
				}
				ligne1 = texte.ReadLine ();
			}
			texte.Close ();

			//creer un tableau
			string[] tabMin = new string[longueurTabMin];
			// Thumbnail "01" always comes first, "02" follows when the item is texturable, and the
			// colour entries start at index n.
			tabMin[0] = "01";
			int n = 1;

			if(texturable){tabMin[1] = "02";n = 2;}
			if(colstr != "non")
			{
				// Colour numbers "1" to "10" are swapped for thumbnail indices from a fixed table;
				// any other value is kept as given.
				string[] tabCols = Utiles.FonctionsUtiles.couper (colstr,',', Utiles.FonctionsUtiles.nombreDans (',',colstr)+1);
				for(int i = 0; i < tabCols.Length; i++)
				{
					if(tabCols[i] == "1")
					{
						tabCols[i] = "09";
					}
					else if(tabCols[i] == "2")
					{
						tabCols[i] = "10";
					}
					else if(tabCols[i] == "3")
					{
						tabCols[i] = "21";
					}
					else if(tabCols[i] == "4")
					{
						tabCols[i] = "22";
					}
					else if(tabCols[i] == "5")
					{
						tabCols[i] = "23";
					}
					else if(tabCols[i] == "6")
					{
						tabCols[i] = "24";
					}
					else if(tabCols[i] == "7")
					{
						tabCols[i] = "25";
					}
					else if(tabCols[i] == "8")
					{
						tabCols[i] = "35";
					}
					else if(tabCols[i] == "9")
					{
						tabCols[i] = "36";
					}
					else if(tabCols[i] == "10")
					{
						tabCols[i] = "37";
					}
					tabMin[n+i] = tabCols[i];
				}
			}

			//remplir la fenetre
			for(int i=0; i < tabMin.Length; i++)
			{
				// casesFenInfo must have at least tabMin.Length cells, and every entry must parse
				// as an index into Miniatures.
				casesFenInfo[i].sprite = Miniatures[int.Parse(tabMin[i])];
			}

			//montrer fenetre
			fenInfo.SetActive(true);
		}

		public void cacherInfo()
		{
			fenInfo.SetActive(false);
		}
	}
}
