using UnityEngine;
namespace Utiles
{
	//_structure : SuperListe
	//_champ : une liste associée pour le haut
	//_champ : une liste associée pour le bas
	//_champ : une liste associée pour la gauche
	//_champ : une liste associée pour la droite
	//_champ : une liste associée pour l’avant
	//_champ : une liste associée pour l’arrière
	//_constructeur : ListeAssociee x 6
	//_fonction : getListeAss
	//_entree :  une orientation
	//_sortie : la liste associée de l’orientation correspondante
	//_fonction : getPosIntVect
	//_entree : un indice
	//_sortie : l’id à l’indice spécifié
	//_fonction : getTaille
	//_entree : rien
	//_sortie : la taille de la super-liste
	public class SuperListe
	{
		/// <summary>
		/// The order haut, bas, gauche, droite, devant, derriere defines the global index used by
		/// getPosIntVect and getTaille.
		/// </summary>
		private ListeAssociee haut;
		private ListeAssociee bas;
		private ListeAssociee gauche;
		private ListeAssociee droite;
		private ListeAssociee devant;
		private ListeAssociee derriere;
	
		public SuperListe (ListeAssociee h, ListeAssociee b, ListeAssociee g, ListeAssociee d, ListeAssociee dev, ListeAssociee der)
		{
			haut = h;
			bas = b;
			gauche = g;
			droite = d;
			devant = dev;
			derriere = der;
		}

		public ListeAssociee getListeAss (string orientation)
		{
			if (orientation == "droite") {
				return droite;
			} else if (orientation == "gauche") {
				return gauche;
			} else if (orientation == "haut") {
				return haut;
			} else if (orientation == "bas") {
				return bas;
			} else if (orientation == "devant") {
				return devant;
			} else if (orientation == "derriere") {
				return derriere;
			}
			// Unknown orientations fall back to droite.
			return droite;
		}
	
		public IdPosStruct getPosIntVect (int index)
		{
			// on ajuste la position
			ListeAssociee listeAss;
			string nomOrient = string.Empty;
			// index is 1-based across the faces joined in order. With haut holding 2 and bas 3,
			// indices 1 and 2 give haut[0] and haut[1], 3 gives bas[0], and 5 gives bas[2].
			if (index > haut.getTaille ()) {
				if ((index) > haut.getTaille () + bas.getTaille ()) {
					if ((index) > haut.getTaille () + bas.getTaille () + gauche.getTaille ()) {
						if ((index) > haut.getTaille () + bas.getTaille () + gauche.getTaille () + droite.getTaille ()) {
							if ((index) > haut.getTaille () + bas.getTaille () + gauche.getTaille () + droite.getTaille () + devant.getTaille ()) {
								index = index - haut.getTaille () - bas.getTaille () - gauche.getTaille () - droite.getTaille () - devant.getTaille () - 1;
								listeAss = derriere;
								nomOrient = "derriere";
							} else {
								index = index - haut.getTaille () - bas.getTaille () - gauche.getTaille () - droite.getTaille () - 1;
								listeAss = devant;
								nomOrient = "devant";
							}
						} else {
							index = index - haut.getTaille () - bas.getTaille () - gauche.getTaille () - 1;
							listeAss = droite;
							nomOrient = "droite";
						}
					} else {
						index = index - haut.getTaille () - bas.getTaille () - 1;
						listeAss = gauche;
						nomOrient = "gauche";
					}
				} else {
					index = index - haut.getTaille () - 1;
					listeAss = bas;
					nomOrient = "bas";
				}
			} else {
				index = index - 1;
				listeAss = haut;
				nomOrient = "haut";
			}
			MyVectInt posInt = listeAss.getListeEntiers ().getElement (index);
			Vector3 posVect = listeAss.getListeVect ().getElement (index);
	
			// The stored entry goes through the face's reorientation again before it is returned.
			MyVectInt posIntOrientee = FonctionsUtiles.getReorientVectInt (posInt, nomOrient);
			Vector3 posVectOrientee = FonctionsUtiles.getReorientVect3 (posVect, nomOrient);

			return new IdPosStruct (posIntOrientee, posVectOrientee);
		}
	
		public int getTaille ()
		{
			// Faces built with contient false count as 0.
			return ((haut.getTaille () + bas.getTaille () + gauche.getTaille () + droite.getTaille () + devant.getTaille () + derriere.getTaille ()));
		}
	}
}
