using UnityEngine;
using System;
using System.Globalization;
using System.IO;
using Utiles;
namespace Utiles
{
	/// <summary>
	/// Static helpers; the limits below stay zero until configurerData runs.
	/// </summary>
	public class FonctionsUtiles
	{
		private static float LIMITE_L;
		private static int MAX_ELEMENTS_GROUPE;
		private static int MAX_POS_REL_LISTES_A_B;
		private static int MAX_GROUPES_REL;
		private static int MAX_ID_INV;
		private static int MAX_COLS_INV;

		//_fonction : couper
		//_entree : texte
		//_entree : le caractère représentant le point de coupure
		//_entree : nombre de sous textes à obtenir
		//_sortie : tableau de string, le texte initial en plusieurs morceaux
		public static string[] couper (string t, char c, int s)
		{
			// Always returns exactly s pieces; the end of the text closes the last piece. Example:
			// ("4,0,-2", ',', 3) gives "4","0","-2". The text must hold s pieces with a non-empty
			// last one, or indexing runs past its end and throws.
			string[] res = new string[s];
			int i = 0;
			for (int x = 0; x < s; x++) {
				string morceau = string.Empty;
				char lettre = t [i];
				while (lettre != c) {
					morceau += lettre;
					i++;
					if (i != t.Length) {
						lettre = t [i];
					} else {
						lettre = c;
					}
				}
				i++;
				res [x] = morceau;
	
			}
			return res;
		}
		//_fonction : nombreDans
		//_entree : le caractère à compter dans le texte donné
		//_entree : le texte
		//_sortie : le nombre d’occurrences du caractère entré dans le texte entré
		public static int nombreDans (char c, string t)
		{
			int nb = 0;
			for (int i = 0; i < t.Length; i++) {
				if (t [i] == c) {
					nb++;
				}
			}
			return nb;
		}
		//_fonction : vect3FromText
		//_entree : un texte
		//_sortie : un vecteur3 trouvé à partie du texte entré
		public static Vector3 vect3FromText (string t)
		{
	
			// Expects "x,y,z" without parentheses, with a point as the decimal separator whatever
			// the culture.
			string[] composantes = couper (t, ',', 3);
	
			return new Vector3 (float.Parse (composantes [0], CultureInfo.InvariantCulture), float.Parse (composantes [1], CultureInfo.InvariantCulture), float.Parse (composantes [2], CultureInfo.InvariantCulture));
		}
		//_fonction : getLast
		//_entree : un texte
		//_entree : l’indice à partir duquel récupérer le texte
		//_sortie : le texte résultant
		public static string getLast (string str, int indexDou)
		{
			string leRetour = string.Empty;
			for (int i = indexDou; i < str.Length; i++) {
				char c = str [i];
				leRetour += c;
			}
			return leRetour;
		}
		//_fonction : valeurAbsolue
		//_entree : un nombre
		//_sortie : la valeur absolue de l’entrée
		public static float valeurAbsolue (float n)
		{
			if (n < 0) {
				return -1 * n;
			} else {
				return n;
			}
		}
		//_fonction : getOrientation
		//_entree : un vecteur3
		//_entree : un vecteur3 correspondant à la taille de l’entrée 1
		//_sortie : un string correspondant à l’orientation de l’entrée 1 vis-à-vis de l’entrée 2
		public static string getOrientation (Vector3 p, Vector3 tailleObjet)
		{
			// Tolerance for float equality. Faces are tested in the order +x, -x, +y, -y, +z, -z,
			// so an edge or corner point gets the first match: size (2,2,2) with p (1,1,0) gives
			// "droite".
			float seuil = 0.000001f;
			// on effectue les comparaisons pour chaque face de notre objet
			// vérification face +x
			if (valeurAbsolue (p.x - tailleObjet.x / 2) < seuil) {
				return "droite";
			}
			// vérification face -x
			if (valeurAbsolue (p.x - -1 * (tailleObjet.x / 2)) < seuil) {
				return "gauche";
			}
			// vérification face +y
			if (valeurAbsolue (p.y - tailleObjet.y / 2) < seuil) {
				return "haut";
			}
			// vérification face -y
			if (valeurAbsolue (p.y - -1 * (tailleObjet.y / 2)) < seuil) {
				return "bas";
			}
			// vérification face +z
			if (valeurAbsolue (p.z - tailleObjet.z / 2) < seuil) {
				return "devant";
			}
			// vérification face -z
			if (valeurAbsolue (p.z - -1 * (tailleObjet.z / 2)) < seuil) {
				return "derriere";
			}
			// si le vecteur n'a pu être associé à aucune des directions
			return "erreur"; 
		}
		//_fonction : estImpair
		//_entree : un nombre
		//_sortie : true si l’entrée est impaire, false sinon
		public static bool estImpair (int n)
		{
			if (n % 2 == 0) {
				return false;
			} else {
				return true;
			}
		}
		//_fonction : getDivNombres
		//_entree : un nombre
		//_sortie : un tableau à 2 éléments contenant 2 nombres dont le produit est l’entrée
		public static int[] getDivNombres (int nombre)
		{
			// Returns a factor pair near the square root, smaller first: 12 gives {3,4}, 9 gives
			// {3,3}, a prime such as 7 gives {1,7}. 1 gives {0,0} because the loop never runs.
			int[] res = new int[2];
			// Without this case the loop for 2 would end with {0,0}.
			if (nombre == 2) {
				res [0] = 1;
				res [1] = 2;
				return res;
			}
			int entier2 = 1;
			int entier1 = nombre - 1;
			while (entier1 != 0) {
				// si on a divisé le nombre entré par l'indice par l'entier 1 et que l'entier 2 est aussi un entier
				if (nombre % entier1 == 0) {
					entier2 = nombre / entier1;
					// si l'entier 1 est égal à l'entier 2 moins 1
					if (entier1 - 1 == entier2) {
						res [0] = entier2;
						res [1] = nombre / entier2;
						return res;
					}
					// si l'entier 1 est égal à l'entier 2
					if (entier1 == entier2) {
						res [0] = entier2;
						res [1] = entier2;
						return res;
					}
					entier1--;
				} else {
					if (entier1 - 1 == entier2) {
						res [0] = entier2;
						res [1] = nombre / entier2;
						return res;
					}
					entier1--;
				}
			}
			return res;
		}
		//_fonction : EnleverFin
		//_entree : un texte
		//_sortie : l’entrée sans son dernier caractère
		public static string EnleverFin (string t)
		{
			// The text must be non-empty, or Remove gets -1 and throws.
			return t.Remove (t.Length - 1);
		}
		//_fonction : getReorientVectInt
		//_entree : un vecteur d’entiers
		//_entree : une orientation
		//_sortie : l’entrée réorientée selon l’orientation entrée
		public static MyVectInt getReorientVectInt (MyVectInt v, string orientation)
		{
			// Maps a face-local position onto the given face; an unrecognised orientation yields
			// (0,0,0). Every mapping but "bas" undoes itself when applied twice; "bas" does not:
			// (1,2,3) becomes (-1,-3,2), then (1,-2,-3).
			if (orientation == "derriere") {
				return new MyVectInt (v.getX (), v.getY (), -1 * v.getZ ());
			} else if (orientation == "devant") {
				return new MyVectInt (-1 * v.getX (), v.getY (), v.getZ ());
			} else if (orientation == "haut") {
				return new MyVectInt (v.getX (), v.getZ (), v.getY ());
			} else if (orientation == "bas") {
				return new MyVectInt (-1 * v.getX (), -1 * v.getZ (), v.getY ());
			} else if (orientation == "gauche") {
				return new MyVectInt (-1 * v.getZ (), v.getY (), -1 * v.getX ());
			} else if (orientation == "droite") {
				return new MyVectInt (v.getZ (), v.getY (), v.getX ());
			}
	
			return new MyVectInt (0, 0, 0);
		}
		//_fonction : getReorientVect3
		//_entree : un vecteur3
		//_entree : une orientation
		//_sortie : l’entrée réorientée selon l’orientation entrée
		public static Vector3 getReorientVect3 (Vector3 v, string orientation)
		{
			// Same mapping as getReorientVectInt, on floats; the two must stay in step.
			if (orientation == "derriere") {
				return new Vector3 (v.x, v.y, -1 * v.z);
			} else if (orientation == "devant") {
				return new Vector3 (-1 * v.x, v.y, v.z);
			} else if (orientation == "haut") {
				return new Vector3 (v.x, v.z, v.y);
			} else if (orientation == "bas") {
				return new Vector3 (-1 * v.x, -1 * v.z, v.y);
			} else if (orientation == "gauche") {
				return new Vector3 (-1 * v.z, v.y, -1 * v.x);
			} else if (orientation == "droite") {
				return new Vector3 (v.z, v.y, v.x);
			}
	
			return new Vector3 (0, 0, 0);
		}
		//_fonction : Affiche
		//_entree : un id avec sa position
		//_sortie : rien
		public static void Affiche (IdPosStruct i)
		{
			Debug.Log ("Id :"+i.getId ()+" - PosInt : ("+i.getPosInt ().getX ()+","+i.getPosInt ().getY ()+","+i.getPosInt ().getZ ()+"), - PosVect : ("+i.getPosVect ().x+","+i.getPosVect ().y+","+i.getPosVect ().z+")");
		}
		//_fonction : POSNULL
		//_entree : rien
		//_sortie : un id avec position nulle
		public static IdPosStruct POSNULL ()
		{
			// The id "null" is the marker every estNull overload tests for.
			return new IdPosStruct (new MyVectInt (0, 0, 0), "null");
		}

		public static IdPosString POSSTRINGNULL ()
		{
			return new IdPosString ("null", new MyVectInt (0, 0, 0), "");
		}
		//_fonction : TABNULL
		//_entree : rien
		//_sortie : un tableau contenant un id nul avec position nulle
		public static IdPosStruct[] TABNULL ()
		{
			IdPosStruct[] res = new IdPosStruct[1];
			res [0] = POSNULL ();
			return res;
		}

		public static IdPosString[] TABSTRINGNULL ()
		{
			IdPosString[] res = new IdPosString[1];
			res [0] = POSSTRINGNULL ();
			return res;
		}
		//_fonction : getNature
		//_entree : un id
		//_sortie : la nature associée à cet id
		public static string getNature (string id)
		{
			// Resource files sit at the resources folder plus id plus ".txt"; their first line
			// holds the nature.
			StreamReader sr = new StreamReader (sydenor.SceneMgr.getRessourcesFolder ()+id+".txt");
			string nature = sr.ReadLine ();
			sr.Close ();

			return nature;
		}
		//_fonction : getTaille
		//_entree : un id
		//_sortie : la taille de l’objet associé à cet id
		public static MyVectInt getTaille (string id)
		{
			// A "cube normal" has a fixed size, so its fourth line is never read.
			if (getCN (id)) {
				return new MyVectInt (8, 8, 8);
			}
	
			StreamReader sr = new StreamReader (sydenor.SceneMgr.getRessourcesFolder ()+id+".txt");
			// The size is the fourth line, as "x,y,z".
			sr.ReadLine ();
			sr.ReadLine ();
			sr.ReadLine ();
			string mvi = sr.ReadLine ();
			sr.Close ();
			return new MyVectInt (mvi);
		}
		//_fonction : getPosCg
		//_entree : un id
		//_sortie : la position du centre de gravité de l’objet associé à cet id
		public static MyVectInt getPosCg (string id)
		{
			// The normal cube's centre is fixed at (3,3,3).
			if (getCN (id)) {
				return new MyVectInt (3, 3, 3);
			}
	
			StreamReader sr = new StreamReader (sydenor.SceneMgr.getRessourcesFolder ()+id+".txt");
			// The centre of gravity is the fifth line.
			sr.ReadLine ();
			sr.ReadLine ();
			sr.ReadLine ();
			sr.ReadLine ();
			string mvi = sr.ReadLine ();
			sr.Close ();
			return new MyVectInt (mvi);
		}
		//_fonction : getCN
		//_entree : un id
		//_sortie : true si l’id entré est le cube normal, false sinon
		public static bool getCN (string id)
		{
			// The third line names the object kind.
			StreamReader sr = new StreamReader (sydenor.SceneMgr.getRessourcesFolder ()+id+".txt");
			sr.ReadLine ();
			sr.ReadLine ();
			string typeObjet = sr.ReadLine ();
			sr.Close ();
			if (typeObjet == "cube normal") {
				sr.Close ();
				return true;
			}
			sr.Close ();
			return false;
		}
		//_fonction : getSpecial
		//_entree : un id
		//_sortie : la champ special de l’id entré
		public static string getSpecial (string id)
		{
			// Returns the line after "special", "non" when "pas special" comes first, and the
			// empty string when neither appears.
			StreamReader sr = new StreamReader (sydenor.SceneMgr.getRessourcesFolder ()+id+".txt");
			string ligne = string.Empty;
			string special = string.Empty;
			ligne = sr.ReadLine ();
			while (ligne != null) {
				if (ligne == "special") {
					special = sr.ReadLine ();
					break;
				}
				if (ligne == "pas special") {
					special = "non";
					break;
				}
				ligne = sr.ReadLine ();
			}
			sr.Close ();
			return special;
		}
		//_fonction : estNull
		//_entree : un id avec position
		//_sortie : true si l’entrée est un id nul, false sinon
		public static bool estNull (IdPosStruct ips)
		{
			if (ips.getId () == "null") {
				return true;
			}
			return false;
		}
		//_fonction : estNull
		//_entree : un id avec position
		//_sortie : true si l’entrée est un id nul, false sinon
		public static bool estNull (IdPosString ipstrg)
		{
			if (ipstrg.getId () == "null") {
				return true;
			}
			return false;
		}
		//_fonction : estNull
		//_entree : un tableau d’ids avec positions
		//_sortie : true si l’entrée est un tableau contenant un id nul, false sinon
		public static bool estNull (IdPosStruct[] tab)
		{
			// Only the first element decides; the array must be non-empty.
			if (estNull (tab [0])) {
				return true;
			}
			return false;
		}
		//_fonction : estNull
		//_entree : un tableau d’ids avec positions
		//_sortie : true si l’entrée est un tableau contenant un id nul, false sinon
		public static bool estNull (IdPosString[] tab)
		{
			if (estNull (tab [0])) {
				return true;
			}
			return false;
		}
		//_fonction : comparerIdPos
		//_entree : 2 ids avec position
		//_sortie : true si chacun des champs des 2 ids sont identiques
		public static bool comparerIdPos (IdPosStruct i1, IdPosStruct i2)
		{
			// Compares the integer position and the id only; the Vector3 position is ignored.
			if ((i1.getPosInt ().getX () == i2.getPosInt ().getX ()) && (i1.getPosInt ().getY () == i2.getPosInt ().getY ()) && (i1.getPosInt ().getZ () == i2.getPosInt ().getZ ()) && (i1.getId () == i2.getId ())) {
				return true;
			}
			return false;
		}
		//_fonction : ConvToListe
		//_entree : une super-liste d’entiers
		//_sortie : une liste d’entiers, fusion de toutes les listes de l’entrée
		public static Liste ConvToListe (SuperListeEnt sle)
		{
			// Builds the text Liste(string) parses, "L=C{(x,y,z),(x,y,z)}". Face order matches
			// SuperListe.getPosIntVect.
			string liste = "L=C{";
			for (int x = 0; x < 6; x++) {
				string orientation = string.Empty;
				if (x == 0) {
					orientation = "haut";
				} else if (x == 1) {
					orientation = "bas";
				} else if (x == 2) {
					orientation = "gauche";
				} else if (x == 3) {
					orientation = "droite";
				} else if (x == 4) {
					orientation = "devant";	
				} else if (x == 5) {
					orientation = "derriere";
				}

				Liste listeFace = sle.getListe (orientation);
				for (int i = 0; i < listeFace.getTaille (); i++) {
					MyVectInt v = getReorientVectInt (listeFace.getElement (i), orientation);
					liste += "(" + v.getX ().ToString () + "," + v.getY ().ToString () + "," + v.getZ ().ToString () + ")";
					liste += ",";
				}
			}

			// Drops the trailing comma. With every list empty it drops "{" instead, giving "L=C}",
			// which parses as an empty Liste.
			liste = EnleverFin (liste);
	
			liste += "}";
			return new Liste (liste);
		}
		//_fonction : MyReadLine
		//_entree : un flux de lecture en type string
		//_entree : référence sur long
		//_sortie : la ligne lue et met à jour les métadonnées sur le flux
		public static string MyReadLine (StreamReader sread, longRef posStream)
		{
			string ligne = sread.ReadLine ();
			// Counts two characters per line break, so the running position holds only for files
			// with CRLF endings.
			posStream.valeur = posStream.valeur + ligne.Length + 2;
			return ligne;
		}
		//_fonction : MyRead
		//_entree : un flux de lecture en type string
		//_entree : référence sur long
		//_sortie : le caractère lu et met à jour les métadonnées sur le flux
		public static char MyRead (StreamReader sread, longRef posStream)
		{
			char c = (char)sread.Read ();
			posStream.valeur++;
			return c;
		}

		public static GameObject FindAt (Vector3 pos)
		{
			// Needs at least one collider within 0.1 of pos; the nearest by transform position
			// wins, ties keep the first found.
			Collider[] objetsCollision = Physics.OverlapSphere (pos, 0.1f);
			float dist = Mathf.Infinity;
			GameObject laBase = objetsCollision [0].gameObject;
			for (int x = 0; x < objetsCollision.Length; x++) {
				float tempDist = Vector3.Distance (pos, objetsCollision [x].transform.position);
				if (tempDist < dist) {
					dist = tempDist;
					laBase = objetsCollision [x].gameObject;
				}
			}
			return laBase;
		}

		public static Vector3[] trierX (Vector3[] tab)
		{
			// Returns a new array sorted by ascending x; the input is left as is. The strict
			// comparison keeps equal x values in input order. Cost grows with the square of the
			// length.
			Vector3[] res = new Vector3[tab.Length];
			string[] tabCell = new string[tab.Length];
			for (int i = 0; i < tab.Length; i++) {
				tabCell [i] = "non";
			}
			for (int j = 0; j < tab.Length; j++) {
				Vector3 stock = new Vector3 (0, 0, 0);
				int stock_index = 0;
				for (int k = 0; k < tab.Length; k++) {
					if (tabCell [k] == "non") {
						stock = tab [k];
						stock_index = k;
						break;
					}
				}
				for (int l = 0; l < tab.Length; l++) {
					if (tabCell [l] == "non") {
						if (stock.x > tab [l].x) {
							stock_index = l;
							stock = tab [l];
						}
					}
				}
				res [j] = tab [stock_index];
				tabCell [stock_index] = "trie";
			}
	
			return res;
		}

		public static void configurerData (string[] data)
		{
			// data needs six entries in field order; a parse failure throws after the earlier
			// fields are already set.
			LIMITE_L = float.Parse (data [0], CultureInfo.InvariantCulture);
			MAX_ELEMENTS_GROUPE = int.Parse (data [1]);
			MAX_POS_REL_LISTES_A_B = int.Parse (data [2]);
			MAX_GROUPES_REL = int.Parse (data [3]);
			MAX_ID_INV = int.Parse (data [4]);
			MAX_COLS_INV = int.Parse(data[5]);
		}

		public static float obtenirL ()
		{
			return LIMITE_L;
		}

		public static int obtenirMaxElementsGroupe ()
		{
			return MAX_ELEMENTS_GROUPE;
		}

		public static int obtenirMaxPosRelLAB ()
		{
			return MAX_POS_REL_LISTES_A_B;
		}

		public static int obtenirMaxGroupesRel ()
		{
			return MAX_GROUPES_REL;
		}

		public static int obtenirMaxIdInv ()
		{
			return MAX_ID_INV;
		}

		public static int obtenirMaxColsInv(){
			return MAX_COLS_INV;
		}

		public static string obtenirJusqu (char c, int p, string str)
		{
			// Returns the text from p up to, not including, c, or the whole rest when c is absent:
			// ('-', 0, "12-3") gives "12".
			if (p == str.Length) {
				return string.Empty;
			}
			string retour = string.Empty;
			for (int i = p; i < str.Length; i++) {
				if (str [i] == c) {
					return retour;
				}
				retour += str [i];
			}
			return retour;
		}

		//_fonction : StringToVector3 
		//_entree : une chaîne de caractère
		//_sortie : un vecteur 3
		public static Vector3 StringToVector3 (string sVector)
		{
			// Remove the parentheses
			if (sVector.StartsWith ("(") && sVector.EndsWith (")")) {
				// Parentheses are optional: "(1,2,3)" and "1,2,3" give the same vector.
				sVector = sVector.Substring (1, sVector.Length - 2);
			}
	
			// split the items
			string[] sArray = sVector.Split (',');
	
			// store as a Vector3
			Vector3 result = new Vector3 (
			                 float.Parse (sArray [0], CultureInfo.InvariantCulture),
			                 float.Parse (sArray [1], CultureInfo.InvariantCulture),
			                 float.Parse (sArray [2], CultureInfo.InvariantCulture));
	
			return result;
		}
		//_fonction : stringContient
		//_entree : une chaîne de caractère et un caractère à y chercher
		//_sortie : true si on a trouvé le caractère dans la chaîne de caractère, false sinon
		public static bool stringContient (string str, char car)
		{
			for (int i = 0; i < str.Length; i++) {
				if (str [i] == car) {
					return true;
				}
			}
			return false;
		}
		//_fonction : getNomRotByChoix
		//_entree : un vecteur 3
		//_entree : un vecteur 3
		//_entree : la liste des rotations possibles pour une face
		//_sortie : le nom de la rotation la plus appopriée pour la face sur laquelle on va poser l’objet
		public static string getNomRotByChoix (Vector3 p, Vector3 posObjet, string choixRot)
		{
			// This index order fixes the meaning of rotPoss and tabDist below, and matches
			// ConvRotNormtoPers.
			string[] tabChaineRot = new string[6];
			tabChaineRot [0] = "RH";
			tabChaineRot [1] = "RB";
			tabChaineRot [2] = "RG";
			tabChaineRot [3] = "RD";
			tabChaineRot [4] = "RDev";
			tabChaineRot [5] = "RDer";
			// Codes outside the six are ignored; at least one known code must be present, or
			// meilleur_indice stays -1.
			string[] rotationPossibles = couper (choixRot, ',', nombreDans (',', choixRot) + 1);
			
			bool[] rotPoss = new bool[6];
			for (int i = 0; i < 6; i++) {
				rotPoss [i] = false;
			}
			for (int i = 0; i < rotationPossibles.Length; i++) {
				if (rotationPossibles [i] == "RH") {
					rotPoss [0] = true;
				} else if (rotationPossibles [i] == "RB") {
					rotPoss [1] = true;
				} else if (rotationPossibles [i] == "RG") {
					rotPoss [2] = true;
				} else if (rotationPossibles [i] == "RD") {
					rotPoss [3] = true;
				} else if (rotationPossibles [i] == "RDev") {
					rotPoss [4] = true;
				} else if (rotationPossibles [i] == "RDer") {
					rotPoss [5] = true;
				}
			}

			
			// Signed offset of the hit point from the object along each code's direction; the
			// allowed code with the largest one wins, ties keep the earlier code. Offset
			// (0.2,0.5,-0.1) with RH and RD allowed gives 0.5 against 0.2, so RH.
			float[] tabDist = new float[6];
			tabDist [0] = p.y - posObjet.y;
			tabDist [1] = -1 * (p.y - posObjet.y);
			tabDist [2] = -1 * (p.x - posObjet.x);
			tabDist [3] = p.x - posObjet.x;
			tabDist [4] = p.z - posObjet.z;
			tabDist [5] = -1 * (p.z - posObjet.z);
			int meilleur_indice = -1;
			float meilleure_dist = 0;

			// on regarde si le premier Raycast a RH, puis les indices suivant si le raycast est plus haut que le premier RH

			/* le but de cette boucle est de déterminer lequel des raycast  est le plus proche du point d'impact, pour comparer 
			 * les 2 raycast, on regarde la valeur distance qu'il y a est une valeur > 0 si le raycast est sur une face haut, > 0 à 
			 * droite, > 0 à gauche, > 0 en bas, etc... => on détermine sur quelle face est le raycast 
			 * */
			for (int i = 0; i < 6; i++) {
				// on regarde si le raycast est affiché
				if (rotPoss [i]) {
					// s'il n'y a pas de premier raycast affiché, on le stock
					if (meilleur_indice == -1) {
						meilleur_indice = i;
						meilleure_dist = tabDist [i];
					}
					// s'il y a un premier raycast déjà affiché, on compare avec celui là
					if (tabDist [i] > meilleure_dist) {
						meilleur_indice = i;
						meilleure_dist = tabDist [i];
					}
				}
			}
			return tabChaineRot [meilleur_indice];
		}
		//_fonction : ConvRotNormtoPers
		//_entree : un nom de rotation
		//_sortie : le nom associé à la rotation selon place dans le tableau
		public static string ConvRotNormtoPers (string nomRotNorm)
		{
			// R0 to R5 follow the tabChaineRot order; anything else gives "erreur".
			if (nomRotNorm == "RH") {
				return "R0";
			} else if (nomRotNorm == "RB") {
				return "R1";
			} else if (nomRotNorm == "RG") {
				return "R2";
			} else if (nomRotNorm == "RD") {
				return "R3";
			} else if (nomRotNorm == "RDev") {
				return "R4";
			} else if (nomRotNorm == "RDer") {
				return "R5";
			}
			return "erreur";
		}
		//_fonction : getFOVComp
		//_entree : un format d’aspect
		//_sortie : 3 valeurs de fov pour 3 tailles de raycasts
		public static float[] getFOVComp (float aspectRatio)
		{
			float[] retour = new float[3];	
			// Linear in the aspect ratio: at 1.5 the first value is -3.33×1.5+38.48 = 33.485.
			retour [0] = -3.33f * aspectRatio + 38.48f;
			retour [1] = -8.37f * aspectRatio + 84.38f;
			retour [2] = -7.71f * aspectRatio + 99.04f;
			return retour;
		}
		//_fonction : RemoveInv
		//_entree : un texte
		//_sortie : tout ce qui se trouve avant “-i” du texte entré
		public static string RemoveInv (string texte)
		{
			// Removes every "-i" anywhere in the text, not only a trailing one.
			return texte.Replace ("-i", string.Empty);
		}
		//_fonction : RemoveInd
		//_entree : un texte
		//_sortie : tout ce qui se trouve avant “-x” du texte entré
		public static string RemoveInd (string texte)
		{
			return texte.Replace ("-x", string.Empty);
		}
		//_fonction : getNumMat
		//_entree : un id
		//_entree : un texte
		//_sortie : un entier, le numéro d’indice associé au texte entré du champ texturable ou à la rotation relative associée ou du champ coloriable, selon l’id entré
		public static int getNumMat (string id, string texte)
		{
			// Id "20" skips the resource file: "0" maps to 0, any other text to 1.
			if (id == "20") {
				if (texte == "0") {
					return 0;
				}
				return 1;
			}

			string coloriable = string.Empty;
			string texturable = string.Empty;

			StreamReader sr = new StreamReader (sydenor.SceneMgr.getRessourcesFolder ()+id+".txt");
			bool continuer = true;
			string ligne = string.Empty;
			// Reads to the end of the file; if a field appears twice, the later one wins.
			while (continuer) {
				ligne = sr.ReadLine ();
				if (ligne == "texturable") {
					texturable = sr.ReadLine ();
				} else if (ligne == "coloriable") {
					coloriable = sr.ReadLine ();
				}
				if (ligne == null) {
					continuer = false;
				}
			}
			sr.Close ();
			sr.Dispose ();
			if ((coloriable != string.Empty) && texturable == string.Empty) {
				// Strips one enclosing character at each end before splitting on commas.
				coloriable = coloriable.Substring (1);
				coloriable = coloriable.Remove (coloriable.Length - 1);

				string[] couSplit = couper (coloriable, ',', nombreDans (',', coloriable) + 1);
				// Position of the value equal to texte, or 0 when none matches.
				int val_retour = 0;
				for (int i = 0; i < couSplit.Length; i++) {
					if (int.Parse(couSplit[i]) == int.Parse (texte)) {
						val_retour = i;
						break;
					}
				}
				return val_retour;
			} else if (texturable != string.Empty && coloriable == string.Empty) {
				texturable = texturable.Substring (1);
				texturable = texturable.Remove (texturable.Length - 1);

				string[] texSplit = couper (texturable, ',', nombreDans (',', texturable) + 1);
				int val_retour_tex = 0;
				for (int i = 0; i < texSplit.Length; i++) {
					if (int.Parse(texSplit[i]) == int.Parse (texte)) {
						val_retour_tex = i;
						break;
					}
				}
				return val_retour_tex;
			} else {
				coloriable = coloriable.Substring (1);
				coloriable = coloriable.Remove (coloriable.Length - 1);

				string[] couSplit = couper (coloriable, ',', nombreDans (',', coloriable) + 1);
				// on rajoute les 0 au début pour que ça soit homogène
				string texteMaxCols = obtenirMaxColsInv().ToString();
				int valLen = texteMaxCols.Length-1;
				for (int i = 0; i < couSplit.Length; i++) {
					if (couSplit [i].Length != valLen) {
						int aCompleter = valLen - couSplit [i].Length;
						for (int k = 0; k < aCompleter; k++) {
							couSplit [i] = "0" + couSplit [i];
						}
					}
				}
				
				texturable = texturable.Substring (1);
				texturable = texturable.Remove (texturable.Length - 1);
				
				string[] texSplit = couper (texturable, ',', nombreDans (',', texturable) + 1);
				
				string[] couleurTexture = new string[couSplit.Length * texSplit.Length];
				for (int i = 0; i < couSplit.Length; i++) {
					for (int j = 0; j < texSplit.Length; j++) {
						// Colour-major order: index is i times the texture count plus j.
						couleurTexture [(i * (texSplit.Length)) + j] = couSplit [i] + texSplit [j];
					}
				}
				int val_asc = 0;
				for (int i = 0; i < couleurTexture.Length; i++) {
					if (couleurTexture [i] == texte) {
						val_asc = i;
						break;
					}
				}
				return val_asc;
			 }
		}
	}
}
