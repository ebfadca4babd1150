using UnityEngine;
using UnityEngine.UI;
using System.IO;
using Utiles;

namespace CalviTra
{
	/// <summary>
	/// Bar slots in boutonBar run items first (0 to nObjBarre-1), then tools; boutonInv likewise
	/// holds nObjInv item slots, then nOutInv tool slots.
	/// </summary>
	public class Dortador : MonoBehaviour
	{
		public Transform OngletItems;
		public Transform OngletTools;
		public Transform boutonItems;
		public Transform boutonTools;
		public Image ImageRepItems; //images de réponse pour les icones les plus grands
		public Text texteRepItems; //le texte de réponse dans l'info pour les icones les plus grands
		public Image ImageRepTools; //exactement identique pour les outils
		public Text texteRepTools;

		private int numObjSel=0; //les pos de l'objet et de l'outil sélectionnés
		private int numOutSel=1;

		public GameObject fenInfo;
		public Image[] casesFenInfo; //toutes les cases de la fenêtre des info
		public Button boutonInfo;
		static Sprite[] MiniaturesStatic; //les miniatures du monde
		public Sprite[] Miniatures;

		bool invAct=false;
		public GameObject[] boutonBar;
		public GameObject[] boutonInv;
		public GameObject barre;
		public GameObject inventaire;
		public GameObject fenParametres;
		public int nObjBarre;
		public int nOutilBarre;
		public int nObjInv;
		public int nOutInv;
		public Sprite transparent; //l'image transparente pour les cases vides de boutons
		public static Sprite transparentStatic;
		public GameObject TipInv;

		/// <summary>
		/// The id is parsed as an index into the thumbnails, so "07" gives sprite 7; a non-numeric
		/// id throws. Only usable after Start has filled the static array.
		/// </summary>
		public static Sprite getMiniature(string id){ //à appeler pour obtenir l'image d'un objet normal auquel on a choisi un id spécifique
			return MiniaturesStatic[int.Parse(id)];
		}
		public static Sprite getMinTrans(){ //retourne l'image transparente
			return transparentStatic;
		}
		/// <summary>
		/// Only the group the slot belongs to is deselected, so one item slot and one tool slot
		/// stay selected at the same time.
		/// </summary>
		public void selection(int num){ //quand on clique sur une case de la barre, envoie un message à celle-ci de s'actualiser visuellement, et elle elle se charge de tout
			boutonBar[num].SendMessage("selectionner",true);

			if(num<nObjBarre){
				numObjSel=num;
				for(int i=0;i<nObjBarre;i++){ //désélectionner les autres cases de la barre
					if(i!=num){
						boutonBar[i].SendMessage("selectionner",false);
					}
				}
			}
			else{
				numOutSel=num;
				for(int i=nObjBarre;i<nObjBarre+nOutilBarre;i++){ //désélectionner les autres cases de la barre
					if(i!=num){
						boutonBar[i].SendMessage("selectionner",false);
					}
				}
			}

		}
		/// <summary>
		/// The clicked id goes into the bar slot currently selected in the matching group; an empty
		/// id means an empty inventory slot and clears the preview.
		/// </summary>
		void selInv(string[] nid){ //à appeler à chaque clique à une case d'inventaire, deuxième argument de nid : l'id associé à la case
			string id=nid[1]; //on initialise en premier les variables pour éviter de perdre de la performance à répéter les mêmes calculs lignes suivantes
			int num=int.Parse(nid[0]);
			if(num<nObjInv){ //la case cliquée c'est un objet normal
				boutonBar[numObjSel].SendMessage("changerId",id);
				boutonBar[numObjSel].SendMessage("prevenirConst");
				if(id != string.Empty){
					ImageRepItems.sprite=MiniaturesStatic[int.Parse(id)];
					StreamReader reader=new StreamReader(sydenor.SceneMgr.getRessourcesFolder()+id+".txt");
					string ligne=reader.ReadLine();
					// The first line of a resource file is its type (JaiFini reads it that way);
					// the second one is the text shown here.
					ligne=reader.ReadLine();
					texteRepItems.text=ligne;
					
					reader.Close();
					boutonInfo.interactable=true;
					// Only items set idInfo, and the info button is enabled only then, so
					// montrerInfo always has an item id to read.
					idInfo=id;
				}
				else{
					ImageRepItems.sprite=transparentStatic;
					texteRepItems.text=string.Empty;
					boutonInfo.interactable=false;
				}
			}
			else{ //c'est un outil
				boutonBar[numOutSel].SendMessage("changerId",id);
				boutonBar[numOutSel].SendMessage("prevenirConst");
				if(id != string.Empty){
					ImageRepTools.sprite=MiniaturesStatic[int.Parse(id)];
					StreamReader reader=new StreamReader(sydenor.SceneMgr.getRessourcesFolder()+id+".txt");
					string ligne=reader.ReadLine();
					ligne=reader.ReadLine();
					texteRepTools.text=ligne;
					reader.Close();
				}
				else{
					ImageRepTools.sprite=transparentStatic;
					texteRepTools.text=string.Empty;
				}
			}
		}
		string[] lignesOthers;
		private void Start(){ //obtenir les miniatures et l'image transparente en static
			// Line index 3 of others.txt holds the inventory tip flag, so the file needs at least
			// four lines.
			lignesOthers=File.ReadAllLines(sydenor.SceneMgr.getRessourcesFolder()+"others.txt");
			MiniaturesStatic=new Sprite[Miniatures.Length];
			for(int i=0;i<Miniatures.Length;i++){
				MiniaturesStatic[i]=Miniatures[i];
			}
			transparentStatic=transparent;
			boutonInfo.interactable=false;
		}
		/// <summary>
		/// The inventory is opened for the whole load and closed at the end, leaving invAct false.
		/// </summary>
		public void JaiFini(){ //important : initialisation des objets qui sont dans la barre et l'inventaire
			inventaire.SetActive(true); //tout mettre en vrai pour pouvoir tout faire
			
			string maxId=(FonctionsUtiles.obtenirMaxIdInv()).ToString();
			// Each bar id is one character shorter than the max id's digits: a max of 100 gives
			// "100", so 2 characters per slot.
			int l_maxId=maxId.Length-1; //la longeur max des noms
			for(int i=0;i<nObjBarre+nOutilBarre;i++){ //envoyer le numéro de la case à tous les boutons, les autres trucs se feront dans la case directment
				boutonBar[i].SendMessage("changeNum",i);
			}
			for(int i=0;i<nObjInv+nOutInv;i++){
				boutonInv[i].SendMessage("changeNum",i);
			}
			string ligne=string.Empty;
            StreamReader map=new StreamReader(sydenor.SceneMgr.getLevelFolder()+"map.txt");
			// map.txt must contain a line reading exactly "Inventaire"; the bar data is the second
			// line after it.
			while(ligne!="Inventaire"){ //aller jusqu'à Inventaire
				ligne=map.ReadLine();
			}
			ligne=map.ReadLine();ligne=map.ReadLine(); //aller aux prochaines lignes du fichier
			
			map.Close();
            int indexLigne=0; //la pos dans ligne qui a la taille d'un id
			// For each bar slot in order, a fixed-width id is read; one starting with 'n' marks an
			// empty slot.
			for(int i=0;i<nObjBarre + nOutilBarre;i++){ 
				string idCase=string.Empty;
				for(int j=0;j<l_maxId;j++){
					idCase+=ligne[indexLigne];
					indexLigne++;
				}
				if(idCase[0]!='n'){ //ce n'est pas un objet destiné aux boutons non-initialisés
					boutonBar[i].SendMessage("changerId",idCase);
				}
				else{
					boutonBar[i].SendMessage("changerId",string.Empty);
				}
			}

			
			// One character after the bar ids is skipped; the rest holds three comma-separated bar
			// positions: the selected item, the selected tool, and the texture slot.
			string objSel=FonctionsUtiles.getLast(ligne,indexLigne+1); //la dernière ligne



			string[] posSelInit=FonctionsUtiles.couper(objSel,',',3);//les valeurs dans le fichier sont séparées par des virgules
			string[] idsSelDePart=new string[3]; //un tableau de trois id
			int poscase=int.Parse(posSelInit[0]);
			numObjSel=poscase;
			boutonBar[poscase].SendMessage("selectionner",true); //on met ça sélectionné, c'est le premier appelé donc aucun risque de ne pas être sélectionné à la fin
			idsSelDePart[0]=boutonBar[poscase].GetComponent<ScriptBouton>().getId(); //on prend l'id du bouton à poscase
			poscase=int.Parse(posSelInit[1]);
			numOutSel=poscase;
			boutonBar[poscase].SendMessage("selectionner",true); //on met ça sélectionné, c'est le premier appelé donc aucun risque de ne pas être sélectionné à la fin
			idsSelDePart[1]=boutonBar[poscase].GetComponent<ScriptBouton>().getId(); //on prend l'id du bouton à poscase
			poscase=int.Parse(posSelInit[2]);
			// The texture position is only used for its id and is not selected.
			idsSelDePart[2]=boutonBar[poscase].GetComponent<ScriptBouton>().getId(); //on prend l'id du bouton à poscase, vu que c'est texture


			// The order of the array is item, tool, texture.
			GameObject.Find("Constructeur").SendMessage("initialis",idsSelDePart);//on envoie les id au script constructeur qui les gardent chez lui
            
			// inventaire.txt holds one id per line. Each id is sorted by the first line of its
			// resource file: "objet" or "texture" go to item slots, anything else to tool slots
			// from nObjInv on. The counts must fit nObjInv and nOutInv.
			StreamReader invLoad=new StreamReader(sydenor.SceneMgr.getLevelFolder() + "inventaire.txt");
			ligne=string.Empty;
			int iObj=0;
			int iTool=0;
			ligne=invLoad.ReadLine();

            bool estEncoreBon = (ligne != null);
            
            
			string typeObj=string.Empty;

			while(estEncoreBon){ //lire jusqu'à la fin
				StreamReader typeLoad=new StreamReader(sydenor.SceneMgr.getRessourcesFolder()+ligne+".txt"); //lire le type de l'objet dans son .txt
				typeObj=typeLoad.ReadLine();
				if(typeObj=="objet" || typeObj=="texture"){
					boutonInv[iObj].SendMessage("changerId",ligne);
					iObj++;
				}
				else{
					boutonInv[iTool+nObjInv].SendMessage("changerId",ligne);
					iTool++;
				}
				typeLoad.Close();
                
                ligne = invLoad.ReadLine();
                estEncoreBon = (ligne != null);
			}
			for(;iObj<nObjInv;iObj++){ //vider le reste des cases d'objets
				boutonInv[iObj].SendMessage("changerId",string.Empty);
			}
			for(;iTool<nOutInv;iTool++){ //vider le reste des cases d'outil
				boutonInv[iTool+nObjInv].SendMessage("changerId",string.Empty);
			}
			invLoad.Close();
			inventaire.SetActive(false);
			invAct=false;
		}
		public void actDesactInv(){ //appelé au début de la scène pour s'assurer que c'est bien fermé | appelable par l'utilisateur dans la version minimaliste
			if(invAct==false){ //si il est fermé, l'ouvrir
				inventaire.SetActive(true);
				invAct=true;
				// The tip is shown only on the first opening; the flag is written back so later
				// sessions skip it.
				if(lignesOthers[3]=="invPasOuvert"){ //montrer l'hint que l'on peut faire appraître l'inventaire pour la première fois
					TipInv.SetActive(true);
					lignesOthers[3]="invOuvertDeja";
					File.WriteAllLines(sydenor.SceneMgr.getRessourcesFolder()+"others.txt",lignesOthers); //ne pas oublier de le sauvegarder dans others.txt
				}
				
			}
			else{ //fermer l'inventaire
				
				inventaire.SetActive(false);
				invAct=false;
			}
		}
		public void actDesactParams(){
			if(fenParametres.activeSelf){
				fenParametres.SetActive(false);
			}
			else{
				fenParametres.SetActive(true);
			}
		}
		public void boutonItemsClique(){
			// A grey tint marks the active tab.
			boutonItems.GetComponent<Image>().color=new Color(0.725f,0.725f,0.725f,1f);
			boutonTools.GetComponent<Image>().color=new Color(1f,1f,1f,1f);
			// This assumes the two tabs are the only siblings; index 1 is drawn last, so it is on
			// top.
			OngletItems.SetSiblingIndex(1);
			OngletTools.SetSiblingIndex(0);
		}
		public void boutonToolsClique(){
			boutonTools.GetComponent<Image>().color=new Color(0.725f,0.725f,0.725f,1f);
			boutonItems.GetComponent<Image>().color=new Color(1f,1f,1f,1f);
			OngletTools.SetSiblingIndex(1);
			OngletItems.SetSiblingIndex(0);
		}
		string idInfo;
		/// <summary>
		/// Slot 0 is the item itself, then one slot if it is texturable, then one per colour.
		/// casesFenInfo must have at least nbImages entries.
		/// </summary>
		public void montrerInfo(){
			for(int i=0;i<casesFenInfo.Length;i++){
				casesFenInfo[i].sprite=transparent; //commencer par rendre toutes les cases du tableau d'infos invisibles, il se fera corriger plus tard
			}
			int nbImages=1; //rendre les cases visibles et y assigner l'image qui correspond, avoir déjà une case libre pour l'objet lui-même
			bool texturable=false;
			string coloritem="non";
			StreamReader reader=new StreamReader(sydenor.SceneMgr.getRessourcesFolder()+idInfo+".txt"); //lire le .txt pour savoir si il est texturable et/ou coloriable
			string ligneRead=reader.ReadLine();
			while(ligneRead!=null){
				if(ligneRead=="coloriable"){
					coloritem=reader.ReadLine(); //la ligne suivante indique les couleurs du concerné
					// For example, " 1,3,4" becomes "1,3,4": 2 commas, so 3 colours.
					coloritem=coloritem.Substring(1); //il y a une espace avant les nombres
					coloritem=FonctionsUtiles.EnleverFin(coloritem); //on enlève la fin de la ligne
					nbImages=nbImages+FonctionsUtiles.nombreDans(',',coloritem)+1; //le nombre de couleurs est le nombre de virgules plus un
				}
				else if(ligneRead=="texturable"){
					texturable=true;
					nbImages++;
				}
				ligneRead=reader.ReadLine();
			}
			reader.Close();
			
			string[] ids=new string[nbImages]; //les ids à répartir dans le tableau de la prochaine fenêtre
			// These fixed ids are parsed later as thumbnail indices.
			ids[0]="01"; //case du concerné
			int indexRead=1;
			if(texturable){
				ids[1]="02";
				indexRead=2;
			}
			if(coloritem!="non"){ //il y a des couleurs
				string[] couleurs=FonctionsUtiles.couper(coloritem,',',FonctionsUtiles.nombreDans(',',coloritem)+1); //couper en plusieurs strings d'ids
				// Colour numbers not listed are kept as they are and used directly as thumbnail
				// indices.
				for(int i=0;i<couleurs.Length;i++){ //transformer les numéros de couleur en ids d'images
					if(couleurs[i]=="1"){ 
					couleurs[i]="09";
					}
					else if(couleurs[i]=="2"){ 
					couleurs[i]="10";
					}
					else if(couleurs[i]=="3"){ 
					couleurs[i]="21";
					}
					else if(couleurs[i]=="4"){ 
					couleurs[i]="22";
					}
					else if(couleurs[i]=="5"){ 
					couleurs[i]="23";
					}
					else if(couleurs[i]=="6"){ 
					couleurs[i]="24";
					}
					else if(couleurs[i]=="7"){ 
					couleurs[i]="25";
					}
					else if(couleurs[i]=="8"){ 
					couleurs[i]="35";
					}
					else if(couleurs[i]=="9"){ 
					couleurs[i]="36";
					}
					else if(couleurs[i]=="10"){ 
					couleurs[i]="37";
					}

					ids[indexRead+i]=couleurs[i];
				}
			}
			for(int i=0;i<ids.Length;i++){
				casesFenInfo[i].sprite=Miniatures[int.Parse(ids[i])];
			}
			fenInfo.SetActive(true);
		}
		public void cacherInfo(){
			fenInfo.SetActive(false);
		}
	}
}
