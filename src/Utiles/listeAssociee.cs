using UnityEngine;
namespace Utiles
{
	//_structure : ListeAssociee
	//_champ : une liste initialisée avec un constructeur
	//_champ : une liste de vecteurs 3 initialisée avec un constructeur
	//_champ : un tableau de chaînes de caractères s’initialisant via un setter
	//_champ : un booléen indiquant si tu dois contenir quelque chose
	//_constructeur: Liste, ListeVect3
	//_constructeur : booléen
	//_fonction : getTaille
	//_entree : rien
	//_sortie : la taille de l la liste de vecteurs 3
	//_fonction : getListeVect
	//_entree : rien
	//_sortie : la liste de vecteurs 3
	//_fonction : getListeEntiers
	//_entree : rien
	//_sortie : la liste d’entiers
	//_fonction : setOrientToNormal
	//_entree : une orientation
	//_sortie : rien ; permet de formater la structure à l’orientation donnée
	//_fonction : setListeRot
	//_entree : une liste de chaînes des caractères où chaque indice correspond à un vecteur 3 de la liste de vecteurs 3 incluse dans la structure
	//_sortie : rien
	//_fonction : getNRot
	//_entree : un indice
	//_sortie : la chaîne de caractère associée au vecteur 3 se trouvant dans la liste de vecteurs 3 incluse dans la structure
	public class ListeAssociee
	{
		/// <summary>
		/// listeEntiers and listeVecteurs are parallel: index i of each, and of listeRot, describe
		/// the same point.
		/// </summary>
		private Liste listeEntiers;
		private ListeVect3 listeVecteurs;
		private string[] listeRot;
		/// <summary>
		/// False only through ListeAssociee(bool), which leaves both lists null; getTaille then
		/// reports 0.
		/// </summary>
		private bool contient = true;

		public ListeAssociee (Liste le, ListeVect3 lv)
		{
			listeEntiers = le;
			listeVecteurs = lv;

		}

		public ListeAssociee (bool contient_)
		{
			contient = contient_;
		}

		public int getTaille ()
		{
			if (contient) {
				return listeVecteurs.getTaille ();
			} else {
				return 0;
			}
		}

		public ListeVect3 getListeVect ()
		{
			return listeVecteurs;
		}

		public Liste getListeEntiers ()
		{
			return listeEntiers;
		}

		/// <summary>
		/// Rewrites both lists in place with the same per-face mapping as
		/// FonctionsUtiles.getReorientVect3; an unknown orientation changes nothing. Each call
		/// applies it again, so two "bas" calls do not restore the input.
		/// </summary>
		public void setOrientToNormal (string orientation)
		{

			// plot 2 :
			if (orientation == "derriere") {
				// The bound is listeVecteurs's size, so listeEntiers must be at least as long.
				for (int i = 0; i < listeVecteurs.getTaille (); i++) {
					listeVecteurs.setElement (i, new Vector3 (listeVecteurs.getElement (i).x, listeVecteurs.getElement (i).y, -1 * listeVecteurs.getElement (i).z));
					listeEntiers.setElement (i, new MyVectInt (listeEntiers.getElement (i).getX (), listeEntiers.getElement (i).getY (), -1 * listeEntiers.getElement (i).getZ ()));
				}
			}
			// plot 5 :
			if (orientation == "devant") {
				for (int i = 0; i < listeVecteurs.getTaille (); i++) {
					listeVecteurs.setElement (i, new Vector3 (-1 * listeVecteurs.getElement (i).x, listeVecteurs.getElement (i).y, listeVecteurs.getElement (i).z));
					listeEntiers.setElement (i, new MyVectInt (-1 * listeEntiers.getElement (i).getX (), listeEntiers.getElement (i).getY (), listeEntiers.getElement (i).getZ ()));
				}
			}
			// plot 1 :
			if (orientation == "haut") {
				for (int i = 0; i < listeVecteurs.getTaille (); i++) {
					listeVecteurs.setElement (i, new Vector3 (listeVecteurs.getElement (i).x, listeVecteurs.getElement (i).z, listeVecteurs.getElement (i).y));
					listeEntiers.setElement (i, new MyVectInt (listeEntiers.getElement (i).getX (), listeEntiers.getElement (i).getZ (), listeEntiers.getElement (i).getY ()));
				}
			}
			// plot 0 :
			if (orientation == "bas") {
				for (int i = 0; i < listeVecteurs.getTaille (); i++) {
					listeVecteurs.setElement (i, new Vector3 (-1 * listeVecteurs.getElement (i).x, -1 * listeVecteurs.getElement (i).z, listeVecteurs.getElement (i).y));
					listeEntiers.setElement (i, new MyVectInt (-1 * listeEntiers.getElement (i).getX (), -1 * listeEntiers.getElement (i).getZ (), listeEntiers.getElement (i).getY ()));
				}
			}
			// plot 4 :
			if (orientation == "gauche") {
				for (int i = 0; i < listeVecteurs.getTaille (); i++) {
					listeVecteurs.setElement (i, new Vector3 (-1 * listeVecteurs.getElement (i).z, listeVecteurs.getElement (i).y, -1 * listeVecteurs.getElement (i).x));
					listeEntiers.setElement (i, new MyVectInt (-1 * listeEntiers.getElement (i).getZ (), listeEntiers.getElement (i).getY (), -1 * listeEntiers.getElement (i).getX ()));
				}
			}
			// plot 3 :
			if (orientation == "droite") {
	
	
				for (int i = 0; i < listeVecteurs.getTaille (); i++) {
					listeVecteurs.setElement (i, new Vector3 (listeVecteurs.getElement (i).z, listeVecteurs.getElement (i).y, listeVecteurs.getElement (i).x));
					listeEntiers.setElement (i, new MyVectInt (listeEntiers.getElement (i).getZ (), listeEntiers.getElement (i).getY (), listeEntiers.getElement (i).getX ()));
				}
			}
		}

		/// <summary>
		/// Kept as given; it needs one entry per vector for getNRot.
		/// </summary>
		public void setListeRot (string[] nlr)
		{
			listeRot = nlr;
		}

		public string getNRot (int index)
		{
			return listeRot [index];
		}
	}
}
