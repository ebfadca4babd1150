using System.IO;
using Utiles;
namespace sydenor
{
	public class mapTotale
	{
		//Cette classe sert a avoir l'intégralité des cubes et de pouvoir les rechercher par position.

		//tableau des positions des cubes.
		IdPosStringCompl[] tableau;
		//Constructeur : on parse le fichier.
		bool contient = true;
		public mapTotale(string path)
		{
			//On récupère le nombre de caractères représentant un id.
			// The id width is one less than the digit count of obtenirMaxIdInv(); a maximum of
			// 1000 gives 4 digits, so ids are read as 3 characters.
			int nbCarId = FonctionsUtiles.obtenirMaxIdInv().ToString().Length - 1;
			using StreamReader sr = new StreamReader(path);

			bool murs = false;
			bool toL = false;
			bool cub = false;
			string ligne = string.Empty;
			//On lit la taille de la map puis on passe jusqu'aux couches :
			MyVectInt tailleMap = new MyVectInt(sr.ReadLine());
			while(ligne != "Couches" && ligne != null)
			{
				ligne = sr.ReadLine();
			}
			//On lit les murs.
			sr.ReadLine();
			ligne = sr.ReadLine();
			string[] allMur = new string[1];
			int nbMurT = 0;
			if (ligne != string.Empty)
			{
				murs = true;
				int nbMurPrec = FonctionsUtiles.nombreDans(';', ligne);
				string[] tabMurPrec = FonctionsUtiles.couper(ligne, ';', nbMurPrec + 1);
				// One wall entry is made for every 8x8 cell of the map per listed wall, so a 32x24
				// map with 2 walls gives 4*3*2 = 24 entries. Sizes that are not multiples of 8
				// lose their remainder.
				nbMurT = tailleMap.getX() / 8 * (tailleMap.getZ() / 8) * nbMurPrec;
				allMur = new string[nbMurT + 1];
				int indMurT = 0;
				for (int i = 0; i < nbMurPrec; i++)
				{
					string murPrec = tabMurPrec[i];
					murPrec = FonctionsUtiles.RemoveInv(murPrec);
					murPrec = FonctionsUtiles.RemoveInd(murPrec);
					char caPrec = murPrec[0];
					int indice = 0;
					string posX = string.Empty;
					while (caPrec!=',')
					{
						posX += caPrec;
						indice++;
						caPrec = murPrec[indice];
					}
					string id = string.Empty;
					indice++;
					for (int j = 0; j < nbCarId; j++)
					{
						id += murPrec[indice];
						indice++;
					}
					string attribs = string.Empty;
					if(indice != murPrec.Length)
					{
						attribs = FonctionsUtiles.getLast(murPrec, indice);
					}
					for (int j = 0; j < tailleMap.getX() / 8; j++)
					{
						for (int k = 0; k < tailleMap.getZ() / 8; k++)
						{
							
							// Each generated wall is centred in its 8-unit cell: cell j=2 with
							// posX=1 gives x=19, y=11. Walls are stored in absolute text form, so
							// no previous position is added when they are parsed.
							allMur[indMurT] = id + "-[" + (j * 8 + 3).ToString() + "," + (int.Parse(posX) * 8 + 3).ToString() + "," + (k * 8 + 3).ToString() + "]" + attribs;
							indMurT++;
						}
					}
				}
				// The extra slot holds "F" past nbMurT, and only the first nbMurT entries are
				// copied into tableau.
				allMur [nbMurT] = "F";
			}
			string[] allToL = new string[1];
			int nbToLT = 0;
			//On lit les toiles.
			sr.ReadLine();
			sr.ReadLine();
			sr.ReadLine();
			ligne = sr.ReadLine();
			if (ligne != string.Empty)
			{
				toL = true;
				nbToLT = FonctionsUtiles.nombreDans(';', ligne);
				// The last segment after the final ';' is split off but never copied, because
				// nbToLT counts separators, not segments.
				allToL = FonctionsUtiles.couper(ligne, ';', nbToLT + 1);
			}
			//On lit les cubes.
			string[] allCub = new string[1];
			int nbCubT = 0;
			sr.ReadLine();
			sr.ReadLine();
			sr.ReadLine();
			ligne = sr.ReadLine();
			// The reader is closed once the cube line is read, or when an exception leaves the
			// constructor.
			sr.Close();
			sr.Dispose();
			if(ligne != string.Empty)
			{
				cub = true;
				nbCubT = FonctionsUtiles.nombreDans(';', ligne);
				allCub = FonctionsUtiles.couper(ligne, ';', nbCubT + 1);
			}
			//On remplit le tableau.
			if(!toL && !cub && !murs)
			{
				// With no walls, sheets or cubes, tableau stays null. getNombreEL and isIn check
				// contient, but getElement does not.
				contient = false;
			}else
			{
				tableau = new IdPosStringCompl[nbMurT + nbToLT + nbCubT];
				if(murs)
				{
					for(int i = 0; i < nbMurT; i++)
					{
						tableau[i] = new IdPosStringCompl(allMur[i], new MyVectInt(0,0,0), string.Empty, string.Empty);
					}
				}
				if(toL)
				{
					MyVectInt p = new MyVectInt(0, 0, 0);
					MyVectInt prec = new MyVectInt(0, 0, 0);
					string attP = string.Empty;
					string idP = string.Empty;
					for(int i = 0; i < nbToLT; i++)
					{
						// "s" repeats the previous sheet one step further in z. Other sheet
						// entries are offsets from prec, the last non-"s" sheet, so a run of "s"
						// entries does not move the base of the next offset.
						if(allToL[i] == "s")
						{
							tableau[i + nbMurT] = new IdPosStringCompl (allToL[i], p, attP, idP);
						} else
						{
							p = new MyVectInt(prec.getX(), prec.getY(), prec.getZ());
							tableau[i + nbMurT] = new IdPosStringCompl (allToL[i], p, attP, idP);
							prec = new MyVectInt(tableau[i + nbMurT].getPosInt().getX(), tableau[i + nbMurT].getPosInt().getY(), tableau[i + nbMurT].getPosInt().getZ());
						}
						p = new MyVectInt(tableau[i + nbMurT].getPosInt().getX(), tableau[i + nbMurT].getPosInt().getY(), tableau[i + nbMurT].getPosInt().getZ());
						attP = tableau[i + nbMurT].getAttribs(); idP = tableau[i + nbMurT].getId();
					}
				}
				if(cub)
				{
					MyVectInt p = new MyVectInt(0, 0, 0);
					for(int i = 0; i < nbCubT; i++)
					{
						// Every cube after the first is an offset from the cube before it. The
						// walls and sheets do not affect the cubes' positions.
						tableau[i + nbMurT + nbToLT] = new IdPosStringCompl (allCub[i], p, string.Empty, string.Empty);
						p = new MyVectInt(tableau[i + nbMurT + nbToLT].getPosInt().getX(), tableau[i + nbMurT + nbToLT].getPosInt().getY(), tableau[i + nbMurT + nbToLT].getPosInt().getZ());
					}
				}
			}
		}
		//fonction pour récupérer un élément du tableau.
		public IdPosStringCompl getElement(int index)
		{
			return tableau[index];
		}

		public int getNombreEL()
		{
			if(contient)
			{
				return tableau.Length;
			}else
			{
				return 0;
			}
		}

		public bool isIn(IdPosStringCompl el)
		{
			if(!contient)
			{
				return false;
			}
			//Si el est dans la map, on retourne true.
			for(int i = 0; i < tableau.Length; i++)
			{
				// An element counts as present only if id, attributes and all three coordinates
				// match exactly. Rotation is not stored, so it is ignored.
				if((tableau[i].getId() == el.getId()) && (tableau[i].getAttribs() == el.getAttribs()) && (tableau[i].getPosInt().getX() == el.getPosInt().getX()) && (tableau[i].getPosInt().getY() == el.getPosInt().getY()) && (tableau[i].getPosInt().getZ() == el.getPosInt().getZ()))
				{
					return true;
				}
			}
			//Sinon on retourne false.
			return false;
		}
	}
}
