using UnityEngine;
namespace Utiles
{
	//_structure : Liste
	//_champ : un tableau initialisé après un constructeur de MyVectInt
	//_champ : un nombre de liste éléments
	//_champ : un booléen indiquant si la structure doit contenir quelque chose ou pas
	//_constructeur : string -> Liste
	//_constructeur : int -> Liste
	//_constructeur : booléen -> Liste
	//_fonction : posInIt
	//_entree : un vecteur d’entiers
	//_sortie : true si la position rentrée est dans la liste
	//_fonction : getElement
	//_entree : un indice
	//_sortie : le MyVectInt se trouvant à l’indice entré
	//_fonction : setElement
	//_entree : un indice
	//_entree : un vecteur d’entiers à placer à l’indice entré
	//_sortie : rien : met le vecteur entré à la position entrée dans la liste
	//_fonction : getTaille
	//_entree : rien
	//_sortie : la taille de la liste
	public class Liste
	{
		private MyVectInt[] lst;
		private int nElems;
		/// <summary>
		/// False only through Liste(bool); lst then stays null and getTaille reports 0.
		/// </summary>
		private bool contient = true;
	
		public Liste (string t)
		{
			// One element per ")". Index 5 is the first digit after "L=C{(", and adding 3 skips
			// "),(" between entries.
			int size = FonctionsUtiles.nombreDans (')', t);
			lst = new MyVectInt[size];
			int index = 5;
			for (int i=0; i<size; i++) {
				string texteVect = string.Empty;
				char lettre = t [index];
				while (lettre != ')') {
					texteVect += lettre;
					index++;
					lettre = t [index];
				}
				lst [i] = new MyVectInt (texteVect);
				index += 3;
			}
		}
	
		public Liste (int taille)
		{
			lst = new MyVectInt[taille];
		}
	
		public Liste (bool contient_)
		{
			contient = contient_;
		}
	
		private bool posInIt (MyVectInt pos)
		{
			for (int i=0; i<lst.Length; i++) {
				if (lst [i].getX () == pos.getX () && lst [i].getY () == pos.getY () && lst [i].getZ () == pos.getZ ()) {
					return true;
				}
			}
			return false;
		}
	
		public MyVectInt getElement (int index)
		{
			return lst [index];
		}

		public void setElement(int i, MyVectInt nvi){
			lst [i] = nvi;
		}
	
		public int getTaille ()
		{
			if (contient) {
				return lst.Length;
			} else {
				return 0;
			}
		}

		/// <summary>
		/// Fills slots from 0 upward; getTaille still reports the array length, not nElems.
		/// </summary>
		public void ajouter (MyVectInt elem)
		{
			lst [nElems] = elem;
			nElems++;
		}
	}
}
