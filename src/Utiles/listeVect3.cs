using UnityEngine;
namespace Utiles
{
	//_structure : ListeVect3
	//_champ : un tableau de vecteur3 à initialiser avec le constructeur
	//_constructeur : string
	//_fonction : getTaille
	//_entree : rien
	//_sortie : la taille de la liste
	//_fonction : getElement
	//_entree : position
	//_sortie : le vecteur3 se trouvant à la position entrée dans la liste
	//_fonction : setElement
	//_entree : position
	//_entree : un vecteur3
	//_sortie : rien, met le vecteur3 entré à la position entrée dans la liste
	public class ListeVect3
	{
		private Vector3[] lst;
	
		public ListeVect3 (string t)
		{
			// Same "L=C{(x,y,z),...}" layout as Liste(string), with float components read by
			// vect3FromText.
			int size = FonctionsUtiles.nombreDans (')', t);
			lst = new Vector3[size];
			int index = 5;
			for (int i=0; i<size; i++) {
				string texteVect = string.Empty;
				char lettre = t [index];
				while (lettre != ')') {
					texteVect += lettre;
					index++;
					lettre = t [index];
				}
				lst [i] = FonctionsUtiles.vect3FromText (texteVect);
				index += 3;
			}
			
		}
		
		public int getTaille ()
		{
			return lst.Length;
		}
		
		public Vector3 getElement (int index)
		{
			return lst [index];
		}

		public void setElement (int i, Vector3 nv)
		{
			lst [i] = nv;
		}
	
	}

}
