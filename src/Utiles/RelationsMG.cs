using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI ;
using sydenor;
//Classe créeé par IdPosStringv2 en particulier qui permet l'insertion de chemins unilatéraux et obliques
namespace Utiles
{
	public class RelationsMG
	{
		private int[] facesNums ;
		private Ensemble[] microFaces ;
		private MyVectInt[] posEnt;
		private Vector3[] posVect;
		private string[] rot;
		private int nbFacesInserees=0;
		private int MAX_ELEMENTS_GROUP = FonctionsUtiles.obtenirMaxElementsGroupe ();
		
		public RelationsMG(string texte)
		{
			// Room for six faces per group element. Parsing more rules than that overruns the
			// arrays.
			facesNums=new int[MAX_ELEMENTS_GROUP*6];
			for(int i=0; i<facesNums.Length;i++)
			{
				facesNums[i]=-1;
			}
			microFaces=new Ensemble[MAX_ELEMENTS_GROUP*6];
			posEnt=new MyVectInt[MAX_ELEMENTS_GROUP*6];
			posVect=new Vector3[MAX_ELEMENTS_GROUP*6];
			rot=new string[MAX_ELEMENTS_GROUP*6];
			bool boucle = true;
			int idtexte = 0;
			while (boucle)
			{//boucle pr récuperer les sous ensemble
				//lire tout le texte jusqu"a }
				string texteIm = string.Empty;
				// Each rule ends at '}'. The text must end with '}', otherwise the inner scan
				// reads past the end and throws.
				char lettre = texte[idtexte];
				while(lettre != '}')
				{
					texteIm+=lettre;
					idtexte++;
					lettre = texte[idtexte];					
				}
				texteIm+=lettre;
				if(idtexte == texte.Length-1)
				{
					boucle = false ;									
				}
				else
				{
					idtexte++;					
				}
				string texte2 = FonctionsUtiles.getLast(texteIm,1);
				texte2 = FonctionsUtiles.EnleverFin(texte2);

				string[] elements = FonctionsUtiles.couper(texte2,';',4);
				rot[nbFacesInserees]=string.Empty;
				// The character before '}' tells the notation apart: ')' is the plain form, '>'
				// means a rotation in <...>, and anything else is a diagonal or orthogonal form.
				// The fourth field is rebuilt from that form.
				if(texteIm[texteIm.Length-2] != ')')
					{//On a pas choisi la notation de base (le joueur ne s'y est pas resumé)
					if(texteIm[texteIm.Length-2] == '>')
					{//SI on choisit une methode unilatérale
						//ON recupère le contenu de la rotation
						string[] newString = FonctionsUtiles.couper(texte2,'<', 2) ;
						// Drops the trailing '>' so only the rotation name or the comma-separated
						// choices remain.
						rot[nbFacesInserees]=newString[1].Remove(newString[1].Length-1);
						//on recupère les 4 derniers nombres
						string[] newString2 = FonctionsUtiles.couper(newString[0],';',4) ;
						elements[3]=newString2[3];
					}
					else
					{//on choisit une méthode diagonale ou orthogonale (on les met au meme endroit en lecture)
						string[] newString = FonctionsUtiles.couper(texte2,')', 2) ;
						string[] newString2 = FonctionsUtiles.couper(newString[0],';',4) ;
						// The ')' removed by the split is put back so the vector text keeps the
						// closing character that EnleverFin strips.
						elements[3]=newString2[3]+")";
					}
				}
				//ensuite on fait pareil que pr un idposV2
				//premiere case du tableau 
				facesNums[nbFacesInserees] = int.Parse(elements[0]);
				//Ensemble de l'ensemble
				microFaces[nbFacesInserees]=new Ensemble(elements[1]);
				string txtRecence=FonctionsUtiles.getLast(elements[2],1);
				txtRecence = FonctionsUtiles.EnleverFin(txtRecence);
				posEnt[nbFacesInserees] = new MyVectInt(txtRecence);
				txtRecence=FonctionsUtiles.getLast(elements[3],1);
				txtRecence = FonctionsUtiles.EnleverFin(txtRecence);
				posVect[nbFacesInserees]=FonctionsUtiles.vect3FromText(txtRecence);
				nbFacesInserees++;
				
			}
		}		
		
		//Recup la pos diff associée et id associée à partir du numero de face ID pas util ici
		public IdPosStringv2 getIdPos(int numFace, int numMF,SysRot srot, Vector3 posJoueur, Vector3 posOblique)
		{
			// The first rule whose face and sub-face both match wins, so order in the text gives
			// priority.
			for(int i=0; i < nbFacesInserees; i++)
			{
				if(facesNums[i]==numFace && microFaces[i].appartenance(numMF))
				{
					string rott = rot[i];
					Vector3 vectrot = new Vector3 (0.0f,0.0f,0.0f);
					// A rotation containing ',' lists several choices, and one is picked from the
					// player and target positions. Custom rotation systems need the chosen name
					// converted before lookup.
					if(rott != string.Empty && FonctionsUtiles.stringContient (rot[i],','))
					{//si rot n'est ni vide ni unidirectionnel alors on calcul en fonction de la pos du joueur la meilleure route
						rott = FonctionsUtiles.getNomRotByChoix(posJoueur,posOblique, rot[i]);
						//si c'est la config personnalisé on convertie
						if(srot.getTypeSr() == "personnalise")
						{
							rott=FonctionsUtiles.ConvRotNormtoPers(rott);
						}
						
						vectrot=srot.getRot(rott);
					}else if(rott != string.Empty) 
					{
						vectrot=srot.getRot(rott);
					}
					return new IdPosStringv2 (string.Empty,posEnt[i],posVect[i],vectrot,rott);
				}
				
			}
			// Null means no rule covers this face and sub-face; callers must check for it.
			return null ;
		}
	}
}
