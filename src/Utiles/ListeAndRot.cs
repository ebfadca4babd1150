using UnityEngine;

//Classe créeé par IdPosStringv2 en particulier qui permet l'insertion de chemins unilatéraux et obliques
namespace Utiles
{
	public class ListeAndRot
	{
		string[] listeRot ;
		Liste listEnt;
		
		public ListeAndRot (string texte)
		{
			//on fait le tableau en s'adap au nbre de liste en comptant les rot (qu'on fignole par la suite)
			int nbre = FonctionsUtiles.nombreDans(')',texte);
			listeRot = new string[nbre];
			int i=0;
			string txt = string.Empty;
			for(int j=0; j<texte.Length; j++)
			{
				if(texte[j] == 'R')
				{//si c'est une rot alors on met l'association
					j++;
					// An 'R' entry keeps its 'R' prefix and reads up to the next ','. That comma,
					// or the last character, is then copied into the list text.
					listeRot[i] ="R" ;
					for(; texte[j] != ',' && j<texte.Length-1; j++)
					{
						listeRot[i]+=texte[j];
					}
					//on incremente i car le R compte pr une case
					i++;
					txt+=texte[j];
				}
				else if(texte[j] == '<')
				{//si c'est no rotation de base
					j++;
					// A <...> entry is kept without its brackets and is removed from the list
					// text. It relies on a closing '>' being present.
					for(; texte[j] != '>'; j++)
						{
							listeRot[i]+=texte[j];
						//puis on sauvegarde le contenu
						}
					i++;
				}
				else
				{//on reconstitue les liste soi mm
					txt+=texte[j];
				}
			}
			//on remet un liste en depotant le texte concat ->txt
			listEnt = new Liste(txt);
			
		}
		
		//get la liste des rotations
		public string[] getListeString()
		{
			return listeRot;
		}
		//get la liste des Listes (string
		public Liste getListe()
		{
			return listEnt;
		}
	}
}
