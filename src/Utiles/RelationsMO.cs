using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI ;
using sydenor;
//Classe créeé par IdPosStringv2 en particulier qui permet l'insertion de chemins unilatéraux et obliques
namespace Utiles
{
	public class RelationsMO
	{
		private int[] facesNums ;
		private Ensemble[] microFaces ;
		private MyVectInt[] posEnt;
		private Vector3[] posVect;
		private string[] rot;
		private int nbFacesInserees=0;
		
		public RelationsMO(string texte)
		{
			// Fixed at six slots, one per face; more than six rules in the text overruns these
			// arrays.
			facesNums=new int[6];
			for(int i=0; i<facesNums.Length;i++)
			{
				facesNums[i]=-1;
			}
			microFaces=new Ensemble[6];
			posEnt=new MyVectInt[6];
			posVect=new Vector3[6];
			rot=new string[6];
			bool boucle = true;
			int idtexte = 0;
			while (boucle)
			{//boucle pr récuperer les sous ensemble
				//lire tout le texte jusqu"a }
				string texteIm = string.Empty;
				// The text must end with '}', otherwise the scan runs past the end and throws.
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
				// The character before '}' picks the notation: ')' is the plain form, '>' is a
				// rotation in <...>, and anything else is diagonal or orthogonal.
				if(texteIm[texteIm.Length-2] != ')')
				{//On a pas choisi la notation de base (le joueur ne s'y est pas resumé)
					if(texteIm[texteIm.Length-2] == '>')
					{//SI on choisit une methode unilatérale
						//ON recupère le contenu de la rotation
						string[] newString = FonctionsUtiles.couper(texte2,'<', 2) ;
						// Drops the trailing '>' so only the rotation text is kept.
						rot[nbFacesInserees]=newString[1].Remove(newString[1].Length-1);
						//on recupère les 4 derniers nombres
						string[] newString2 = FonctionsUtiles.couper(newString[0],';',4) ;
						elements[3]=newString2[3];
					}
					else
					{//on choisit une méthode diagonale ou orthogonale (on les met au meme endroit en lecture)
						string[] newString = FonctionsUtiles.couper(texte2,')', 2) ;
						string[] newString2 = FonctionsUtiles.couper(newString[0],';',4) ;
						// Puts back the ')' removed by the split so EnleverFin strips the expected
						// closing character.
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
			// Matching works as in RelationsMG: the first matching rule wins.
			for(int i=0; i < nbFacesInserees; i++)
			{
				if(facesNums[i]==numFace && microFaces[i].appartenance(numMF))
				{
					string rott = rot[i];
					Vector3 vectrot = new Vector3 (0.0f,0.0f,0.0f);
					// Several comma-separated rotations are resolved by the player position; a
					// single name is looked up directly.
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
			// Null when no rule matches; callers must handle it.
			return null ;
		}
	}
}
