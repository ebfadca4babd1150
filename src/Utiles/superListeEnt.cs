using UnityEngine;
namespace Utiles
{
	//_structure : SuperListeEnt
	//_champ : une liste initialisée par son constructeur pour le haut
	//_champ : une liste initialisée par son constructeur pour le bas
	//_champ : une liste initialisée par son constructeur pour la gauche
	//_champ : une liste initialisée par son constructeur pour la droite
	//_champ : une liste initialisée par son constructeur pour la devant
	//_champ : une liste initialisée par son constructeur pour la derrière
	//_constructeur : Liste x 6
	//_fonction : getListe
	//_entree : une orientation
	//_sortie : la liste s’orientation correspondant à l’orientation entrée
	public class SuperListeEnt
	{
		/// <summary>
		/// Same face order as SuperListe; ConvToListe walks the faces in this order.
		/// </summary>
		private Liste haut;
		private Liste bas;
		private Liste gauche;
		private Liste droite;
		private Liste devant;
		private Liste derriere;
	
		public SuperListeEnt (Liste h, Liste b, Liste g, Liste d, Liste dev, Liste der)
		{
			haut = h;
			bas = b;
			gauche = g;
			droite = d;
			devant = dev;
			derriere = der;
		}

		public Liste getListe (string orientation)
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

			// Unknown orientations fall back to droite, as in SuperListe.getListeAss.
			return droite;
		}
	}
}
