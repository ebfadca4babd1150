using UnityEngine;
using UnityEngine.UI ;
using System.IO ;
using sydenor;

namespace Utiles
{
	public class Groupe
	{
		private IdPosStruct[] ipos  ;
		private int nElements ;
		//Prend un fichier de groupe en paramètre
		public Groupe(string id)
		{
			//parcour du fichier (du repertoire actuel)
			StreamReader file = new StreamReader (SceneMgr.getRessourcesFolder()+"groupes/"+id+".txt");
			//lecture du nom
			string ligne = file.ReadLine();
			//lecture du nbre d'elements
			nElements = int.Parse (file.ReadLine());
			//on initiallise ce qu'il faut
			ipos = new IdPosStruct[nElements];
			//Premiere position (en matière de coordonnées) toujours egale a [0,0,0][0,0,0]
			//Etant ajouté a la suite si différent de groupe alors décallé à la suite de ce vect apres 
			ipos [0] = new IdPosStruct(new MyVectInt(0,0,0),new Vector3(0.0f,0.0f,0.0f));
			// The first element is the origin of the group; every later entry holds an offset
			// relative to the element before it.
			ipos [0].setId(file.ReadLine());
			ipos [0].setPosInt(new MyVectInt(0,0,0)) ;
			ipos [0].setPosVect(new Vector3(0.0f,0.0f,0.0f)) ;

				//Pour tout elements de la liste
			for(int i=0; i < nElements-1; i++)
			{
			//On lit l'ID de l'element
				ipos[i+1] = new IdPosStruct(new MyVectInt(0,0,0),new Vector3(0.0f,0.0f,0.0f));
				ipos[i+1].setId(file.ReadLine());
			//On lit la ligne avec des parenthèses dedans pour savoir si l'élément au dessus est un connecteur si oui alors on fait plus simple
				ligne = file.ReadLine();
				// A line starting with 'l' gives a link number instead of explicit coordinates;
				// any other line is followed by a second line that holds the Vector3 position.
				if(ligne[0] == 'l')
				{//si c'est le cas ou si c'est le premier element du groupe alors on utilise les connneceurs plus simples
					// Between two connectors the link number maps straight to a unit step: 1 and 2
					// on Y, 3 and 4 on X, 5 and 6 on Z. The integer grid uses 8 units per world
					// unit, so link 4 gives (8,0,0) and (1,0,0).
					if(ipos[i].getId() == "cn" && ipos[i+1].getId() == "cn")
					{
				//castage en int de numero du connecteur
					string texteLien = FonctionsUtiles.getLast(ligne, 4);
					texteLien = FonctionsUtiles.EnleverFin(texteLien);
					int val = int.Parse(texteLien);
					MyVectInt maPosInt = new MyVectInt(0,0,0);
					Vector3 maPosVect = new Vector3 (0.0f, 0.0f, 0.0f ) ;
					// A link number outside 1..6 leaves the offset at zero, so the element sits on
					// top of the previous one.
					if(val == 1)
					{
						maPosInt = new MyVectInt(0,8,0);
						maPosVect = new Vector3 (0.0f, 1.0f, 0.0f ) ;
					}
					if(val == 2)
					{
						maPosInt = new MyVectInt(0,-8,0);
						maPosVect = new Vector3 (0.0f, -1.0f, 0.0f ) ;					}
					if(val == 3)
					{
						maPosInt = new MyVectInt(-8,0,0);
						maPosVect = new Vector3 (-1.0f, 0.0f, 0.0f ) ;					}
					if(val == 4)
					{
						maPosInt = new MyVectInt(8,0,0);
						maPosVect = new Vector3 (1.0f, 0.0f, 0.0f ) ;					}
					if(val == 5)
					{
						maPosInt = new MyVectInt(0,0,8);
						maPosVect = new Vector3 (0.0f, 0.0f, 1.0f ) ;					}
					if(val == 6)
					{
						maPosInt = new MyVectInt(0,0,-8);
						maPosVect = new Vector3 (0.0f, 0.0f, -1.0f ) ;					}
					ipos[i+1].setPosInt(maPosInt);
					ipos[i+1].setPosVect(maPosVect);
					}
					else
				//si on a pas de connecteur c'est lourd
					{
						//Si l'element actuel est un connecteur alors dans le cas ou nous allons sortir on met la liste du CG tout face
						FichDescrSimple ficDS;
						// A connector attached to a non-connector takes its offsets from the "00"
						// description file, not from a file of its own.
						if(ipos[i+1].getId() == "cn")
						{
							ficDS = new FichDescrSimple("00");
						}//sinon on va chercher la liste ss de l'element actuel
						else
						{
							ficDS = new FichDescrSimple (ipos[i+1].getId());
						}
						//On recuper la liste ssA du connecteur de cette ssListe du connecteur auquel on va se coller
						//par exemple si on a C2 on va chercher le ss de 02 pour le mettre sur C4 de l'ss list de C2
						//et si l'ss list de 02 pointe vers C4 on va pouvoir effectuer
						SuperListe ss = ficDS.getListeA(ipos[i].getId());
						//on aura donc comme ligne le texte avec les liste de l'element precedent "sans sa rot evidement"
						string texteLien = FonctionsUtiles.getLast(ligne, 4);
						texteLien = FonctionsUtiles.EnleverFin(texteLien);
						int val = int.Parse(texteLien);
						//On recupere le idposstruct de la position car c'est ce contenu que l'on veut stocker
						IdPosStruct posRelative = ss.getPosIntVect(val);
						ipos[i+1].setPosInt(posRelative.getPosInt());
						ipos[i+1].setPosVect(posRelative.getPosVect());
					}


				}
				else
				{
					//sinon on passe a la ligne suivante et c'est simple :
					string texteInt = FonctionsUtiles.getLast(ligne, 1);
					texteInt = FonctionsUtiles.EnleverFin(texteInt);
					MyVectInt newpos = new MyVectInt(texteInt);
					// This branch reads one more line than the link branch, so each element takes
					// two lines in the file.
					string texteVect = FonctionsUtiles.getLast(file.ReadLine(), 1);
					texteVect = FonctionsUtiles.EnleverFin(texteVect);
					Vector3 newposVect = FonctionsUtiles.vect3FromText(texteVect);
					ipos [i+1].setPosInt(newpos);
					ipos [i+1].setPosVect(newposVect);
				}
			}
			//Fermeture
			file.Close () ;
		}
		
		//Permet l'affichage sur console
		public void Affiche()
		{
			for(int i=0; i < ipos.Length; i++)
			{
				Debug.Log("Element "+i+": ");
				FonctionsUtiles.Affiche (ipos[i]);
			}
		}

		public Vector3 getPosDiffGroupe(int index, Vector3 posDiffClick)
		{
			// Only the world vector is added here; the integer position is not involved.
			return new Vector3(posDiffClick.x+ipos[index].getPosVect().x, posDiffClick.y+ipos[index].getPosVect().y, posDiffClick.z+ipos[index].getPosVect().z);
		}

		public IdPosStruct getPosDiffEl(int index, IdPosStruct idpGr)
		{
			// For index 2 and above, the offsets of elements 1..index are summed. Element 0 is
			// skipped because its offset is always zero.
			if(index > 1)
			{//si ce n'est pas le second element
				//On etablit la variable a retourner comme le resultat du sommes des vecteurs du premier element au precedent element
				IdPosStruct somme = new IdPosStruct (ipos[1].getPosInt(),ipos[1].getPosVect());
				// Example: with offsets e1=(8,0,0), e2=(0,8,0) and index 2, the sum is (8,8,0),
				// and that sum is subtracted from idpGr.
				for(int i=1; i<index; i++)
				{
					//On somme a ce vecteur le foutu vect suivant jusqu'a atteindre le precedent element
					somme.setPosInt(new MyVectInt(somme.getPosInt().getX()+ipos[i+1].getPosInt().getX(),somme.getPosInt().getY()+ipos[i+1].getPosInt().getY(),somme.getPosInt().getZ()+ipos[i+1].getPosInt().getZ()));
					somme.setPosVect(somme.getPosVect()+ipos[i+1].getPosVect());
				}
				//on soustrait cette somme au vecteur du joueur -la somme des premiers elements
				MyVectInt aRetint = new MyVectInt (idpGr.getPosInt().getX()-somme.getPosInt().getX(),idpGr.getPosInt().getY()-somme.getPosInt().getY(),idpGr.getPosInt().getZ()-somme.getPosInt().getZ());
				Vector3 aRetVect =  idpGr.getPosVect()-somme.getPosVect();

				return new IdPosStruct (aRetint,aRetVect);

			}
			else
			{//sinon c'est le second donc position commune
				// Index 0 or 1 subtracts only that element's own offset; for index 0 this is zero,
				// so idpGr comes back unchanged.
				MyVectInt aRetint = new MyVectInt (idpGr.getPosInt().getX()-ipos[index].getPosInt().getX(),idpGr.getPosInt().getY()-ipos[index].getPosInt().getY(),idpGr.getPosInt().getZ()-ipos[index].getPosInt().getZ());
				Vector3 aRetVect =  idpGr.getPosVect()-ipos[index].getPosVect();
				return new IdPosStruct (aRetint,aRetVect);
			}

		}
		public int getNbreElements()
		{
			return nElements;
		}

		public IdPosStruct getElement(int index)
		{
			return ipos[index];
		}

		public MyVectInt getPosMap(int index, int index2, MyVectInt posDansMap)
		{
			MyVectInt diffint = getPosDiff (index, index2);
			return new MyVectInt (posDansMap.getX () - diffint.getX (), posDansMap.getY () - diffint.getY (), posDansMap.getZ () - diffint.getZ ());
		}

		/// <summary>
		/// Returns the summed integer offsets from index2 up to index. If index2 is larger, the
		/// indices are swapped and the sum is negated, so getPosDiff(a,b) == -getPosDiff(b,a);
		/// equal indices give zero.
		/// </summary>
		public MyVectInt getPosDiff(int index, int index2)
		{
			//Si i2 > i alors on met tout le tralala "inverse"
			bool inverse = false ;
			if (index < index2) {
				inverse = true;
				int temp = index;
				index=index2;
				index2=temp;
			}//ensuite c'est comme avant
			MyVectInt aRet = new MyVectInt(0,0,0);
			for(int i=index2+1; i<index+1; i++)
				{//On somme a ce vecteur le foutu vect suivant jusqu'a atteindre le precedent element
				aRet = new MyVectInt(aRet.getX()+getElement(i).getPosInt().getX(),aRet.getY()+getElement(i).getPosInt().getY(),aRet.getZ()+getElement(i).getPosInt().getZ());
				}
				//si c'etair inversé en debut on format tout :
				if(inverse)
				{//le resultat doit être multiplié par -1
					aRet = new MyVectInt(-1*aRet.getX(),-1*aRet.getY(),-1*aRet.getZ());
				}
			//on retourne le resultat
			return aRet;

		}
	}
}
