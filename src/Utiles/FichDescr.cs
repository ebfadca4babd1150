/*
 * Loads an object's description from a line-based text file in the resources folder and then
 * answers placement queries against it. The constructor reads the file in a fixed order: a name, a
 * flag that marks a normal cube, then the size and the rotation system. After that come one block
 * per related object id (six face lists with positions and rotations, a B list, optional object
 * relations), then groups, customisation flags and group relations. A normal cube reads its
 * relation blocks from cn.txt instead of from its own file. The results are kept in parallel id
 * and value arrays with separate counters, which the ParRapp and get methods search linearly.
 * getPosAglo, getPosRelationMG and getPosRelationMO turn a click on one face into a chosen
 * position and rotation, using those lists and the rotation system read at load time.
 */
using System.IO ;
using UnityEngine ;

namespace Utiles
{
	/// <summary>
	/// Only the constructor assigns the fields. Queries later read them, although getPosAglo calls
	/// setOrientToNormal on a face list that it reaches through listesA.
	/// </summary>
	public class FichDescr
	{

		/// <summary>
		/// True only when the third line of the file is exactly "cube normal". It decides whether
		/// the relation blocks come from this file or from cn.txt.
		/// </summary>
		private bool isCN ;

		/// <summary>
		/// Read from the fourth line of the file, or fixed at (8,8,8) for a normal cube.
		/// </summary>
		private MyVectInt dimensions ;

		/// <summary>
		/// Size of every per-object array (A lists, B lists, object relations). A file with more
		/// entries than this makes the next indexed store throw IndexOutOfRangeException.
		/// </summary>
		public int limite = FonctionsUtiles.obtenirMaxPosRelLAB () ;
		/// <summary>
		/// Size of the group arrays and of rmg. It bounds the number of groups that have an A list
		/// in the same way limite bounds objects.
		/// </summary>
		private int limiteGroupes = FonctionsUtiles.obtenirMaxGroupesRel () ;

		/// <summary>
		/// Read from the line after dimensions, or fixed at (4,4,4) for a normal cube.
		/// </summary>
		private MyVectInt posCubeGravite ;

		/// <summary>
		/// Ends up holding the second line of the file, because the constructor reads two lines
		/// into it and the second one overwrites the first.
		/// </summary>
		private string nom = string.Empty ;




		/// <summary>
		/// Parallel to listesA: the id at index i owns the face lists at index i. Only the first
		/// nObjetsA slots are filled.
		/// </summary>
		private string[] idAyantListeA ;
		private SuperListe[] listesA ;
		private int nObjetsA ;
	
		/// <summary>
		/// Parallel to listesB, filled up to nObjetsB. An object can appear here without appearing
		/// in idAyantListeA, and the reverse.
		/// </summary>
		private string[] idAyantListeB ;
		private Liste[] listesB ;
		private int nObjetsB ;

		/// <summary>
		/// Parallel to groupeAyantA. Both arrays are filled only for groups whose type line is not
		/// "LA - vide", and nGroupesAyantA counts them.
		/// </summary>
		private ListeAssociee[] listesAGroupes ;
		private Groupe[] groupeAyantA ;
		private int nGroupesAyantA ;

		/// <summary>
		/// Filled in the same order as groupeAyantA, so rmg[i] is the relation of the i-th group
		/// that has an A list.
		/// </summary>
		private RelationsMG[] rmg ;


		/// <summary>
		/// Its type string ("inexistant", "normal" or "personnalise") decides which rotation names
		/// the loader stores and whether queries convert the chosen names.
		/// </summary>
		private SysRot systemeDeRotation ;

		/// <summary>
		/// Parallel to rmo, filled up to nObjRmo. Lookups map normal-cube ids to "cn" before they
		/// search.
		/// </summary>
		private string[] idAyantRmo ;
		private RelationsMO[] rmo ;
		private int nObjRmo ;







		//	Personalisation

		private bool coloriable ;
		/// <summary>
		/// Set only when the matching flag line reads "texturable"; lesTextures then holds the line
		/// after it.
		/// </summary>
		private bool etexturable ;
		private bool special ;

		/// <summary>
		/// Both strings stay null unless the file sets the matching flag.
		/// </summary>
		private string couleurs ;
		private string lesTextures ;

		/// <summary>
		/// Stays 0 unless the file marks the object "special", in which case the next line is
		/// parsed with int.Parse.
		/// </summary>
		private int numSpecialite ;






		/// <summary>
		/// Parses the whole descriptor in one pass. The order of the ReadLine calls is the file
		/// format, so adding, dropping or reordering one read shifts every field after it. Marker
		/// lines are compared exactly, including the spaces around each dash.
		/// </summary>
		public FichDescr (string id)
		{
			using StreamReader fichier = new StreamReader (sydenor.SceneMgr.getRessourcesFolder () + id + ".txt") ;
			// The first line is read and then overwritten, so only the second line is kept.
			for (int i = 1 ; i <= 2 ; i++) {
				nom = fichier.ReadLine () ;
			}
			string texte = string.Empty ;

			texte = fichier.ReadLine () ;
			// Any other text, including null at end of file, selects the branch that reads its
			// size, rotation system and relations from this file.
			if (texte == "cube normal") {
				isCN = true ;
			} else {
				isCN = false ;
			}
			if (!isCN) {
				dimensions = new MyVectInt (fichier.ReadLine ()) ;
				posCubeGravite = new MyVectInt (fichier.ReadLine ()) ;





				// The rotation line: "inexistant" and "normal" get a one-slot array that stays
				// empty. Any other text means a count line follows with that many custom rotation
				// lines, and the system is then typed "personnalise" whatever the first line said.
				texte = fichier.ReadLine () ;
				if (texte == "inexistant") {
					string[] rots = new string[1] ;
					systemeDeRotation = new SysRot (texte, rots) ;
				} else if (texte == "normal") {
					string[] rots = new string[1] ;
					systemeDeRotation = new SysRot (texte, rots) ;
				} else {
					// int.Parse throws if the count line is not an integer; the file is still
					// closed on that path.
					int taille = int.Parse (fichier.ReadLine ()) ;
					string[] personalises = new string[taille] ;
					for (int i = 0 ; i < personalises.Length ; i++) {
						personalises [i] = fichier.ReadLine () ;
					}
					systemeDeRotation = new SysRot ("personnalise", personalises) ;
				}







				// The counters nObjetsA, nObjetsB and nGroupesAyantA start at the field default of
				// 0, and each one is used as the next free index.
				idAyantListeA = new string[limite] ;
				idAyantListeB = new string[limite] ;

				listesA = new SuperListe[limite] ;
				listesB = new Liste[limite] ;
			
				idAyantRmo = new string[limite] ;
				rmo = new RelationsMO[limite] ;
				nObjRmo = 0 ;

				// The first id is read before the loop. Each later id comes from the terminator
				// read at the end of the previous pass, which holds either Oui/Non or the next
				// object's id.
				texte = fichier.ReadLine () ;
				bool continuer = true ;
				while (continuer) {
				
					string idCourant = texte ;
					string typeLA = fichier.ReadLine () ;
				
					// An A block is: the type line, one skipped line, six faces in the fixed order
					// haut, bas, gauche, droite, devant, derriere, and a closing line that is
					// skipped at the end.
					if (typeLA != "LA - vide") {
					
						idAyantListeA [nObjetsA] = idCourant ;
						fichier.ReadLine () ;
					
						texte = fichier.ReadLine () ;
						ListeAssociee haut ;
						// A face is either its "- vide" marker or two lines, integer positions
						// then float vectors. The count given to getLast equals the length of the
						// label, 7 for "Haut - ", and the same count is used on both lines.
						if (texte == "Haut - vide") {
							haut = new ListeAssociee (false) ;
						} else {
							string stringHaut = FonctionsUtiles.getLast (texte, 7) ;
							texte = fichier.ReadLine () ; 
							string stringvHaut = FonctionsUtiles.getLast (texte, 7) ;
							// The "inexistant" test comes before the "inscrites" one, so an object
							// without a rotation system gets empty names even when its block lists
							// rotations. Otherwise inscribed rotations come from ListeAndRot, and
							// failing that every position gets one face-wide name.
							if (systemeDeRotation.getTypeSr () == "inexistant") {
								haut = new ListeAssociee (new Liste (stringHaut), new ListeVect3 (stringvHaut)) ;
								string[] rots = new string[haut.getTaille ()] ;
								for (int i = 0 ; i < haut.getTaille () ; i++) {
									rots [i] = string.Empty ;
								}
								haut.setListeRot (rots) ;
							} else if (typeLA == "LA - rotations inscrites") {
								ListeAndRot lar = new ListeAndRot (stringHaut) ;
								haut = new ListeAssociee (lar.getListe (), new ListeVect3 (stringvHaut)) ;
								haut.setListeRot (lar.getListeString ()) ;
							} else {
								haut = new ListeAssociee (new Liste (stringHaut), new ListeVect3 (stringvHaut)) ;
								// Default face names: "normal" systems use RH here (then RB, RG,
								// RD, RDev, RDer for the other faces), while custom systems use R0
								// through R5 in the same face order.
								if (systemeDeRotation.getTypeSr () == "normal") {
									string[] rots = new string[haut.getTaille ()] ;
									for (int i = 0 ; i < haut.getTaille () ; i++) {
										rots [i] = "RH" ;
									}
									haut.setListeRot (rots) ;
								} else {
									string[] rots = new string[haut.getTaille ()] ;
									for (int i = 0 ; i < haut.getTaille () ; i++) {
										rots [i] = "R0" ;
									}
									haut.setListeRot (rots) ;
								}
							}
						}
					
					
						texte = fichier.ReadLine () ;
						ListeAssociee bas ;
						if (texte == "Bas - vide") {
							bas = new ListeAssociee (false) ;
						} else {
							// Same two-line shape as haut, with a count of 6 matching "Bas - ".
							// The default names are RB or R1.
							string stringBas = FonctionsUtiles.getLast (texte, 6) ;
							texte = fichier.ReadLine () ; 
							string stringvBas = FonctionsUtiles.getLast (texte, 6) ;
							if (systemeDeRotation.getTypeSr () == "inexistant") {
								bas = new ListeAssociee (new Liste (stringBas), new ListeVect3 (stringvBas)) ;
								string[] rots = new string[bas.getTaille ()] ;
								for (int i = 0 ; i < bas.getTaille () ; i++) {
									rots [i] = string.Empty ;
								}
								bas.setListeRot (rots) ;
							} else if (typeLA == "LA - rotations inscrites") {
								ListeAndRot lar = new ListeAndRot (stringBas) ;
								bas = new ListeAssociee (lar.getListe (), new ListeVect3 (stringvBas)) ;
								bas.setListeRot (lar.getListeString ()) ;
							} else {
								bas = new ListeAssociee (new Liste (stringBas), new ListeVect3 (stringvBas)) ;
								if (systemeDeRotation.getTypeSr () == "normal") {
									string[] rots = new string[bas.getTaille ()] ;
									for (int i = 0 ; i < bas.getTaille () ; i++) {
										rots [i] = "RB" ;
									}
									bas.setListeRot (rots) ;
								} else {
									string[] rots = new string[bas.getTaille ()] ;
									for (int i = 0 ; i < bas.getTaille () ; i++) {
										rots [i] = "R1" ;
									}
									bas.setListeRot (rots) ;
								}
							}
						}
					
						texte = fichier.ReadLine () ;
						ListeAssociee gauche ;
						if (texte == "Gauche - vide") {
							gauche = new ListeAssociee (false) ;
						} else {
							// The count 9 matches "Gauche - ". The default names are RG or R2.
							string stringGauche = FonctionsUtiles.getLast (texte, 9) ;
							texte = fichier.ReadLine () ; 
							string stringvGauche = FonctionsUtiles.getLast (texte, 9) ;
							if (systemeDeRotation.getTypeSr () == "inexistant") {
								gauche = new ListeAssociee (new Liste (stringGauche), new ListeVect3 (stringvGauche)) ;
								string[] rots = new string[gauche.getTaille ()] ;
								for (int i = 0 ; i < gauche.getTaille () ; i++) {
									rots [i] = string.Empty ;
								}
								gauche.setListeRot (rots) ;
							} else if (typeLA == "LA - rotations inscrites") {
								ListeAndRot lar = new ListeAndRot (stringGauche) ;
								gauche = new ListeAssociee (lar.getListe (), new ListeVect3 (stringvGauche)) ;
								gauche.setListeRot (lar.getListeString ()) ;
							} else {
								gauche = new ListeAssociee (new Liste (stringGauche), new ListeVect3 (stringvGauche)) ;
								if (systemeDeRotation.getTypeSr () == "normal") {
									string[] rots = new string[gauche.getTaille ()] ;
									for (int i = 0 ; i < gauche.getTaille () ; i++) {
										rots [i] = "RG" ;
									}
									gauche.setListeRot (rots) ;
								} else {
									string[] rots = new string[gauche.getTaille ()] ;
									for (int i = 0 ; i < gauche.getTaille () ; i++) {
										rots [i] = "R2" ;
									}
									gauche.setListeRot (rots) ;
								}
							}
						}
					
						texte = fichier.ReadLine () ;
						ListeAssociee droite ;
						if (texte == "Droite - vide") {
							droite = new ListeAssociee (false) ;
						} else {
							// "Droite - " is also nine characters. The default names are RD or R3.
							string stringDroite = FonctionsUtiles.getLast (texte, 9) ;
							texte = fichier.ReadLine () ; 
							string stringvDroite = FonctionsUtiles.getLast (texte, 9) ;
							if (systemeDeRotation.getTypeSr () == "inexistant") {
								droite = new ListeAssociee (new Liste (stringDroite), new ListeVect3 (stringvDroite)) ;
								string[] rots = new string[droite.getTaille ()] ;
								for (int i = 0 ; i < droite.getTaille () ; i++) {
									rots [i] = string.Empty ;
								}
								droite.setListeRot (rots) ;
							} else if (typeLA == "LA - rotations inscrites") {
								ListeAndRot lar = new ListeAndRot (stringDroite) ;
								droite = new ListeAssociee (lar.getListe (), new ListeVect3 (stringvDroite)) ;
								droite.setListeRot (lar.getListeString ()) ;
							} else {
								droite = new ListeAssociee (new Liste (stringDroite), new ListeVect3 (stringvDroite)) ;
								if (systemeDeRotation.getTypeSr () == "normal") {
									string[] rots = new string[droite.getTaille ()] ;
									for (int i = 0 ; i < droite.getTaille () ; i++) {
										rots [i] = "RD" ;
									}
									droite.setListeRot (rots) ;
								} else {
									string[] rots = new string[droite.getTaille ()] ;
									for (int i = 0 ; i < droite.getTaille () ; i++) {
										rots [i] = "R3" ;
									}
									droite.setListeRot (rots) ;
								}
							}
						}
					
						texte = fichier.ReadLine () ;
						ListeAssociee devant ;
						if (texte == "Devant - vide") {
							devant = new ListeAssociee (false) ;
						} else {
							// "Devant - " is nine characters. The default names are RDev or R4.
							string stringDevant = FonctionsUtiles.getLast (texte, 9) ;
							texte = fichier.ReadLine () ; 
							string stringvDevant = FonctionsUtiles.getLast (texte, 9) ;
							if (systemeDeRotation.getTypeSr () == "inexistant") {
								devant = new ListeAssociee (new Liste (stringDevant), new ListeVect3 (stringvDevant)) ;
								string[] rots = new string[devant.getTaille ()] ;
								for (int i = 0 ; i < devant.getTaille () ; i++) {
									rots [i] = string.Empty ;
								}
								devant.setListeRot (rots) ;
							} else if (typeLA == "LA - rotations inscrites") {
								ListeAndRot lar = new ListeAndRot (stringDevant) ;
								devant = new ListeAssociee (lar.getListe (), new ListeVect3 (stringvDevant)) ;
								devant.setListeRot (lar.getListeString ()) ;
							} else {
								devant = new ListeAssociee (new Liste (stringDevant), new ListeVect3 (stringvDevant)) ;
								if (systemeDeRotation.getTypeSr () == "normal") {
									string[] rots = new string[devant.getTaille ()] ;
									for (int i = 0 ; i < devant.getTaille () ; i++) {
										rots [i] = "RDev" ;
									}
									devant.setListeRot (rots) ;
								} else {
									string[] rots = new string[devant.getTaille ()] ;
									for (int i = 0 ; i < devant.getTaille () ; i++) {
										rots [i] = "R4" ;
									}
									devant.setListeRot (rots) ;
								}
							}
						}
					
						texte = fichier.ReadLine () ;
						ListeAssociee derriere ;
						if (texte == "Derriere - vide") {
							derriere = new ListeAssociee (false) ;
						} else {
							// "Derriere - " is eleven characters. The default names are RDer or
							// R5.
							string stringDerriere = FonctionsUtiles.getLast (texte, 11) ;
							texte = fichier.ReadLine () ; 
							string stringvDerriere = FonctionsUtiles.getLast (texte, 11) ;
							if (systemeDeRotation.getTypeSr () == "inexistant") {
								derriere = new ListeAssociee (new Liste (stringDerriere), new ListeVect3 (stringvDerriere)) ;
								string[] rots = new string[derriere.getTaille ()] ;
								for (int i = 0 ; i < derriere.getTaille () ; i++) {
									rots [i] = string.Empty ;
								}
								derriere.setListeRot (rots) ;
							} else if (typeLA == "LA - rotations inscrites") {
								ListeAndRot lar = new ListeAndRot (stringDerriere) ;
								derriere = new ListeAssociee (lar.getListe (), new ListeVect3 (stringvDerriere)) ;
								derriere.setListeRot (lar.getListeString ()) ;
							} else {
								derriere = new ListeAssociee (new Liste (stringDerriere), new ListeVect3 (stringvDerriere)) ;
								if (systemeDeRotation.getTypeSr () == "normal") {
									string[] rots = new string[derriere.getTaille ()] ;
									for (int i = 0 ; i < derriere.getTaille () ; i++) {
										rots [i] = "RDer" ;
									}
									derriere.setListeRot (rots) ;
								} else {
									string[] rots = new string[derriere.getTaille ()] ;
									for (int i = 0 ; i < derriere.getTaille () ; i++) {
										rots [i] = "R5" ;
									}
									derriere.setListeRot (rots) ;
								}
							}
						}
					
						// Stored at the same index where the id was written above, then counted.
						// The following ReadLine skips the block's closing line.
						listesA [nObjetsA] = new SuperListe (haut, bas, gauche, droite, devant, derriere) ;
                        nObjetsA++;
						fichier.ReadLine () ;
					}
				
				
					// The LB line is read for every object, whether or not it had an A block.
					texte = fichier.ReadLine () ;
					if (texte != "LB - vide") {
					
						idAyantListeB [nObjetsB] = idCourant ;
					
						// The B list is taken from the other object's descriptor and negated
						// component by component, so a stored (1,0,-2) becomes (-1,0,2). A current
						// id of "cn" loads descriptor "00" instead.
						if (texte == "LB - inverse") {
							FichDescrSimple fichInv ;
							if (idCourant == "cn") {
								fichInv = new FichDescrSimple ("00") ;
							} else {
								fichInv = new FichDescrSimple (idCourant) ;
							}
						
							// Asks the other descriptor for its B list keyed by this file's id,
							// which means the two files must refer to each other.
							Liste listInv = fichInv.getListeB (id) ;
							string texteListe = "L=C{" ;
							for (int i = 0 ; i < listInv.getTaille () ; i++) {
								MyVectInt vInt = listInv.getElement (i) ;
								texteListe += "(" + (-1 * vInt.getX ()).ToString () + "," + (-1 * vInt.getY ()).ToString () + "," + (-1 * vInt.getZ ()).ToString () + ")" ;
								texteListe += "," ;
							}
							// Each tuple is followed by a comma, so the text ends with one when
							// EnleverFin is applied. If the other list is empty, the text is just
							// "L=C{".
							texteListe = FonctionsUtiles.EnleverFin (texteListe) ;
						
							listesB [nObjetsB] = new Liste (texteListe) ;
                            nObjetsB++;
                        } else { 
                            // Skips one line, then reads the content line. That line either starts
                            // with 'p' for the beam form or is the first of six face lines.
                            fichier.ReadLine () ;
                            texte = fichier.ReadLine () ;
                            // A line starting with 'p' lists (start)(extent) pairs. nPoutres is half the
                            // number of ')' characters, which is one per pair.
                            if (texte [0] == 'p') {
                                // The offsets assume a fixed layout. The first start vector is
                                // read from index 9 on, +3 steps from a start tuple's ')' to the
                                // first character of its extent, and +5 followed by the loop's +1
                                // reaches the next start. The line must have at least one
                                // character for the 'p' test.
                                int indexLire = 8;
                                char lu = texte [indexLire];
                                int nPoutres = FonctionsUtiles.nombreDans (')', texte) / 2;
                                MyVectInt[] tableauDep = new MyVectInt[nPoutres];
                                MyVectInt[] tableauEtendue = new MyVectInt[nPoutres];
                                int total = 0;
                                for (int i = 0; i < nPoutres; i++) {
                                    indexLire++;
                                    lu = texte [indexLire];
                                    string stringDep = string.Empty;
                                    while (lu != ')') {
                                        stringDep = stringDep + lu;
                                        indexLire++;
                                        lu = texte [indexLire];
                                    }
                                    indexLire += 3;
                                    lu = texte [indexLire];
                                    string stringEtendue = string.Empty;
                                    while (lu != ')') {
                                        stringEtendue = stringEtendue + lu;
                                        indexLire++;
                                        lu = texte [indexLire];
                                    }
                                    indexLire += 5;
                                    if (indexLire < nPoutres) {
                                        lu = texte [indexLire];
                                    }
                                    MyVectInt vDep = new MyVectInt (stringDep);
                                    MyVectInt vEtendue = new MyVectInt (stringEtendue);
                                    tableauDep [i] = vDep;
                                    tableauEtendue [i] = vEtendue;
                                    // Each extent should have exactly one zero component, and the
                                    // number of cells is the product of the other two. For example
                                    // (0,2,3) adds 6 and (4,0,1) adds 4. An extent with no zero
                                    // component adds nothing here and expands to nothing below.
                                    if (vEtendue.getX () == 0) {
                                        total += vEtendue.getY () * vEtendue.getZ ();
                                    } else if (vEtendue.getY () == 0) {
                                        total += vEtendue.getX () * vEtendue.getZ ();
                                    } else if (vEtendue.getZ () == 0) {
                                        total += vEtendue.getX () * vEtendue.getY ();
                                    }
                                }
                                // The total computed above is passed to the Liste constructor
                                // before any cells are added with ajouter.
                                listesB [nObjetsB] = new Liste (total);
                                // Expands each beam into the integer cells of its plane. Start
                                // (2,1,0) with extent (0,2,3) keeps x at 2 and runs y over 1..2
                                // and z over 0..2, giving six cells added y-major.
                                for (int p = 0; p < nPoutres; p++) {
                                    if (tableauEtendue [p].getX () == 0) {
                                        for (int y = 0; y < tableauEtendue [p].getY (); y++) {
                                            for (int z = 0; z < tableauEtendue [p].getZ (); z++) {
                                                MyVectInt vInt = new MyVectInt (tableauDep [p].getX (), tableauDep [p].getY () + y, tableauDep [p].getZ () + z);
                                                listesB [nObjetsB].ajouter (vInt);
                                            }
                                        }
                                    } else if (tableauEtendue [p].getY () == 0) {
                                        for (int x = 0; x < tableauEtendue [p].getX (); x++) {
                                            for (int z = 0; z < tableauEtendue [p].getZ (); z++) {
                                                MyVectInt vInt = new MyVectInt (tableauDep [p].getX () + x, tableauDep [p].getY (), tableauDep [p].getZ () + z);
                                                listesB [nObjetsB].ajouter (vInt);
                                            }
                                        }
                                    } else if (tableauEtendue [p].getZ () == 0) {
                                        for (int x = 0; x < tableauEtendue [p].getX (); x++) {
                                            for (int y = 0; y < tableauEtendue [p].getY (); y++) {
                                                MyVectInt vInt = new MyVectInt (tableauDep [p].getX () + x, tableauDep [p].getY () + y, tableauDep [p].getZ ());
                                                listesB [nObjetsB].ajouter (vInt);
                                            }
                                        }
                                    }
                                }

                                // Counted only after the beam list is complete. The closing line
                                // of the block is then skipped.
                                nObjetsB++;
                                fichier.ReadLine ();
                            } else {                            
							
								// Six face lines with the same labels and prefix lengths as in the
								// A block, but with integer positions only and no vector lines.
								Liste haut ;
								if (texte == "Haut - vide") {
									haut = new Liste (false) ;
								} else {
									string stringHaut = FonctionsUtiles.getLast (texte, 7) ;
									haut = new Liste (stringHaut) ;
								}
							
								texte = fichier.ReadLine () ;
								Liste bas ;
								if (texte == "Bas - vide") {
									bas = new Liste (false) ;
								} else {
									string stringBas = FonctionsUtiles.getLast (texte, 6) ;
									bas = new Liste (stringBas) ;
								}
							
								texte = fichier.ReadLine () ;
								Liste gauche ;
								if (texte == "Gauche - vide") {
									gauche = new Liste (false) ;
								} else {
									string stringGauche = FonctionsUtiles.getLast (texte, 9) ;
									gauche = new Liste (stringGauche) ;
								}
							
								texte = fichier.ReadLine () ;
								Liste droite ;
								if (texte == "Droite - vide") {
									droite = new Liste (false) ;
								} else {
									string stringDroite = FonctionsUtiles.getLast (texte, 9) ;
									droite = new Liste (stringDroite) ;
								}
							
								texte = fichier.ReadLine () ;
								Liste devant ;
								if (texte == "Devant - vide") {
									devant = new Liste (false) ;
								} else {
									string stringDevant = FonctionsUtiles.getLast (texte, 9) ;
									devant = new Liste (stringDevant) ;
								}
							
								texte = fichier.ReadLine () ;
								Liste derriere ;
								if (texte == "Derriere - vide") {
									derriere = new Liste (false) ;
								} else {
									string stringDerriere = FonctionsUtiles.getLast (texte, 11) ;
									derriere = new Liste (stringDerriere) ;
								}
							
								SuperListeEnt aAjouter = new SuperListeEnt (haut, bas, gauche, droite, devant, derriere) ;
							
								// ConvToListe flattens the six faces into one Liste, stored at the
								// same index as idAyantListeB.
								listesB [nObjetsB] = FonctionsUtiles.ConvToListe (aAjouter) ;
                                nObjetsB++;
							
							
								fichier.ReadLine () ;
                            }
						}
					}
					// "Non" means no object relation. Any other text is handed to RelationsMO, and
					// its id is recorded at the same index.
					texte = fichier.ReadLine () ;
					if (texte != "Non") {
						idAyantRmo [nObjRmo] = idCourant ;
						rmo [nObjRmo] = new RelationsMO (texte) ;
						nObjRmo++;
					}	
				
					// "Oui" or "Non" ends the object loop and stays in texte for the group check
					// below. Any other text becomes idCourant on the next pass.
					texte = fichier.ReadLine () ;
					if (texte == "Oui" || texte == "Non") {
						continuer = false ;
					}
				}


                // Allocated even when there are no groups. getGroupeLA with an index under
                // limiteGroupes but at or past the count therefore returns null instead of
                // throwing.
                groupeAyantA = new Groupe[limiteGroupes];
				listesAGroupes = new ListeAssociee[limiteGroupes] ;
				// Groups are read only when the terminator was "Oui". A count line follows, then
				// that many group blocks.
				if (texte == "Oui") {
				
				
					int NBGroupes = int.Parse (fichier.ReadLine ()) ;
				
					for (int numGroupe = 0 ; numGroupe < NBGroupes ; numGroupe++) {
					
						string idGroupe = fichier.ReadLine () ;
						string typeLA = fichier.ReadLine () ;
					
						// Unlike object faces, a group's two position lines are parsed whole, with
						// no label removed and no rotation names set. Each group block ends with
						// one more skipped line, read whether or not it had an A list.
						if (typeLA != "LA - vide") {
							groupeAyantA [nGroupesAyantA] = new Groupe (idGroupe) ;
						
							fichier.ReadLine () ;
						

							Liste lesPositionsEnt = new Liste (fichier.ReadLine ()) ;
							ListeVect3 lesPositionsVect = new ListeVect3 (fichier.ReadLine ()) ;


						
							listesAGroupes [nGroupesAyantA] = new ListeAssociee (lesPositionsEnt, lesPositionsVect) ;
                            nGroupesAyantA++;

							fichier.ReadLine () ;
						}
						fichier.ReadLine () ;
					}
				

				}
			


				// Each flag line is consumed whether or not it matches, and a value line follows
				// only on a match. The file therefore needs a line here even for an object that is
				// neither colourable nor texturable.
				if (fichier.ReadLine () == "coloriable") {
					coloriable = true ;
					couleurs = fichier.ReadLine () ;
				}
				if (fichier.ReadLine () == "texturable") {
					etexturable = true ;
					lesTextures = fichier.ReadLine () ;
				}
			


				// One line is skipped before the special flag.
				fichier.ReadLine () ;
				if (fichier.ReadLine () == "special") {
					special = true ;
					numSpecialite = int.Parse (fichier.ReadLine ()) ;
				}



                // Read only when at least one group has an A list: one header line, then for each
                // such group a skipped line and a relation line, in the order of groupeAyantA.
                rmg = new RelationsMG[limiteGroupes];
				if (nGroupesAyantA != 0) {
					fichier.ReadLine () ;
					for (int i = 0 ; i < nGroupesAyantA ; i++) {
						fichier.ReadLine () ;
						rmg [i] = new RelationsMG (fichier.ReadLine ()) ;
					}
				}
			
			} else {
				// A normal cube gets a fixed size and gravity position and an "inexistant"
				// rotation system. Its relations come from cn.txt, while its customisation lines
				// still come from its own file.
				dimensions = new MyVectInt (8, 8, 8) ;
				posCubeGravite = new MyVectInt (4, 4, 4) ;
			
			
				string[] rots = new string[1] ;
				systemeDeRotation = new SysRot ("inexistant", rots) ;

			

			
				idAyantListeA = new string[limite] ;
				idAyantListeB = new string[limite] ;
			
				listesA = new SuperListe[limite] ;
				listesB = new Liste[limite] ;
			
				idAyantRmo = new string[limite] ;
				rmo = new RelationsMO[limite] ;
				nObjRmo = 0 ;
			
				using StreamReader fichierCN = new StreamReader (sydenor.SceneMgr.getRessourcesFolder () + "cn.txt") ;
				texte = fichierCN.ReadLine () ;
				bool continuer = true ;
				while (continuer) {
				
					string idCourant = texte ;
					string typeLA = fichierCN.ReadLine () ;
				
					if (typeLA != "LA - vide") {
					
						idAyantListeA [nObjetsA] = idCourant ;
						fichierCN.ReadLine () ;
					
						texte = fichierCN.ReadLine () ;
						ListeAssociee haut ;
						if (texte == "Haut - vide") {
							haut = new ListeAssociee (false) ;
						} else {
							string stringHaut = FonctionsUtiles.getLast (texte, 7) ;
						texte = fichierCN.ReadLine () ; 
							string stringvHaut = FonctionsUtiles.getLast (texte, 7) ;
							// This branch always builds an "inexistant" system, so every face here
							// takes the empty-name path. The inscribed and default-name paths are
							// kept with the same shape as above.
							if (systemeDeRotation.getTypeSr () == "inexistant") {
								haut = new ListeAssociee (new Liste (stringHaut), new ListeVect3 (stringvHaut)) ;
								string[] rotss = new string[haut.getTaille ()] ;
								for (int i = 0 ; i < haut.getTaille () ; i++) {
									rotss [i] = string.Empty ;
								}
								haut.setListeRot (rotss) ;
							} else if (typeLA == "LA - rotations inscrites") {
								ListeAndRot lar = new ListeAndRot (stringHaut) ;
								haut = new ListeAssociee (lar.getListe (), new ListeVect3 (stringvHaut)) ;
								haut.setListeRot (lar.getListeString ()) ;
							} else {
								haut = new ListeAssociee (new Liste (stringHaut), new ListeVect3 (stringvHaut)) ;
								if (systemeDeRotation.getTypeSr () == "normal") {
									string[] rotss = new string[haut.getTaille ()] ;
									for (int i = 0 ; i < haut.getTaille () ; i++) {
										rotss [i] = "RH" ;
									}
									haut.setListeRot (rotss) ;
								} else {
									string[] rotss = new string[haut.getTaille ()] ;
									for (int i = 0 ; i < haut.getTaille () ; i++) {
										rotss [i] = "R0" ;
									}
									haut.setListeRot (rotss) ;
								}
							}
						}
					
					
						texte = fichierCN.ReadLine () ;
						ListeAssociee bas ;
						if (texte == "Bas - vide") {
							bas = new ListeAssociee (false) ;
						} else {
							string stringBas = FonctionsUtiles.getLast (texte, 6) ;
						texte = fichierCN.ReadLine () ; 
							string stringvBas = FonctionsUtiles.getLast (texte, 6) ;
							if (systemeDeRotation.getTypeSr () == "inexistant") {
								bas = new ListeAssociee (new Liste (stringBas), new ListeVect3 (stringvBas)) ;
								string[] rotss = new string[bas.getTaille ()] ;
								for (int i = 0 ; i < bas.getTaille () ; i++) {
									rotss [i] = string.Empty ;
								}
								bas.setListeRot (rotss) ;
							} else if (typeLA == "LA - rotations inscrites") {
								ListeAndRot lar = new ListeAndRot (stringBas) ;
								bas = new ListeAssociee (lar.getListe (), new ListeVect3 (stringvBas)) ;
								bas.setListeRot (lar.getListeString ()) ;
							} else {
								bas = new ListeAssociee (new Liste (stringBas), new ListeVect3 (stringvBas)) ;
								if (systemeDeRotation.getTypeSr () == "normal") {
									string[] rotss = new string[bas.getTaille ()] ;
									for (int i = 0 ; i < bas.getTaille () ; i++) {
										rotss [i] = "RB" ;
									}
									bas.setListeRot (rotss) ;
								} else {
									string[] rotss = new string[bas.getTaille ()] ;
									for (int i = 0 ; i < bas.getTaille () ; i++) {
										rotss [i] = "R1" ;
									}
									bas.setListeRot (rotss) ;
								}
							}
						}
					
						texte = fichierCN.ReadLine () ;
						ListeAssociee gauche ;
						if (texte == "Gauche - vide") {
							gauche = new ListeAssociee (false) ;
						} else {
							string stringGauche = FonctionsUtiles.getLast (texte, 9) ;
						texte = fichierCN.ReadLine () ; 
							string stringvGauche = FonctionsUtiles.getLast (texte, 9) ;
							if (systemeDeRotation.getTypeSr () == "inexistant") {
								gauche = new ListeAssociee (new Liste (stringGauche), new ListeVect3 (stringvGauche)) ;
								string[] rotss = new string[gauche.getTaille ()] ;
								for (int i = 0 ; i < gauche.getTaille () ; i++) {
									rotss [i] = string.Empty ;
								}
								gauche.setListeRot (rotss) ;
							} else if (typeLA == "LA - rotations inscrites") {
								ListeAndRot lar = new ListeAndRot (stringGauche) ;
								gauche = new ListeAssociee (lar.getListe (), new ListeVect3 (stringvGauche)) ;
								gauche.setListeRot (lar.getListeString ()) ;
							} else {
								gauche = new ListeAssociee (new Liste (stringGauche), new ListeVect3 (stringvGauche)) ;
								if (systemeDeRotation.getTypeSr () == "normal") {
									string[] rotss = new string[gauche.getTaille ()] ;
									for (int i = 0 ; i < gauche.getTaille () ; i++) {
										rotss [i] = "RG" ;
									}
									gauche.setListeRot (rotss) ;
								} else {
									string[] rotss = new string[gauche.getTaille ()] ;
									for (int i = 0 ; i < gauche.getTaille () ; i++) {
										rotss [i] = "R2" ;
									}
									gauche.setListeRot (rotss) ;
								}
							}
						}
					
						texte = fichierCN.ReadLine () ;
						ListeAssociee droite ;
						if (texte == "Droite - vide") {
							droite = new ListeAssociee (false) ;
						} else {
							string stringDroite = FonctionsUtiles.getLast (texte, 9) ;
						texte = fichierCN.ReadLine () ; 
							string stringvDroite = FonctionsUtiles.getLast (texte, 9) ;
							if (systemeDeRotation.getTypeSr () == "inexistant") {
								droite = new ListeAssociee (new Liste (stringDroite), new ListeVect3 (stringvDroite)) ;
								string[] rotss = new string[droite.getTaille ()] ;
								for (int i = 0 ; i < droite.getTaille () ; i++) {
									rotss [i] = string.Empty ;
								}
								droite.setListeRot (rotss) ;
							} else if (typeLA == "LA - rotations inscrites") {
								ListeAndRot lar = new ListeAndRot (stringDroite) ;
								droite = new ListeAssociee (lar.getListe (), new ListeVect3 (stringvDroite)) ;
								droite.setListeRot (lar.getListeString ()) ;
							} else {
								droite = new ListeAssociee (new Liste (stringDroite), new ListeVect3 (stringvDroite)) ;
								if (systemeDeRotation.getTypeSr () == "normal") {
									string[] rotss = new string[droite.getTaille ()] ;
									for (int i = 0 ; i < droite.getTaille () ; i++) {
										rotss [i] = "RD" ;
									}
									droite.setListeRot (rotss) ;
								} else {
									string[] rotss = new string[droite.getTaille ()] ;
									for (int i = 0 ; i < droite.getTaille () ; i++) {
										rotss [i] = "R3" ;
									}
									droite.setListeRot (rotss) ;
								}
							}
						}
					
						texte = fichierCN.ReadLine () ;
						ListeAssociee devant ;
						if (texte == "Devant - vide") {
							devant = new ListeAssociee (false) ;
						} else {
							string stringDevant = FonctionsUtiles.getLast (texte, 9) ;
						texte = fichierCN.ReadLine () ; 
							string stringvDevant = FonctionsUtiles.getLast (texte, 9) ;
							if (systemeDeRotation.getTypeSr () == "inexistant") {
								devant = new ListeAssociee (new Liste (stringDevant), new ListeVect3 (stringvDevant)) ;
								string[] rotss = new string[devant.getTaille ()] ;
								for (int i = 0 ; i < devant.getTaille () ; i++) {
									rotss [i] = string.Empty ;
								}
								devant.setListeRot (rotss) ;
							} else if (typeLA == "LA - rotations inscrites") {
								ListeAndRot lar = new ListeAndRot (stringDevant) ;
								devant = new ListeAssociee (lar.getListe (), new ListeVect3 (stringvDevant)) ;
								devant.setListeRot (lar.getListeString ()) ;
							} else {
								devant = new ListeAssociee (new Liste (stringDevant), new ListeVect3 (stringvDevant)) ;
								if (systemeDeRotation.getTypeSr () == "normal") {
									string[] rotss = new string[devant.getTaille ()] ;
									for (int i = 0 ; i < devant.getTaille () ; i++) {
										rotss [i] = "RDev" ;
									}
									devant.setListeRot (rotss) ;
								} else {
									string[] rotss = new string[devant.getTaille ()] ;
									for (int i = 0 ; i < devant.getTaille () ; i++) {
										rotss [i] = "R4" ;
									}
									devant.setListeRot (rotss) ;
								}
							}
						}
					
						texte = fichierCN.ReadLine () ;
						ListeAssociee derriere ;
						if (texte == "Derriere - vide") {
							derriere = new ListeAssociee (false) ;
						} else {
							string stringDerriere = FonctionsUtiles.getLast (texte, 11) ;
						texte = fichierCN.ReadLine () ; 
							string stringvDerriere = FonctionsUtiles.getLast (texte, 11) ;
							if (systemeDeRotation.getTypeSr () == "inexistant") {
								derriere = new ListeAssociee (new Liste (stringDerriere), new ListeVect3 (stringvDerriere)) ;
								string[] rotss = new string[derriere.getTaille ()] ;
								for (int i = 0 ; i < derriere.getTaille () ; i++) {
									rotss [i] = string.Empty ;
								}
								derriere.setListeRot (rotss) ;
							} else if (typeLA == "LA - rotations inscrites") {
								ListeAndRot lar = new ListeAndRot (stringDerriere) ;
								derriere = new ListeAssociee (lar.getListe (), new ListeVect3 (stringvDerriere)) ;
								derriere.setListeRot (lar.getListeString ()) ;
							} else {
								derriere = new ListeAssociee (new Liste (stringDerriere), new ListeVect3 (stringvDerriere)) ;
								if (systemeDeRotation.getTypeSr () == "normal") {
									string[] rotss = new string[derriere.getTaille ()] ;
									for (int i = 0 ; i < derriere.getTaille () ; i++) {
										rotss [i] = "RDer" ;
									}
									derriere.setListeRot (rotss) ;
								} else {
									string[] rotss = new string[derriere.getTaille ()] ;
									for (int i = 0 ; i < derriere.getTaille () ; i++) {
										rotss [i] = "R5" ;
									}
									derriere.setListeRot (rotss) ;
								}
							}
						}
					
						listesA [nObjetsA] = new SuperListe (haut, bas, gauche, droite, devant, derriere) ;
                        nObjetsA++;
			
						fichierCN.ReadLine () ;
					}
				
				
					texte = fichierCN.ReadLine () ;
                    if (texte != "LB - vide") {
					
						idAyantListeB [nObjetsB] = idCourant ;
					
						// Unlike the other branch, a current id of "cn" is not replaced by "00"
						// here.
						if (texte == "LB - inverse") {
							FichDescrSimple fichInv = new FichDescrSimple (idCourant) ;
						
							Liste listInv = fichInv.getListeB (id) ;
							string texteListe = "L=C{" ;
							for (int i = 0 ; i < listInv.getTaille () ; i++) {
								MyVectInt vInt = listInv.getElement (i) ;
								texteListe += "(" + (-1 * vInt.getX ()).ToString () + "," + (-1 * vInt.getY ()).ToString () + "," + (-1 * vInt.getZ ()).ToString () + ")" ;
								texteListe += "," ;
							}
							texteListe = FonctionsUtiles.EnleverFin (texteListe) ;
						
							listesB [nObjetsB] = new Liste (texteListe) ;
                            nObjetsB++;
                        } else {
                            fichierCN.ReadLine ();
                            texte = fichierCN.ReadLine ();


                            // Same beam layout, cell count and expansion as in the branch that
                            // reads its own file.
                            if (texte [0] == 'p') {
                                int indexLire = 8;
                                char lu = texte [indexLire];
                                int nPoutres = FonctionsUtiles.nombreDans (')', texte) / 2;
                                MyVectInt[] tableauDep = new MyVectInt[nPoutres];
                                MyVectInt[] tableauEtendue = new MyVectInt[nPoutres];
                                int total = 0;
                                for (int i = 0; i < nPoutres; i++) {
                                    indexLire ++;
                                    lu = texte [indexLire];
                                    string stringDep = string.Empty;
                                    while (lu != ')') {
                                        stringDep = stringDep + lu;
                                        indexLire++;
                                        lu = texte [indexLire];
                                    }
                                    indexLire += 3;
                                    lu = texte [indexLire];
                                    string stringEtendue = string.Empty;
                                    while (lu != ')') {
                                        stringEtendue = stringEtendue + lu;
                                        indexLire++;
                                        lu = texte [indexLire];
                                    }
                                    indexLire += 5;
                                    if (indexLire < nPoutres) {
                                        lu = texte [indexLire];
                                    }
                                    MyVectInt vDep = new MyVectInt (stringDep);
                                    MyVectInt vEtendue = new MyVectInt (stringEtendue);
                                    tableauDep [i] = vDep;
                                    tableauEtendue [i] = vEtendue;
                                    if (vEtendue.getX () == 0) {
                                        total += vEtendue.getY () * vEtendue.getZ ();
                                    } else if (vEtendue.getY () == 0) {
                                        total += vEtendue.getX () * vEtendue.getZ ();
                                    } else if (vEtendue.getZ () == 0) {
                                        total += vEtendue.getX () * vEtendue.getY ();
                                    }
                                }
                                listesB [nObjetsB] = new Liste (total);
                                for (int p = 0; p < nPoutres; p++) {
                                    if (tableauEtendue [p].getX () == 0) {
                                        for (int y = 0; y < tableauEtendue [p].getY (); y++) {
                                            for (int z = 0; z < tableauEtendue [p].getZ (); z++) {
                                                MyVectInt vInt = new MyVectInt (tableauDep [p].getX (), tableauDep [p].getY () + y, tableauDep [p].getZ () + z);
                                                listesB [nObjetsB].ajouter (vInt);
                                            }
                                        }
                                    } else if (tableauEtendue [p].getY () == 0) {
                                        for (int x = 0; x < tableauEtendue [p].getX (); x++) {
                                            for (int z = 0; z < tableauEtendue [p].getZ (); z++) {
                                                MyVectInt vInt = new MyVectInt (tableauDep [p].getX () + x, tableauDep [p].getY (), tableauDep [p].getZ () + z);
                                                listesB [nObjetsB].ajouter (vInt);
                                            }
                                        }
                                    } else if (tableauEtendue [p].getZ () == 0) {
                                        for (int x = 0; x < tableauEtendue [p].getX (); x++) {
                                            for (int y = 0; y < tableauEtendue [p].getY (); y++) {
                                                MyVectInt vInt = new MyVectInt (tableauDep [p].getX () + x, tableauDep [p].getY () + y, tableauDep [p].getZ ());
                                                listesB [nObjetsB].ajouter (vInt);
                                            }
                                        }
                                    }
                                }

                                nObjetsB ++;
                                fichierCN.ReadLine ();
                            } else {                            
							
								Liste haut ;
								if (texte == "Haut - vide") {
									haut = new Liste (false) ;
								} else {
									string stringHaut = FonctionsUtiles.getLast (texte, 7) ;
									haut = new Liste (stringHaut) ;
								}
							
							texte = fichierCN.ReadLine () ;
								Liste bas ;
								if (texte == "Bas - vide") {
									bas = new Liste (false) ;
								} else {
									string stringBas = FonctionsUtiles.getLast (texte, 6) ;
									bas = new Liste (stringBas) ;
								}
							
							texte = fichierCN.ReadLine () ;
								Liste gauche ;
								if (texte == "Gauche - vide") {
									gauche = new Liste (false) ;
								} else {
									string stringGauche = FonctionsUtiles.getLast (texte, 9) ;
									gauche = new Liste (stringGauche) ;
								}
							
							texte = fichierCN.ReadLine () ;
								Liste droite ;
								if (texte == "Droite - vide") {
									droite = new Liste (false) ;
								} else {
									string stringDroite = FonctionsUtiles.getLast (texte, 9) ;
									droite = new Liste (stringDroite) ;
								}
							
							texte = fichierCN.ReadLine () ;
								Liste devant ;
								if (texte == "Devant - vide") {
									devant = new Liste (false) ;
								} else {
									string stringDevant = FonctionsUtiles.getLast (texte, 9) ;
									devant = new Liste (stringDevant) ;
								}
							
							texte = fichierCN.ReadLine () ;
								Liste derriere ;
								if (texte == "Derriere - vide") {
									derriere = new Liste (false) ;
								} else {
									string stringDerriere = FonctionsUtiles.getLast (texte, 11) ;
									derriere = new Liste (stringDerriere) ;
								}
							
								SuperListeEnt aAjouter = new SuperListeEnt (haut, bas, gauche, droite, devant, derriere) ;
							
								listesB [nObjetsB] = FonctionsUtiles.ConvToListe (aAjouter) ;
                                nObjetsB++;
							
							
								fichierCN.ReadLine () ;
                            }
						}
					}
					texte = fichierCN.ReadLine () ;
					if (texte != "Non") {
						idAyantRmo [nObjRmo] = idCourant ;
						rmo [nObjRmo] = new RelationsMO (texte) ;
						nObjRmo++;
					}
				
				
					texte = fichierCN.ReadLine () ;
					if (texte == "Oui" || texte == "Non") {
						continuer = false ;
					}
				}



                groupeAyantA = new Groupe[limiteGroupes];
				listesAGroupes = new ListeAssociee[limiteGroupes] ;
				if (texte == "Oui") {
				
				
					int NBGroupes = int.Parse (fichierCN.ReadLine ()) ;
				
					for (int numGroupe = 0 ; numGroupe < NBGroupes ; numGroupe++) {
					
						string idGroupe = fichierCN.ReadLine () ;
						string typeLA = fichierCN.ReadLine () ;
					
						if (typeLA != "LA - vide") {
							groupeAyantA [nGroupesAyantA] = new Groupe (idGroupe) ;
						
							fichierCN.ReadLine () ;
						

							Liste lesPositionsEnt = new Liste (fichierCN.ReadLine ()) ;
							ListeVect3 lesPositionsVect = new ListeVect3 (fichierCN.ReadLine ()) ;


						
							listesAGroupes [nGroupesAyantA] = new ListeAssociee (lesPositionsEnt, lesPositionsVect) ;
                            nGroupesAyantA++;

							fichierCN.ReadLine () ;
						}
						fichierCN.ReadLine () ;
					}
				

				}





                // Here group relations come from cn.txt and are read before this object's
                // customisation lines. In the other branch they follow the customisation lines in
                // the same file.
                rmg = new RelationsMG[limiteGroupes];
				if (nGroupesAyantA != 0) {
					fichierCN.ReadLine () ;
					for (int i = 0 ; i < nGroupesAyantA ; i++) {
						fichierCN.ReadLine () ;
						rmg [i] = new RelationsMG (fichierCN.ReadLine ()) ;
					}
				}
			

				// cn.txt is closed before reading resumes on the descriptor file.
				fichierCN.Close () ;




				// Nothing was read from the descriptor after its third line, so for a normal cube
				// the customisation flags start on the fourth line.
				if (fichier.ReadLine () == "coloriable") {
					coloriable = true ;
					couleurs = fichier.ReadLine () ;
				}
				if (fichier.ReadLine () == "texturable") {
					etexturable = true ;
					lesTextures = fichier.ReadLine () ;
				}
			



				fichier.ReadLine () ;
				if (fichier.ReadLine () == "special") {
					special = true ;
					numSpecialite = int.Parse (fichier.ReadLine ()) ;
				}


			}
			



			// Closes the descriptor. The using declaration also disposes it when the constructor
			// ends, including when it ends through an exception.
			fichier.Close () ;
		}



		public bool estTexturable ()
		{
			return etexturable ;
		}
		
		public bool estColoriable ()
		{
			return coloriable ;
		}
		
		public bool estSpecial ()
		{
			return special ;
		}
		
		/// <summary>
		/// Returns null unless the file marked the object texturable. getStringCouleurs behaves the
		/// same way for colours.
		/// </summary>
		public string getStringTextures ()
		{
			return lesTextures ;
		}
		
		public string getStringCouleurs ()
		{
			return couleurs ;
		}
		
		/// <summary>
		/// Returns 0 unless the file marked the object special.
		/// </summary>
		public int getNumSpecialite ()
		{
			return numSpecialite ;
		}

		public bool estCN ()
		{
			return isCN ;
		}



		/// <summary>
		/// "cn" and any id for which getCN is true are searched as "cn", so all normal cubes share
		/// one entry. The search covers only the first nObjetsA ids.
		/// </summary>
		public bool ListeAParRapp (string id)
		{
			string idCherche = id ;
			if (id == "cn" || FonctionsUtiles.getCN (id)) {
				idCherche = "cn" ;
			}
			for (int i = 0 ; i < nObjetsA ; i++) {
				if (idAyantListeA [i] == idCherche) {
					return true ;
				}
			}
			return false ;
		}

		/// <summary>
		/// Same cn mapping as ListeAParRapp, applied to the B-list ids up to nObjetsB.
		/// </summary>
		public bool ListeBParRapp (string id)
		{
			string idCherche = id ;
			if (id == "cn" || FonctionsUtiles.getCN (id)) {
				idCherche = "cn" ;
			}
			for (int i = 0 ; i < nObjetsB ; i++) {
				if (idAyantListeB [i] == idCherche) {
					return true ;
				}
			}
			return false ;
		}

		/// <summary>
		/// Counts only the groups that had an A list, not every group block that was read.
		/// </summary>
		public int getGroupNumber ()
		{
			return nGroupesAyantA ;
		}

		/// <summary>
		/// No check against getGroupNumber. An index between the count and limiteGroupes returns
		/// null.
		/// </summary>
		public Groupe getGroupeLA (int index)
		{
			return groupeAyantA [index] ;
		}



		/// <summary>
		/// The last matching id wins. If nothing matches, i stays 0 and the first entry is returned
		/// (null when there is none), so ListeAParRapp is the way to test whether an entry exists.
		/// </summary>
		public SuperListe getListeA (string id)
		{
			string idCherche = id ;
			if (id == "cn" || FonctionsUtiles.getCN (id)) {
				idCherche = "cn" ;
			}
			int i = 0 ;
			for (int j = 0 ; j < nObjetsA ; j++) {
				if (idAyantListeA [j] == idCherche) {
					i = j ;
				}
			}
			return listesA [i] ;
		}

		/// <summary>
		/// Same rules as getListeA: cn mapping, last match wins, and index 0 when nothing matches.
		/// </summary>
		public Liste getListeB (string id)
		{
			string idCherche = id ;


			if (id == "cn" || FonctionsUtiles.getCN (id)) {
				idCherche = "cn" ;
			}
			int i = 0 ;
			for (int j = 0 ; j < nObjetsB ; j++) {
				if (idAyantListeB [j] == idCherche) {
					i = j ;
				}
			}

			return listesB [i] ;
		}



		/// <summary>
		/// Chooses one allowed position on the clicked face of object id. It maps the click into 2D
		/// face coordinates, fits the face's stored points into the face rectangle, and rejects
		/// layouts where two points lie within L on both axes. It then gives each point a region,
		/// either through an even grid or through column splits, and returns the point whose region
		/// holds the click, with its rotation. It returns null when the face has no points or the
		/// spacing check fails.
		/// </summary>
		public IdPosStringv2 getPosAglo (string id, Vector3 vraiPos3dDiffClick, Vector3 taille, Vector3 posJoueur, Vector3 posObclick)
		{
			// The name it returns selects the face list, the 2D mapping and the face size below.
			string orientation = FonctionsUtiles.getOrientation (vraiPos3dDiffClick, taille) ;


			// Drops the face's normal axis. devant, bas and gauche negate the horizontal
			// coordinate, so a devant offset with x 0.2 and y 0.1 maps to (-0.2, 0.1).
			Vector2 positionV20Cote = new Vector2 (0f, 0f) ;
			if (orientation == "derriere") {
				positionV20Cote.x = vraiPos3dDiffClick.x ;
				positionV20Cote.y = vraiPos3dDiffClick.y ;
			} else if (orientation == "devant") {
				positionV20Cote.x = -1f * vraiPos3dDiffClick.x ;
				positionV20Cote.y = vraiPos3dDiffClick.y ;
			} else if (orientation == "haut") {
				positionV20Cote.x = vraiPos3dDiffClick.x ;
				positionV20Cote.y = vraiPos3dDiffClick.z ;
			} else if (orientation == "bas") {
				positionV20Cote.x = -1f * vraiPos3dDiffClick.x ;
				positionV20Cote.y = vraiPos3dDiffClick.z ;
			} else if (orientation == "gauche") {
				positionV20Cote.x = -1f * vraiPos3dDiffClick.z ;
				positionV20Cote.y = vraiPos3dDiffClick.y ;
			} else if (orientation == "droite") {
				positionV20Cote.x = vraiPos3dDiffClick.z ;
				positionV20Cote.y = vraiPos3dDiffClick.y ;
			}



			// The A list for id must already have been loaded, because getListeA falls back to
			// index 0 when nothing matches.
			ListeAssociee listeInt = getListeA (id).getListeAss (orientation) ;



			// toiles holds the face's width and height in the same axes as positionV20Cote.
			Vector2 toiles = new Vector2 (0f, 0f) ;
			if (orientation == "gauche" || orientation == "droite") {
				toiles.x = taille.z ;
				toiles.y = taille.y ;
			} else if (orientation == "haut" || orientation == "bas") {
				toiles.x = taille.x ;
				toiles.y = taille.z ;
			} else if (orientation == "devant" || orientation == "derriere") {
				toiles.x = taille.x ;
				toiles.y = taille.y ;
			}

			int nombrePositions = listeInt.getTaille () ;
			// A face with no stored points cannot be placed on.
			if (nombrePositions == 0) {
				return null ;
			}
			// A working copy of the vectors. The fitting below changes only this array, and the
			// result returns the stored, unfitted vector.
			Vector3[] positions = new Vector3[nombrePositions] ;
			for (int i = 0 ; i < positions.Length ; i++) {
				positions [i] = listeInt.getListeVect ().getElement (i) ;
			}
			float maximumX = listeInt.getListeVect ().getElement (0).x ;
			float minimumX = listeInt.getListeVect ().getElement (0).x ;
			float maximumY = listeInt.getListeVect ().getElement (0).y ;
			float minimumY = listeInt.getListeVect ().getElement (0).y ;
			for (int i = 0 ; i < nombrePositions ; i++) {
				if (listeInt.getListeVect ().getElement (i).x > maximumX) {
					maximumX = listeInt.getListeVect ().getElement (i).x ;
				}
				if (listeInt.getListeVect ().getElement (i).x < minimumX) {
					minimumX = listeInt.getListeVect ().getElement (i).x ;
				}
				if (listeInt.getListeVect ().getElement (i).y > maximumY) {
					maximumY = listeInt.getListeVect ().getElement (i).y ;
				}
				if (listeInt.getListeVect ().getElement (i).y < minimumY) {
					minimumY = listeInt.getListeVect ().getElement (i).y ;
				}
			}
			// The points are moved inside the face width. Case 1 lies too far left and is narrow
			// enough to shift. Case 2 lies too far left and is too wide, so it is scaled. Cases 3
			// and 4 are the same for the right side. Only one side is checked, and the left side
			// wins.
			string quelPotentiel = "pas d'excedent" ;
			if (minimumX < -1f * (toiles.x / 2f)) {
				if (maximumX - minimumX < toiles.x) {
					quelPotentiel = "1" ;
				} else {
					quelPotentiel = "2" ;
				}
			} else if (maximumX > toiles.x / 2f) {
				if (maximumX - minimumX < toiles.x) {
					quelPotentiel = "3" ;
				} else {
					quelPotentiel = "4" ;
				}
			}
			if (quelPotentiel != "pas d'excedent") {
				if (quelPotentiel == "1") {
					// Moves the leftmost point onto the left edge. With width 1 and x from -0.7 to
					// 0.1, offset = -0.5 + 0.7 = 0.2, so the points end up from -0.5 to 0.3.
					float offset = toiles.x * -1f / 2f - minimumX ;
					for (int i = 0 ; i < positions.Length ; i++) {
						positions [i] = new Vector3 (positions [i].x + offset, positions [i].y, positions [i].z) ;
					}
				} else if (quelPotentiel == "2") {
					// Scales and shifts the span onto the full width. With width 1 and x from -0.8
					// to 0.6, the multiplier is 1/1.4, about 0.714, and the offset is about 0.071,
					// so -0.8 maps to -0.5 and 0.6 maps to 0.5.
					float multiplicateur = toiles.x / (maximumX - minimumX) ;
					float offset = toiles.x * -1f / 2f - minimumX * multiplicateur ;
					for (int i = 0 ; i < positions.Length ; i++) {
						positions [i] = new Vector3 (positions [i].x * multiplicateur + offset, positions [i].y, positions [i].z) ;
					}	
				} else if (quelPotentiel == "3") {
					// Moves the rightmost point onto the right edge. With width 1 and x from -0.2
					// to 0.7, offset = 0.2, so the points end up from -0.4 to 0.5.
					float offset = maximumX - toiles.x / 2f ;
					for (int i = 0 ; i < positions.Length ; i++) {
						positions [i] = new Vector3 (positions [i].x - offset, positions [i].y, positions [i].z) ;
					}
				} else if (quelPotentiel == "4") {
					float multiplicateur = toiles.x / (maximumX - minimumX) ;
					float offset = maximumX * multiplicateur - toiles.x / 2f ;
					for (int i = 0 ; i < positions.Length ; i++) {
						positions [i] = new Vector3 (positions [i].x * multiplicateur - offset, positions [i].y, positions [i].z) ;
					}	
				}
			}
			// The same four cases applied to y against the face height, using the min and max from
			// the stored list. The x fitting does not change y, so those values still hold.
			string quelPotentielY = "pas d'excedent" ;
			if (minimumY < -1f * (toiles.y / 2f)) {
				if (maximumY - minimumY < toiles.y) {
					quelPotentielY = "1" ;
				} else {
					quelPotentielY = "2" ;
				}
			} else if (maximumY > toiles.y / 2f) {
				if (maximumY - minimumY < toiles.y) {
					quelPotentielY = "3" ;
				} else {
					quelPotentielY = "4" ;
				}
			}
			if (quelPotentielY != "pas d'excedent") {
				if (quelPotentielY == "1") {
					float offset = toiles.y * -1f / 2f - minimumY ;
					for (int i = 0 ; i < positions.Length ; i++) {
						positions [i] = new Vector3 (positions [i].x, positions [i].y + offset, positions [i].z) ;
					}
				} else if (quelPotentielY == "2") {
					float multiplicateur = toiles.y / (maximumY - minimumY) ;
					float offset = toiles.y * -1f / 2f - minimumY * multiplicateur ;
					for (int i = 0 ; i < positions.Length ; i++) {
						positions [i] = new Vector3 (positions [i].x, positions [i].y * multiplicateur + offset, positions [i].z) ;
					}	
				} else if (quelPotentielY == "3") {
					float offset = maximumY - toiles.y / 2f ;
					for (int i = 0 ; i < positions.Length ; i++) {
						positions [i] = new Vector3 (positions [i].x, positions [i].y - offset, positions [i].z) ;
					}
				} else if (quelPotentielY == "4") {
					float multiplicateur = toiles.y / (maximumY - minimumY) ;
					float offset = maximumY * multiplicateur - toiles.y / 2f ;
					for (int i = 0 ; i < positions.Length ; i++) {
						positions [i] = new Vector3 (positions [i].x, positions [i].y * multiplicateur - offset, positions [i].z) ;
					}	
				}
			}



			// The minimum separation, used both by the spacing check and by the column-split
			// boundaries below.
			float L = FonctionsUtiles.obtenirL () ;

			// The region logic walks points left to right. The index that is finally returned is
			// found by scanning positions, not this sorted array.
			Vector3[] positionsTrierX = FonctionsUtiles.trierX (positions) ;
			


			// For each pair of x-neighbours closer than L, the next point and every later point in
			// the same close run must differ in y from point i by at least L. Otherwise the click
			// could not tell them apart, and null is returned.
			for (int i = 0 ; i < positionsTrierX.Length ; i++) {
			
				if (i != positionsTrierX.Length - 1) {
					if (positionsTrierX [i + 1].x - positionsTrierX [i].x < L) {
					
					
						if (FonctionsUtiles.valeurAbsolue (positionsTrierX [i + 1].y - positionsTrierX [i].y) < L) {
							return null ;
						}
					

						for (int j = i + 1 ; j < positionsTrierX.Length ; j++) {

							if (j != positionsTrierX.Length - 1) {
								if (positionsTrierX [j + 1].x - positionsTrierX [j].x < L) {

									float dirY = positionsTrierX [j + 1].y - positionsTrierX [i].y ;
									if (dirY < 0f) {
										dirY = -1f * dirY ;
									}
									if (dirY < L) {
										return null ;
									}
								} else {
									break ;
								}
							}

						}
					}
				}

			}
			


			// The even grid is tried first and needs exactly one cell per point.
			bool grilleRemplie = false ;

			Cellule[] cases = new Cellule[positionsTrierX.Length] ;
			for (int i = 0 ; i < cases.Length ; i++) {
				cases [i] = new Cellule (new Vector2 (0f, 0f), new Vector2 (0f, 0f)) ;
			}

			// An odd number of points never uses the grid and goes straight to the column split.
			if (FonctionsUtiles.estImpair (positionsTrierX.Length)) {
				grilleRemplie = false ;
			} else {
				// The face's longer side gets dimGrille[1] divisions when it is the width, and
				// dimGrille[0] when it is the height. Cells are stored row by row at index y times
				// columns plus x.
				int[] dimGrille = FonctionsUtiles.getDivNombres (positionsTrierX.Length) ;
				if (toiles.x >= toiles.y) {
		
					for (int x = 0 ; x < dimGrille [1] ; x++) {
						for (int y = 0 ; y < dimGrille [0] ; y++) {
							// set1 is the top-left corner and set2 the bottom-right. For a 2 by 1
							// face split 2 by 2, cell 1 (x 1, row 0) spans x 0 to 1 and y 0.5 to
							// 0.
							cases [y * dimGrille [1] + x].set1 (new Vector2 (toiles.x / dimGrille [1] * x - toiles.x / 2f, -1f * (toiles.y / dimGrille [0] * y) + toiles.y / 2f)) ;
							cases [y * dimGrille [1] + x].set2 (new Vector2 (toiles.x / dimGrille [1] * (x + 1) - toiles.x / 2f, -1f * (toiles.y / dimGrille [0] * (y + 1)) + toiles.y / 2f)) ;
						}
					}
				} else {
					for (int x = 0 ; x < dimGrille [0] ; x++) {
						for (int y = 0 ; y < dimGrille [1] ; y++) {
							cases [y * dimGrille [0] + x].set1 (new Vector2 (toiles.x / dimGrille [0] * x - toiles.x / 2f, -1f * (toiles.y / dimGrille [1] * y) + toiles.y / 2f)) ;
							cases [y * dimGrille [0] + x].set2 (new Vector2 (toiles.x / dimGrille [0] * (x + 1) - toiles.x / 2f, -1f * (toiles.y / dimGrille [1] * (y + 1)) + toiles.y / 2f)) ;
						}
					}
				}
				// The grid is used only if every cell contains at least one point. The first empty
				// cell leaves grilleRemplie false and switches to the column split below.
				grilleRemplie = true ;
				for (int i = 0 ; i < cases.Length ; i++) {
					bool trouve = false ;
					for (int j = 0 ; j < positionsTrierX.Length ; j++) {
						if (positionsTrierX [j].x > cases [i].get1 ().x) {
							if (positionsTrierX [j].x < cases [i].get2 ().x) {
								if (positionsTrierX [j].y > cases [i].get2 ().y) {
									if (positionsTrierX [j].y < cases [i].get1 ().y) {
										trouve = true ;
										break ;
									}
								}
							}
						}
					}
					if (!trouve) {
						grilleRemplie = false ;
						break ;
					}
				}
				// Finds the grid cell that contains the click. The tests are strict, so a click on
				// a cell border or outside the face leaves cell 0.
				if (grilleRemplie) {
					int caseAChanger = 0 ;
					for (int i = 0 ; i < cases.Length ; i++) {
						if (positionV20Cote.x > cases [i].get1 ().x) {
							if (positionV20Cote.x < cases [i].get2 ().x) {
								if (positionV20Cote.y > cases [i].get2 ().y) {
									if (positionV20Cote.y < cases [i].get1 ().y) {
										caseAChanger = i ;
										break ;
									}
								}
							}
						}
					}
					// Takes the first point that lies inside that cell, or point 0 if none does.
					int indexPoint = 0 ;
					for (int i = 0 ; i < positions.Length ; i++) {
						if (positions [i].x > cases [caseAChanger].get1 ().x) {
							if (positions [i].x < cases [caseAChanger].get2 ().x) {
								if (positions [i].y > cases [caseAChanger].get2 ().y) {
									if (positions [i].y < cases [caseAChanger].get1 ().y) {
										indexPoint = i ;
										break ;
									}
								}
							}
						}
					}
					// Called before the rotation name is read for the chosen index.
					listeInt.setOrientToNormal (orientation) ;
					string rotation = listeInt.getNRot (indexPoint) ;
					string rotationLue = rotation ;
					Vector3 afaire = new Vector3 (0f, 0f, 0f) ;
					// An empty name leaves a zero rotation. A comma-separated list is narrowed to
					// one name from the player's position and the clicked object's position, and a
					// custom system then converts that name to its own naming before it is looked
					// up.
					if (rotationLue != string.Empty) {
					
						if (FonctionsUtiles.stringContient (rotationLue, ',')) {
						
							rotation = FonctionsUtiles.getNomRotByChoix (posJoueur, posObclick, rotationLue) ;
							if (systemeDeRotation.getTypeSr () == "personnalise") {
								rotation = FonctionsUtiles.ConvRotNormtoPers (rotation) ;
							}
						
							afaire = systemeDeRotation.getRot (rotation) ;
						} else {
							afaire = systemeDeRotation.getRot (rotation) ;
						}
					}
					// Returns the stored integer and vector positions for the chosen point, not
					// the fitted ones, with an empty id.
					return new IdPosStringv2 (string.Empty, listeInt.getListeEntiers ().getElement (indexPoint), listeInt.getListeVect ().getElement (indexPoint), afaire, rotation) ;
				}
			}
		

			// Column split, used when the point count is odd or a grid cell came out empty. Each
			// sorted point gets one rectangle.
			for (int i = 0 ; i < cases.Length ; i++) {
				cases [i] = new Cellule (new Vector2 (0f, 0f), new Vector2 (0f, 0f)) ;
			}
			float x1 = -1f * toiles.x / 2f ;
			float y1 = -1f * toiles.y / 2f ;
		
			float y2 = toiles.y / 2f ;
		

			// Walks the points left to right. x1 is the left edge of the current column, and y1
			// and y2 are the vertical range still free within it. For a 2 by 1 face with L 0.2 and
			// x at -0.5 and 0.3, point 0 gets x -1 to -0.1 and point 1 gets x -0.1 to 1, both at
			// full height.
			for (int i = 0 ; i < positionsTrierX.Length ; i++) {
				float x2 = x1 ;
				float x2n = 0f ;
				float y1b, y2b ;
			
				if (i != positionsTrierX.Length - 1) {
					if (positionsTrierX [i + 1].x - positionsTrierX [i].x > L) {
					
						// When the gap to the next point is wider than L, the column ends halfway
						// between the two points, and the next column starts there at full height.
						x2n = positionsTrierX [i + 1].x - (positionsTrierX [i + 1].x - positionsTrierX [i].x) / 2f ;
						

						y1b = y1 ;
						y2b = y2 ;
						x1 = x2n ;
						y1 = -1f * toiles.y / 2f ;
						y2 = toiles.y / 2f ;
					} else {
						// When the next point is within L, the right edge is the midpoint of the
						// next wide gap, or the face edge if there is none. The y range is split
						// at the midpoint between the two points, and x1 is not moved, so the next
						// point's cell shares this left edge.
						for (int j = i + 1 ; j < positionsTrierX.Length ; j++) {
							if (j == positionsTrierX.Length - 1) {
								x2n = toiles.x / 2f ;
								break ;
							} else if (positionsTrierX [j + 1].x - positionsTrierX [j].x >= L) {
								x2n = positionsTrierX [j + 1].x - (positionsTrierX [j + 1].x - positionsTrierX [j].x) / 2f ;
								break ;
							}
						}
					
						float dirY = positionsTrierX [i + 1].y - positionsTrierX [i].y ;
						if (dirY < 0f) {
							y1b = y1 ;
							y2b = positionsTrierX [i + 1].y - (positionsTrierX [i + 1].y - positionsTrierX [i].y) / 2f ;
							y1 = y2b ;
						} else {
							y2b = y2 ;
							y1b = positionsTrierX [i].y - (positionsTrierX [i].y - positionsTrierX [i + 1].y) / 2f ;
							y2 = y1b ;
						}
					}
				} else {
					// The last point's column always reaches the right edge of the face.
					x2n = toiles.x / 2f ;
					y1b = y1 ;
					y2b = y2 ;
				}
			
				// Here set1 is the lower-left corner and set2 the upper-right, the opposite y
				// order from the grid. The lookup below tests y against them in that order.
				cases [i] = new Cellule (new Vector2 (x2, y1b), new Vector2 (x2n, y2b)) ;
			}
		
		
			// Strict tests again: a click on a boundary, or one that no cell holds, falls back to
			// cell 0.
			int caseAChanger2 = 0 ;
			for (int i = 0 ; i < cases.Length ; i++) {
				if (positionV20Cote.x > cases [i].get1 ().x) {
					if (positionV20Cote.x < cases [i].get2 ().x) {
						if (positionV20Cote.y > cases [i].get1 ().y) {
							if (positionV20Cote.y < cases [i].get2 ().y) {
								caseAChanger2 = i ;
								break ;
							}
						}
					}
				}
			}
			// Scans positions in their own order, so the index fits listeInt's lists. Point 0 is
			// used if no point lies in the cell.
			int indexPoint2 = 0 ;
			for (int i = 0 ; i < positions.Length ; i++) {
				if (positions [i].x > cases [caseAChanger2].get1 ().x) {
					if (positions [i].x < cases [caseAChanger2].get2 ().x) {
						if (positions [i].y > cases [caseAChanger2].get1 ().y) {
							if (positions [i].y < cases [caseAChanger2].get2 ().y) {
								indexPoint2 = i ;
								break ;
							}
						}
					}
				}
			}
			// Same rotation resolution as in the grid path, applied to the point found by the
			// column split.
			listeInt.setOrientToNormal (orientation) ;
			string rotation2 = listeInt.getNRot (indexPoint2) ;
			string rotationLue2 = rotation2 ;
			Vector3 afaire2 = new Vector3 (0f, 0f, 0f) ;
			if (rotationLue2 != string.Empty) {
			
				if (FonctionsUtiles.stringContient (rotationLue2, ',')) {
				
					rotation2 = FonctionsUtiles.getNomRotByChoix (posJoueur, posObclick, rotationLue2) ;
					if (systemeDeRotation.getTypeSr () == "personnalise") {
						rotation2 = FonctionsUtiles.ConvRotNormtoPers (rotation2) ;
					}
				
					afaire2 = systemeDeRotation.getRot (rotation2) ;
				} else {
					afaire2 = systemeDeRotation.getRot (rotation2) ;
				}
			}
		
		
			return new IdPosStringv2 (string.Empty, listeInt.getListeEntiers ().getElement (indexPoint2), listeInt.getListeVect ().getElement (indexPoint2), afaire2, rotation2) ;
		}



		/// <summary>
		/// Finds which eighth-unit cell of the clicked face holds the click and passes the face and
		/// cell numbers to the group relation rmg[indexDuGroupe]. The size in cells comes from
		/// taille.getPosInt, and the face test uses taille.getPosVect.
		/// </summary>
		public IdPosStringv2 getPosRelationMG (int index, int indexDuGroupe, Vector3 posClick, Vector3 posObClique, IdPosStruct taille, Vector3 posJoueur)
		{
		
			Vector3 workingSpace = posClick - posObClique ;
			string orientation = FonctionsUtiles.getOrientation (workingSpace, taille.getPosVect ()) ;
		
			// Faces are numbered 1 to 6 (haut, bas, gauche, droite, devant, derriere) and offset
			// by index times 6, so index 2 on droite gives 16.
			int numFace = 0 ;
			Vector2 posModified = new Vector2 (0f, 0f) ;
			Cellule[] cases = new Cellule[1] ;
			MyVectInt etendues = new MyVectInt (0, 0, 0) ;
			if (orientation == "haut") {
				numFace = index * 6 + 1 ;
				posModified = new Vector2 (workingSpace.x, workingSpace.z) ;
				cases = new Cellule[taille.getPosInt ().getX () * taille.getPosInt ().getZ ()] ;
				etendues = new MyVectInt (taille.getPosInt ().getX (), taille.getPosInt ().getZ (), 0) ;
			} else if (orientation == "bas") {
				posModified = new Vector2 (-1f * workingSpace.x, workingSpace.z) ;
				numFace = index * 6 + 2 ;
				cases = new Cellule[taille.getPosInt ().getX () * taille.getPosInt ().getZ ()] ;
				etendues = new MyVectInt (taille.getPosInt ().getX (), taille.getPosInt ().getZ (), 0) ;
			} else if (orientation == "gauche") {
				posModified = new Vector2 (-1f * workingSpace.z, workingSpace.y) ;
				numFace = index * 6 + 3 ;
				cases = new Cellule[taille.getPosInt ().getZ () * taille.getPosInt ().getY ()] ;
				etendues = new MyVectInt (taille.getPosInt ().getZ (), taille.getPosInt ().getY (), 0) ;
			} else if (orientation == "droite") {
				posModified = new Vector2 (workingSpace.z, workingSpace.y) ;
				numFace = index * 6 + 4 ;
				cases = new Cellule[taille.getPosInt ().getZ () * taille.getPosInt ().getY ()] ;
				etendues = new MyVectInt (taille.getPosInt ().getZ (), taille.getPosInt ().getY (), 0) ;
			} else if (orientation == "devant") {
				posModified = new Vector2 (-1f * workingSpace.x, workingSpace.y) ;
				numFace = index * 6 + 5 ;
				cases = new Cellule[taille.getPosInt ().getX () * taille.getPosInt ().getY ()] ;
				etendues = new MyVectInt (taille.getPosInt ().getX (), taille.getPosInt ().getY (), 0) ;
			} else if (orientation == "derriere") {
				posModified = new Vector2 (workingSpace.x, workingSpace.y) ;
				numFace = index * 6 + 6 ;
				cases = new Cellule[taille.getPosInt ().getX () * taille.getPosInt ().getY ()] ;
				etendues = new MyVectInt (taille.getPosInt ().getX (), taille.getPosInt ().getY (), 0) ;
			}
		
		
			// The cells are 1/8 wide and centred on the object, filled row by row from the top.
			// With extents 4 by 2, x runs from -0.25 to 0.25 and y from 0.125 down to -0.125. A
			// click at (0.05, -0.05) falls in column 2, row 1, which is index 6.
			int numCellule = -1 ;
			for (int y = 0 ; y < etendues.getY () ; y++) {
				for (int x = 0 ; x < etendues.getX () ; x++) {
					float x1 = -1f * etendues.getX () / 16f + x / 8f ;
					float y1 = etendues.getY () / 16f - y / 8f ;
					float x2 = -1f * etendues.getX () / 16f + (x + 1) / 8f ;
					float y2 = etendues.getY () / 16f - (y + 1) / 8f ;
				
					cases [y * etendues.getX () + x] = new Cellule (new Vector2 (x1, y1), new Vector2 (x2, y2)) ;
				}
			}
		
			for (int i = 0 ; i < cases.Length ; i++) {
				if (posModified.x > cases [i].get1 ().x) {
					if (posModified.x < cases [i].get2 ().x) {
						if (posModified.y < cases [i].get1 ().y) {
							if (posModified.y > cases [i].get2 ().y) {
								// Cell numbers start at 1, so index 6 is reported as cell 7.
								numCellule = i + 1 ;
								break ;
							}
						}
					}
				}
			}
			// Strict bounds: a click exactly on a cell line, or outside the face, gives null.
			if (numCellule == -1) {
				return null ;
			}
			return rmg [indexDuGroupe].getIdPos (numFace, numCellule, systemeDeRotation, posJoueur, posObClique) ;
		}



		public int getNobjListeA ()
		{
			return nObjetsA ;
		}

		public int getNobjListeB ()
		{
			return nObjetsB ;
		}

		/// <summary>
		/// Returns the array itself, including empty slots past getNobjListeB.
		/// </summary>
		public string[] getIdAyantListeB ()
		{
			return idAyantListeB ;
		}


		/// <summary>
		/// Same cn mapping as the list lookups, searched over the first nObjRmo relation ids.
		/// </summary>
		public bool RmoParRapp (string idToCheck)
		{
			string idCherche = idToCheck ;
			if (idToCheck == "cn" || FonctionsUtiles.getCN (idToCheck)) {
				idCherche = "cn" ;
			}
			for (int i = 0 ; i < nObjRmo ; i++) {
				if (idAyantRmo [i] == idCherche) {
					return true ;
				}
			}
			return false ;
		}
		
		/// <summary>
		/// Same face grid as getPosRelationMG, but the face numbers are plain 1 to 6, and the
		/// relation is chosen by object id from rmo.
		/// </summary>
		public IdPosStringv2 getPosRelationMO (string id, Vector3 posClick, Vector3 posObClique, IdPosStruct taille, Vector3 posJoueur)
		{
			Vector3 workingSpace = posClick - posObClique ;
			string idCherche = id ;
			int indexRmo = 0 ;
			if (id == "cn" || FonctionsUtiles.getCN (id)) {
				idCherche = "cn" ;
			}
			// The last matching id wins. With no match indexRmo stays 0, so RmoParRapp should
			// confirm that the id exists before this is called.
			for (int i = 0 ; i < nObjRmo ; i++) {
				if (idAyantRmo [i] == idCherche) {
					indexRmo = i ;
				}
			}
			string orientation = FonctionsUtiles.getOrientation (workingSpace, taille.getPosVect ()) ;
		
			int numFace = 0 ;
			Vector2 posModified = new Vector2 (0f, 0f) ;
			Cellule[] cases = new Cellule[1] ;
			MyVectInt etendues = new MyVectInt (0, 0, 0) ;
			if (orientation == "haut") {
				numFace = 1 ;
				posModified = new Vector2 (workingSpace.x, workingSpace.z) ;
				cases = new Cellule[taille.getPosInt ().getX () * taille.getPosInt ().getZ ()] ;
				etendues = new MyVectInt (taille.getPosInt ().getX (), taille.getPosInt ().getZ (), 0) ;
			} else if (orientation == "bas") {
				posModified = new Vector2 (-1f * workingSpace.x, workingSpace.z) ;
				numFace = 2 ;
				cases = new Cellule[taille.getPosInt ().getX () * taille.getPosInt ().getZ ()] ;
				etendues = new MyVectInt (taille.getPosInt ().getX (), taille.getPosInt ().getZ (), 0) ;
			} else if (orientation == "gauche") {
				posModified = new Vector2 (-1f * workingSpace.z, workingSpace.y) ;
				numFace = 3 ;
				cases = new Cellule[taille.getPosInt ().getZ () * taille.getPosInt ().getY ()] ;
				etendues = new MyVectInt (taille.getPosInt ().getZ (), taille.getPosInt ().getY (), 0) ;
			} else if (orientation == "droite") {
				posModified = new Vector2 (workingSpace.z, workingSpace.y) ;
				numFace = 4 ;
				cases = new Cellule[taille.getPosInt ().getZ () * taille.getPosInt ().getY ()] ;
				etendues = new MyVectInt (taille.getPosInt ().getZ (), taille.getPosInt ().getY (), 0) ;
			} else if (orientation == "devant") {
				posModified = new Vector2 (-1f * workingSpace.x, workingSpace.y) ;
				numFace = 5 ;
				cases = new Cellule[taille.getPosInt ().getX () * taille.getPosInt ().getY ()] ;
				etendues = new MyVectInt (taille.getPosInt ().getX (), taille.getPosInt ().getY (), 0) ;
			} else if (orientation == "derriere") {
				posModified = new Vector2 (workingSpace.x, workingSpace.y) ;
				numFace = 6 ;
				cases = new Cellule[taille.getPosInt ().getX () * taille.getPosInt ().getY ()] ;
				etendues = new MyVectInt (taille.getPosInt ().getX (), taille.getPosInt ().getY (), 0) ;
			}
		
		
			// Same cell layout and numbering as in getPosRelationMG: eighth-unit cells centred on
			// the object, numbered from 1 and row by row from the top.
			int numCellule = -1 ;
			for (int y = 0 ; y < etendues.getY () ; y++) {
				for (int x = 0 ; x < etendues.getX () ; x++) {
					float x1 = -1f * etendues.getX () / 16f + x / 8f ;
					float y1 = etendues.getY () / 16f - y / 8f ;
					float x2 = -1f * etendues.getX () / 16f + (x + 1) / 8f ;
					float y2 = etendues.getY () / 16f - (y + 1) / 8f ;
				
					cases [y * etendues.getX () + x] = new Cellule (new Vector2 (x1, y1), new Vector2 (x2, y2)) ;
				}
			}
		
			for (int i = 0 ; i < cases.Length ; i++) {
				if (posModified.x > cases [i].get1 ().x) {
					if (posModified.x < cases [i].get2 ().x) {
						if (posModified.y < cases [i].get1 ().y) {
							if (posModified.y > cases [i].get2 ().y) {
								numCellule = i + 1 ;
								break ;
							}
						}
					}
				}
			}
			if (numCellule == -1) {
				return null ;
			}
			// Delegates the choice of position and rotation to the object relation, passing the
			// rotation system read at load time.
			return rmo [indexRmo].getIdPos (numFace, numCellule, systemeDeRotation, posJoueur, posObClique) ;
		}
	}
}
