/*
 * Turns one map entry into an id, an integer position and an attribute string, with the position
 * added to the previous position passed in as posPrec. An entry starting with '(' holds a position
 * vector, then a rotation vector, then a fixed-width id and optional attributes. Any other entry
 * except "s" has the form id-[x,y,z] followed by attributes. "s" repeats the previous id and
 * attributes 8 higher on Z, and mapTotale passes earlier results back in as the previous values.
 */
using System.Globalization;
using Utiles;
namespace sydenor
{
	public class IdPosStringCompl
	{
		MyVectInt pInt;
		string attribs;
		string id;

		//Constructeur : On passe en parametre une simple ligne du fichier.
		public IdPosStringCompl(string dets, MyVectInt posPrec, string attribsPrec, string idPrec)
		{
			// Ids here are a fixed count of characters, one fewer than the digits of
			// obtenirMaxIdInv(); a maximum of 100 gives 2 characters.
			int nbCar = FonctionsUtiles.obtenirMaxIdInv().ToString().Length - 1;
			//On détecte le format de la ligne.
			if(dets[0]=='(')
			{
				//on lit le vecteur position
				int ind=1;
				char currChar=dets[ind];

				string currStr=string.Empty;
				while(currChar!=')'){
					
					currStr+=currChar;
					ind++;
					currChar=dets[ind];
				}
				pInt = new MyVectInt(currStr);
				pInt.setX(pInt.getX() + posPrec.getX());
				pInt.setY(pInt.getY() + posPrec.getY());
				pInt.setZ(pInt.getZ() + posPrec.getZ());
				currStr=string.Empty;
				//On ignore le vecteur de rotation.
				ind += 2;
				currChar = dets[ind];
				while (currChar != ',')
				{
					
					currStr += currChar;
					ind++;
					currChar = dets[ind];
				}
				// InvariantCulture makes '.' the decimal separator whatever the device locale.
				float rotX = float.Parse(currStr, CultureInfo.InvariantCulture);
				ind++;
				currChar = dets[ind];
				currStr = string.Empty;
				while (currChar != ',')
				{
					
					currStr += currChar;
					ind++;
					currChar = dets[ind];
				}
				float rotY = float.Parse(currStr, CultureInfo.InvariantCulture);
				ind++;
				currChar = dets[ind];
				currStr = string.Empty;
				while (currChar != ')')
				{
					
					currStr += currChar;
					ind++;
					currChar = dets[ind];
				}
				float rotZ = float.Parse(currStr, CultureInfo.InvariantCulture);

				ind++;
				id=string.Empty;
				// An entry shorter than nbCar characters after the rotation throws
				// IndexOutOfRangeException; anything left becomes attribs.
				for(int i=0;i<nbCar;i++){
					id+=dets[ind];
					ind++;
				}
				if (ind != dets.Length)
				{
					attribs = FonctionsUtiles.getLast(dets, ind);
				} else
				{
					attribs = string.Empty;
				}
			}else if(dets != "s")
			{
				dets = FonctionsUtiles.RemoveInv(dets); dets = FonctionsUtiles.RemoveInd(dets);
				//on lit l'id
				int indice = 0;
				char currChar = dets[indice];
				string currStr = string.Empty;
				// Example: "12-[3,0,5]" with posPrec (8,0,0) gives id "12", position (11,0,5) and
				// empty attribs.
				while (currChar != '-')
				{
					currStr += currChar;
					indice++;
					currChar = dets[indice];
				}
				id = currStr;
				// Skips the '-' and the '[' after the id.
				indice += 2;
				currChar = dets[indice];
				currStr = string.Empty;
				while (currChar != ',')
				{
					currStr += currChar;
					indice++;
					currChar = dets[indice];
				}
				int posX = int.Parse(currStr) + posPrec.getX();
				indice++;
				currChar = dets[indice];
				currStr = string.Empty;
				while (currChar != ',')
				{
					currStr += currChar;
					indice++;
					currChar = dets[indice];
				}
				int posY = int.Parse(currStr) + posPrec.getY();
				indice++;
				currChar = dets[indice];
				currStr = string.Empty;
				while (currChar != ']')
				{
					currStr += currChar;
					indice++;
					currChar = dets[indice];
				}
				int posZ = int.Parse(currStr) + posPrec.getZ();
				pInt = new MyVectInt(posX, posY, posZ);
				indice++;
				attribs = string.Empty;
				if (indice != dets.Length)
				{
					attribs = FonctionsUtiles.getLast(dets, indice);
				}
			}else
			{
				id = idPrec;
				// With a previous position of (3,3,3), "s" gives (3,3,11).
				pInt = new MyVectInt(posPrec.getX(), posPrec.getY(), posPrec.getZ() + 8);
				attribs = attribsPrec;
			}

		}

		//Fonctions de récupération de variables.
		public MyVectInt getPosInt()
		{
			return pInt;
		}
		public string getId()
		{
			return id;
		}
		public string getAttribs()
		{
			return attribs;
		}
	}

}
