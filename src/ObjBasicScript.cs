/*
 * Holds the state of one placed piece and works out where another piece may be placed against it.
 * Highlight and EnlevHighlight share a counter, so overlapping requests keep alpha at 0.5 until
 * the last one ends. whereCanIbe picks one of three relations and checks the candidate against
 * pieces already in Jeu.Map. It adds an accepted piece with Ajouter and reports position and
 * rotation to the Constructeur object through YouCanBe and YouCanBeRot. texturer, colorier and
 * retirer change or remove this piece's map entry, while DetailsCube and DetailsObjets split
 * stored text records into coordinates, attributes, an indestructibility marker and a rotation
 * name.
 */
using UnityEngine;

public class ObjBasicScript : MonoBehaviour {


		private int highCompteur;
		/// <summary>
		/// Holds the piece's id. It is the key for FichDescr lookups, for the relation tests in
		/// whereCanIbe and for map edits, so setId must run before any of those.
		/// </summary>
		private string id;
		/// <summary>
		/// Holds the integer grid position. setPosInt stores a fresh copy, so later changes to the
		/// caller's vector do not move this piece.
		/// </summary>
		private Utiles.MyVectInt posInt;
		/// <summary>
		/// Holds the indestructibility marker. retirer refuses to remove the piece while this
		/// equals "-x".
		/// </summary>
		private string indestructibilite;
    private string nomRotation;

		// Use this for initialization
		void Start () {

		}
		/// <summary>
		/// Makes the piece clear while a caller (Constructeur, ConstructMod) aims at it;
		/// highCompteur counts the callers, and the last one to take the light off makes it opaque.
		/// </summary>
		public void Highlight()
		{
			// Every call sets alpha to 0.5 and keeps the RGB values. The counter only decides when
			// EnlevHighlight may restore opacity.
			highCompteur++;
			Color c = GetComponent<Renderer>().material.color;
			GetComponent<Renderer>().material.color = new Color(c.r, c.g, c.b, 0.5f);
		}
		public void EnlevHighlight()
		{
			// The guard keeps the counter from going below zero. An unmatched call leaves it at
			// zero and just sets alpha back to 1.
			if (highCompteur > 0)
				highCompteur--;
			if (highCompteur == 0)
			{
				Color c = GetComponent<Renderer>().material.color;
				GetComponent<Renderer>().material.color = new Color(c.r, c.g, c.b, 1f);
			}
		}
    /// <summary>
    /// tabParams[0] carries the id and world position of the piece to insert, and tabParams[1]'s
    /// position vector is used as the forward direction. Nothing is returned: the outcome goes to
    /// Constructeur by SendMessage, with a POSNULL position when no placement passes the checks.
    /// </summary>
    public void whereCanIbe(Utiles.IdPosStruct[] tabParams)
    {
        Utiles.IdPosStruct ipsEmplacement = tabParams[0];
        Vector3 forward = tabParams[1].getPosVect();
        // Digit count of the maximum minus one gives the padding width. A maximum of 1000 gives
        // "1000", of length 4, so ids are padded to 3 digits.
        int taillemaxid = Utiles.FonctionsUtiles.obtenirMaxIdInv().ToString().Length - 1;
        int taillemaxcol = Utiles.FonctionsUtiles.obtenirMaxColsInv().ToString().Length - 1;
        // Set only when the group branch has already sent its answer. It then stops the final
        // block from checking and sending a second time.
        bool fini = false;

        Utiles.IdPosStruct ips = null;
        string nomrot = string.Empty;
        Vector3 rotation = new Vector3(0, 0, 0);

        string idinserer = ipsEmplacement.getId();
        // fd describes the piece being inserted. Each branch below queries it with this piece's id
        // to find how the new piece may sit against this one.
        Utiles.FichDescr fd = new Utiles.FichDescr(idinserer);
        //RELATION DE FAÇADE
        if (Utiles.FonctionsUtiles.getCN(id) && Utiles.FonctionsUtiles.getCN(idinserer))
        {
            // getOrientation's answer, computed from the offset of the aimed point and this mesh's
            // bounds, chooses one of the six cases below. If none matches, posipr and pospr stay
            // at zero.
            string rf = Utiles.FonctionsUtiles.getOrientation(ipsEmplacement.getPosVect() - transform.position, transform.gameObject.GetComponent<MeshRenderer>().bounds.size);

            Utiles.MyVectInt posipr = new Utiles.MyVectInt(0, 0, 0);
            Vector3 pospr = new Vector3(0, 0, 0);

            if (rf == "haut")
            {
                // One step in world space equals 8 in grid units. For example, posInt (16,0,0)
                // with "droite" gives grid (24,0,0) and world x + 1.
                posipr = new Utiles.MyVectInt(posInt.getX(), (posInt.getY() + 8), posInt.getZ());
                pospr = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
            }
            else if (rf == "bas")
            {
                posipr = new Utiles.MyVectInt(posInt.getX(), (posInt.getY() - 8), posInt.getZ());
                pospr = new Vector3(transform.position.x, transform.position.y - 1, transform.position.z);
            }
            else if (rf == "gauche")
            {
                posipr = new Utiles.MyVectInt((posInt.getX() - 8), posInt.getY(), posInt.getZ());
                pospr = new Vector3(transform.position.x - 1, transform.position.y, transform.position.z);
            }
            else if (rf == "droite")
            {
                posipr = new Utiles.MyVectInt((posInt.getX() + 8), posInt.getY(), posInt.getZ());
                pospr = new Vector3(transform.position.x + 1, transform.position.y, transform.position.z);
            }
            else if (rf == "devant")
            {
                posipr = new Utiles.MyVectInt(posInt.getX(), posInt.getY(), (posInt.getZ() + 8));
                pospr = new Vector3(transform.position.x, transform.position.y, transform.position.z + 1);
            }
            else if (rf == "derriere")
            {
                posipr = new Utiles.MyVectInt(posInt.getX(), posInt.getY(), (posInt.getZ() - 8));
                pospr = new Vector3(transform.position.x, transform.position.y, transform.position.z - 1);
            }
            ips = new Utiles.IdPosStruct(posipr, pospr);
        }

        //RELATIONS DE STRUCTURES EN AGGLOMERATION
        else if (fd.ListeAParRapp(id))
        {
            Utiles.IdPosStringv2 ipsParRapp;
            // RmoParRapp chooses the solver. getPosRelationMO gets both absolute positions plus
            // this piece's size, and getPosAglo gets only the offset between them.
            if (fd.RmoParRapp(id))
            {
                ipsParRapp = fd.getPosRelationMO(id, ipsEmplacement.getPosVect(), transform.position, new Utiles.IdPosStruct(Utiles.FonctionsUtiles.getTaille(id), transform.gameObject.GetComponent<MeshRenderer>().bounds.size), forward);
            }
            else
            {
                ipsParRapp = fd.getPosAglo(id, ipsEmplacement.getPosVect() - transform.position, transform.gameObject.GetComponent<MeshRenderer>().bounds.size, forward, transform.position);
            }

            if (ipsParRapp != null)
            {
                ips = new Utiles.IdPosStruct(ipsParRapp.getPosInt(), ipsParRapp.getPosVect());
                nomrot = ipsParRapp.getNomRot();
                rotation = ipsParRapp.getRot();
                // The solver returns positions relative to this piece, and adding posInt and
                // transform.position makes them absolute. A relative (8,0,0) from posInt (16,8,0)
                // becomes (24,8,0).
                Utiles.MyVectInt passage = new Utiles.MyVectInt((ips.getPosInt().getX() + posInt.getX()), (ips.getPosInt().getY() + posInt.getY()), (ips.getPosInt().getZ() + posInt.getZ()));
                Vector3 passagepv = (ips.getPosVect() + transform.position);
                ips.setPosInt(passage);
                ips.setPosVect(passagepv);
            }
        }
        //RELATIONS STRUCTURELLES GROUPEE
        else
        {
            // Groups are tried in order, and within each group the candidate element numbers are
            // tried in order. The first candidate that passes every check is placed and reported.
            int nG = fd.getGroupNumber();
            if (nG > 0)
            {
                for (int i = 0; i < nG; i++)
                {
                    Utiles.Groupe groupe = fd.getGroupeLA(i);
                    // numsElem lists the group elements this piece can act as. A leading -1 means
                    // none, and the group is skipped.
                    int[] numsElem = Jeu.Map.testAppGroupe(new Utiles.IdPosStruct(posInt, id), groupe);
                    if (numsElem[0] != -1)
                    { 
                        for (int j = 0; j < numsElem.Length; j++)
                        {
                            int num = numsElem[j];
                            Utiles.IdPosStringv2 ipsParRapp = fd.getPosRelationMG(num, i, ipsEmplacement.getPosVect(), transform.position, new Utiles.IdPosStruct(Utiles.FonctionsUtiles.getTaille(id), transform.gameObject.GetComponent<MeshRenderer>().bounds.size), forward);

                            if (ipsParRapp != null)
                            {
                                ips = new Utiles.IdPosStruct(ipsParRapp.getPosInt(), ipsParRapp.getPosVect());
                                nomrot = ipsParRapp.getNomRot();
                                rotation = ipsParRapp.getRot();
                                // getPosDiffEl turns the candidate into this piece's offset for
                                // element num, and that offset is then made absolute in the same
                                // way as in the list-A branch.
                                Utiles.IdPosStruct posdiffelem = groupe.getPosDiffEl(num, ips);
                                Utiles.MyVectInt passage = new Utiles.MyVectInt((posdiffelem.getPosInt().getX() + posInt.getX()), (posdiffelem.getPosInt().getY() + posInt.getY()), (posdiffelem.getPosInt().getZ() + posInt.getZ()));
                                Vector3 passagepv = (posdiffelem.getPosVect() + transform.position);
                                ips.setPosInt(passage);
                                ips.setPosVect(passagepv);

                                if (ips != null)
                                {
                                    ips.setId(idinserer);
                                    // Each piece Checkheurt returns must appear in the inserted
                                    // piece's list A at exactly its grid offset from the
                                    // candidate. If any one is missing, the candidate fails.
                                    Utiles.IdPosStruct[] detsOccup = Jeu.Map.Checkheurt(ips, new Utiles.IdPosStruct(posInt, id));
                                    bool testInterdep = true;
                                    if (!Utiles.FonctionsUtiles.estNull(detsOccup))
                                    {
                                        for (int rr = 0; rr < detsOccup.Length; rr++)
                                        {
                                            Utiles.FichDescrSimple fdsdepinter = new Utiles.FichDescrSimple(ipsEmplacement.getId());
                                            Utiles.SuperListe listeA = fdsdepinter.getListeA(detsOccup[rr].getId());
                                            // Offset is the occupant's position minus the
                                            // candidate's position. An occupant at (24,8,0)
                                            // against a candidate at (16,8,0) needs (8,0,0) in
                                            // list A.
                                            Utiles.MyVectInt decalage = new Utiles.MyVectInt(detsOccup[rr].getPosInt().getX() - ips.getPosInt().getX(), detsOccup[rr].getPosInt().getY() - ips.getPosInt().getY(), detsOccup[rr].getPosInt().getZ() - ips.getPosInt().getZ());
                                            // When ListeAParRapp is false the size stays 0, the
                                            // loop never runs and trouve stays false, so any
                                            // occupant without a list-A relation rejects the
                                            // candidate.
                                            int tailleListe = 0;
                                            if (fdsdepinter.ListeAParRapp(detsOccup[rr].getId()))
                                            {
                                                tailleListe = listeA.getTaille();
                                            }
                                            bool trouve = false;
                                            for (int hh = 0; hh < tailleListe; hh++)
                                            {
                                                // SuperListe entries are read from index 1, so hh+1
                                                // runs from 1 to tailleListe.
                                                if ((listeA.getPosIntVect(hh + 1).getPosInt().getX() == decalage.getX()) && (listeA.getPosIntVect(hh + 1).getPosInt().getY() == decalage.getY()) && (listeA.getPosIntVect(hh + 1).getPosInt().getZ() == decalage.getZ()))
                                                {
                                                    trouve = true;
                                                    break;
                                                }
                                            }
                                            if (!trouve)
                                            {
                                                testInterdep = false;
                                                break;
                                            }

                                        }
                                    }

                                    if (testInterdep)
                                    {
                                        // List B gives forbidden offsets for each listed id. The
                                        // candidate fails if a piece with that id already sits at
                                        // the candidate position minus an offset.
                                        string[] tabverif = fd.getIdAyantListeB();
                                        bool autorise = true;
                                        for (int iii = 0; iii < fd.getNobjListeB(); iii++)
                                        {
                                            Utiles.Liste lb = fd.getListeB(tabverif[iii]);
                                            for (int jjj = 0; jjj < lb.getTaille(); jjj++)
                                            {
                                                Utiles.MyVectInt vectint = lb.getElement(jjj);
                                                // For example, a candidate at (16,0,0) with list-B
                                                // vector (8,0,0) looks for tabverif[iii] at (8,0,0).
                                                Utiles.MyVectInt passage1 = new Utiles.MyVectInt((ips.getPosInt().getX() + (-1) * vectint.getX()), (ips.getPosInt().getY() + (-1) * vectint.getY()), (ips.getPosInt().getZ() + (-1) * vectint.getZ()));
                                                if (Jeu.Map.IsThere(new Utiles.IdPosStruct(passage1, tabverif[iii])))
                                                {
                                                    autorise = false;
                                                    break;
                                                }
                                            }
                                            if (!autorise)
                                            {
                                                // POSNULL marks the candidate as failed, and the
                                                // block at the end of this loop body then clears it
                                                // so the next element or group can be tried.
                                                ips = Utiles.FonctionsUtiles.POSNULL();
                                                break;
                                            }
                                        }
                                        if (autorise)
                                        {
                                            // The stored id is built as an optional colour code
                                            // padded to taillemaxcol digits, then an optional
                                            // texture code padded to taillemaxid digits, then the
                                            // rotation name. For example, colour "7" at width 3
                                            // gives "007". The first listed option is used, after
                                            // its first character is dropped and, when there is no
                                            // comma, its last character is trimmed too.
                                            string newid = string.Empty;
                                            //Coloriage...
                                            if (fd.estColoriable())
                                            {
                                                string str = fd.getStringCouleurs();
                                                if (Utiles.FonctionsUtiles.nombreDans(',', str) != 0)
                                                {
                                                    string[] tabcoul = Utiles.FonctionsUtiles.couper(str, ',', (Utiles.FonctionsUtiles.nombreDans(',', str) + 1));
                                                    tabcoul[0] = tabcoul[0].Substring(1);
                                                    for (int k = 0; k < taillemaxcol - tabcoul[0].Length; k++)
                                                    {
                                                        newid += "0";
                                                    }
                                                    newid += tabcoul[0];
                                                }
                                                else
                                                {
                                                    str = str.Substring(1);
                                                    str = Utiles.FonctionsUtiles.EnleverFin(str);
                                                    for (int k = 0; k < (taillemaxcol - str.Length); k++)
                                                    {
                                                        newid += "0";
                                                    }
                                                    newid += str;
                                                }
                                            }
                                            //Texturage
                                            if (fd.estTexturable())
                                            {
                                                string str = fd.getStringTextures();
                                                if (Utiles.FonctionsUtiles.nombreDans(',', str) != 0)
                                                {
                                                    string[] tabText = Utiles.FonctionsUtiles.couper(str, ',', (Utiles.FonctionsUtiles.nombreDans(',', str)+1));
                                                    tabText[0] = tabText[0].Substring(1);
                                                    for (int k = 0; k < taillemaxid - tabText[0].Length; k++)
                                                    {
                                                        newid += "0";
                                                    }
                                                    newid += tabText[0];
                                                }
                                                else
                                                {
                                                    str = str.Substring(1);
                                                    str = Utiles.FonctionsUtiles.EnleverFin(str);
                                                    for (int k = 0; k < (taillemaxid - str.Length); k++)
                                                    {
                                                        newid += "0";
                                                    }
                                                    newid += str;
                                                }
                                            }
                                            newid += nomrot;
                                            // The piece goes into the map as soon as the checks
                                            // pass, before Constructeur is told about the
                                            // position.
                                            Jeu.Map.Ajouter(new Utiles.IdPosString(idinserer, ips.getPosInt(), ips.getPosVect(), newid));
                                        }

                                    }
                                    else
                                    {
                                        ips = Utiles.FonctionsUtiles.POSNULL();
                                    }
                                }
                                else
                                {
                                    ips = Utiles.FonctionsUtiles.POSNULL();
                                }

                                // POSNULL results are detected with estNull, so only a candidate
                                // that passed every check reaches the message below.
                                if (!Utiles.FonctionsUtiles.estNull(ips))
                                {
                                    // For the message, the id field is replaced by the rotation
                                    // name. retour is a fresh struct holding copies of the
                                    // coordinates.
                                    ips.setId(nomrot);
                                    Utiles.IdPosStruct retour = new Utiles.IdPosStruct(new Utiles.MyVectInt(ips.getPosInt().getX(), ips.getPosInt().getY(), ips.getPosInt().getZ()), ips.getId());
                                    retour.setPosVect(ips.getPosVect());
                                    GameObject.Find("Constructeur").SendMessage("YouCanBe", retour);
                                    GameObject.Find("Constructeur").SendMessage("YouCanBeRot", rotation);
                                    fini = true;
                                    break;
                                }
                                else
                                {
                                    // Clears the failed candidate so its rotation name and angles
                                    // cannot reach the next candidate or the final message.
                                    ips = null;
                                    nomrot = string.Empty;
                                    rotation = new Vector3(0, 0, 0);
                                }
                            }
                        }
                        if (fini) break;
                    }
                }
            }
        }

        // Handles the facade and list-A outcomes. It also runs when the group branch found
        // nothing; ips is then null, so POSNULL is sent.
        if (!fini)
        {
            if (ips != null)
            {
                ips.setId(idinserer);
                // Runs the same occupancy and list-B checks as the group branch on the single
                // candidate.
                Utiles.IdPosStruct[] detsOccup = Jeu.Map.Checkheurt(ips, new Utiles.IdPosStruct(posInt, id));
                                bool testInterdep=true;
                                                if (!Utiles.FonctionsUtiles.estNull(detsOccup)){
                                                        for (int rr=0;rr<detsOccup.Length;rr++){
                        Utiles.FichDescrSimple fdsdepinter = new Utiles.FichDescrSimple(ipsEmplacement.getId());
                        Utiles.SuperListe listeA= fdsdepinter.getListeA(detsOccup[rr].getId());
                        Utiles.MyVectInt decalage = new Utiles.MyVectInt(
                            detsOccup[rr].getPosInt().getX() - ips.getPosInt().getX(), 
                            detsOccup[rr].getPosInt().getY() - ips.getPosInt().getY(), 
                            detsOccup[rr].getPosInt().getZ() - ips.getPosInt().getZ());
                        int tailleListe = 0;
                        if (fdsdepinter.ListeAParRapp(detsOccup[rr].getId())){
                            tailleListe = listeA.getTaille();
                        }
                                                        bool trouve=false;
						for (int hh=0;hh<tailleListe;hh++){
							if ( (listeA.getPosIntVect(hh+1).getPosInt().getX()==decalage.getX()) && 
                                                            (listeA.getPosIntVect(hh+1).getPosInt().getY()==decalage.getY()) && 
                                                            (listeA.getPosIntVect(hh+1).getPosInt().getZ()==decalage.getZ()) ){
								trouve=true;
								break;
							}
						}
						if (!trouve){
							testInterdep=false;
							break;
						}

                                                        }
                                                }
		
                if (testInterdep)
                {
                    string[] tabverif = fd.getIdAyantListeB();
                    bool autorise = true;
                    for (int iii = 0; iii < fd.getNobjListeB(); iii++)
                    {
                        Utiles.Liste lb = fd.getListeB(tabverif[iii]);
                        for (int jjj = 0; jjj < lb.getTaille(); jjj++)
                        {
                            Utiles.MyVectInt vectint = lb.getElement(jjj);
                            Utiles.MyVectInt passage = new Utiles.MyVectInt((ips.getPosInt().getX() + (-1) * vectint.getX()), (ips.getPosInt().getY() + (-1) * vectint.getY()), (ips.getPosInt().getZ() + (-1) * vectint.getZ()));
                            if (Jeu.Map.IsThere(new Utiles.IdPosStruct(passage, tabverif[iii])))
                            {
                                autorise = false;
                                break;
                            }
                        }
                        if (!autorise)
                        {
                            Debug.Log("Champ interdit d'un objet");
                            ips = Utiles.FonctionsUtiles.POSNULL();
                            break;
                        }
                    }
                    if (autorise)
                    {
                        string newid = string.Empty;
                        //Coloriage...
                        if (fd.estColoriable())
                        {
                            string str = fd.getStringCouleurs();
                            if (Utiles.FonctionsUtiles.nombreDans(',', str) != 0)
                            {
                                string[] tabcoul = Utiles.FonctionsUtiles.couper(str, ',', (Utiles.FonctionsUtiles.nombreDans(',', str) + 1));
                                tabcoul[0] = tabcoul[0].Substring(1);
                                for (int k = 0; k < taillemaxcol - tabcoul[0].Length; k++)
                                {
                                    newid += "0";
                                }
                                newid += tabcoul[0];
                            }
                            else
                            {
                                str = str.Substring(1);
                                str = Utiles.FonctionsUtiles.EnleverFin(str);
                                for (int k = 0; k < (taillemaxcol - str.Length); k++)
                                {
                                    newid += "0";
                                }
                                newid += str;
                            }
                        }
                        //Texturage
                        if (fd.estTexturable())
                        {
                            string str = fd.getStringTextures();
                            if (Utiles.FonctionsUtiles.nombreDans(',', str) != 0)
                            {
                                string[] tabText = Utiles.FonctionsUtiles.couper(str, ',', (Utiles.FonctionsUtiles.nombreDans(',', str) + 1));
                                tabText[0] = tabText[0].Substring(1);
                                for (int k = 0; k < taillemaxid - tabText[0].Length; k++)
                                {
                                    newid += "0";
                                }
                                newid += tabText[0];
                            }
                            else
                            {
                                str = str.Substring(1);
                                str = Utiles.FonctionsUtiles.EnleverFin(str);
                                for (int k = 0; k < taillemaxid - str.Length; k++)
                                {
                                    newid += "0";
                                }
                                newid += str;
                            }
                        }
                        newid += nomrot;
                        // For special kind 2, an aimed point more than 0.49 below this piece, or
                        // between 0 and 0.49 above it, flips the piece. The last two characters of
                        // the id are swapped for a paired rotation name and the z angle becomes
                        // 180. For example, diff -0.6 with "R3" gives an id ending "R1".
                        if (fd.estSpecial() && fd.getNumSpecialite()==2){
                            float diff = tabParams[0].getPosVect().y - transform.position.y;
                            if ((diff < -0.49f))
                            {
                                newid = newid.Remove(newid.Length - 2);
                                rotation = new Vector3(rotation.x, rotation.y, 180);
                                if (nomrot == "R2")
                                    newid += "R0";
                                else if (nomrot == "R3")
                                    newid += "R1";
                                else if (nomrot == "R4")
                                    newid += "R6";
                                else if (nomrot == "R5")
                                    newid += "R7";
                            }
                            else if (diff < 0.49f && diff > 0)
                            {
                                newid = newid.Remove(newid.Length - 2);
                                rotation = new Vector3(rotation.x, rotation.y, 180);
                                if (nomrot == "R2")
                                    newid += "R0";
                                else if (nomrot == "R3")
                                    newid += "R1";
                                else if (nomrot == "R4")
                                    newid += "R6";
                                else if (nomrot == "R5")
                                    newid += "R7";
                            }
                            // Reads the rotation name back from the end of the id, so the message
                            // carries the swapped name.
                            nomrot=string.Empty+newid[newid.Length-2]+newid[newid.Length-1];
                        }
                        Jeu.Map.Ajouter(new Utiles.IdPosString(idinserer, ips.getPosInt(), ips.getPosVect(), newid));
                    }
                }
                else
                {
                    Debug.Log("Il y a heurt.");
                    ips = Utiles.FonctionsUtiles.POSNULL();
                }
			}
			else{
				ips=Utiles.FonctionsUtiles.POSNULL();
			}

			// The message is sent even for POSNULL, so on this path Constructeur always gets a
			// position followed by a rotation.
			if (!Utiles.FonctionsUtiles.estNull(ips)){
				ips.setId(nomrot);
			}
			GameObject.Find("Constructeur").SendMessage("YouCanBe",ips);
			GameObject.Find("Constructeur").SendMessage("YouCanBeRot",rotation);
		}
	}
	public string getId(){
		return id;
	}
	public Utiles.MyVectInt getPosInt(){
		return posInt;
	}
	public void setId(string newId){
		id=newId;
	}
	public void setPosInt(Utiles.MyVectInt npos){
		posInt=new Utiles.MyVectInt(npos.getX(),npos.getY(),npos.getZ());
	}
	/// <summary>
	/// Builds a new struct on each call from the current position and id.
	/// </summary>
	public Utiles.IdPosStruct getIdPos(){
	    return new Utiles.IdPosStruct(posInt, id);
	}
	/// <summary>
	/// Succeeds only if idTexture appears in the piece's allowed texture list. For a colourable
	/// piece, taillemaxcol is passed so the colour digits ahead of it can be skipped.
	/// </summary>
	public bool texturer(string idTexture){
		int taillemaxid=Utiles.FonctionsUtiles.obtenirMaxIdInv().ToString().Length-1;
		int taillemaxcol=Utiles.FonctionsUtiles.obtenirMaxColsInv().ToString().Length-1;

		Utiles.FichDescr fd = new Utiles.FichDescr(id);
		if (fd.estTexturable()){
			// Drops the first character of the texture string, trims its end with EnleverFin and
			// splits the rest on commas. idTexture must equal one of the pieces exactly.
			string liste= Utiles.FonctionsUtiles.getLast(fd.getStringTextures(),1);
			liste=Utiles.FonctionsUtiles.EnleverFin(liste);
			string[] coup = Utiles.FonctionsUtiles.couper(liste,',',(Utiles.FonctionsUtiles.nombreDans(',',liste)+1));
			for (int i=0;i<coup.Length;i++){
				if (coup[i]==idTexture){
					if (fd.estColoriable()){
						// The second argument is the colour-prefix width for colourable pieces and
						// 0 otherwise.
						Jeu.Map.modifierAtrbts(new Utiles.IdPosString(id,posInt,idTexture), taillemaxcol);
					}
					else{
						Jeu.Map.modifierAtrbts(new Utiles.IdPosString(id,posInt,idTexture), 0);
					}
					return true;
				}
			}
		}
		return false;
	}
	public bool colorier(int numCoul){
		Utiles.FichDescr fd = new Utiles.FichDescr(id);
		if (fd.estColoriable()){
			string liste= Utiles.FonctionsUtiles.getLast(fd.getStringCouleurs(),1);
			liste=Utiles.FonctionsUtiles.EnleverFin(liste);
			string[] coup = Utiles.FonctionsUtiles.couper(liste,',',(Utiles.FonctionsUtiles.nombreDans(',',liste)+1));
			for (int i=0;i<coup.Length;i++){
				// Each listed colour is parsed as an integer, so a non-numeric entry makes
				// int.Parse throw.
				if (int.Parse(coup[i])==numCoul){
					string numTexte=numCoul.ToString();
					int taille=numTexte.Length;
					int taillemaxcol=Utiles.FonctionsUtiles.obtenirMaxColsInv().ToString().Length-1;
					// Left-pads the colour to the colour width, so 12 at width 3 becomes "012". A
					// number longer than the width is kept whole.
					int taillecompleter=taillemaxcol-taille;
					string codeCoul=numTexte;
					for (int x=0;x<taillecompleter;x++){
						codeCoul="0"+codeCoul;
					}
					Jeu.Map.modifierAtrbts(new Utiles.IdPosString(id,posInt,codeCoul), 0);
					return true;
				}
			}
		}
		return false;
	}
	public bool retirer(){
	    // Pieces marked "-x" stay in place, and false tells the caller nothing was removed.
	    if (indestructibilite!="-x")
	    {
	        Jeu.Map.Enlever(new Utiles.IdPosStruct(posInt, id));
	        return true;
	    }
	    else
	    {
	        return false;
	    }
	}
	public void setIndestructibilite(string indest){
		indestructibilite=indest;
	}
    public void setNomRot(string nr)
    {
        nomRotation = nr;
    }
    public string getNomRot()
    {
        return nomRotation;
    }
}

/// <summary>
/// Parses a cube record. x starts at index taillemaxid + 2, x and y each end at a comma and z ends
/// at ']'. Any text after ']' is an attribute tail: colour or texture, then an optional "-x" and
/// then an optional "-i".
/// </summary>
class DetailsCube{
	private int x;
	private int y;
	private int z;
	private string colText;
	private string invisb;
	private string indest;
	public DetailsCube(string det){
		int taillemaxid=Utiles.FonctionsUtiles.obtenirMaxIdInv().ToString().Length-1;
		int index=taillemaxid+2;
		char temp=det[index];
		string tempStg=string.Empty;
		while(temp!=','){
			tempStg+=temp;
			index++;
			temp=det[index];
		}
		x=int.Parse(tempStg);
		index++;
		temp=det[index];
		tempStg=string.Empty;
		while (temp !=','){
			tempStg+=temp;
			index++;
			temp=det[index];
		}
		y=int.Parse(tempStg);
		index++;
		temp=det[index];
		tempStg=string.Empty;
		while(temp!=']'){
			tempStg+=temp;
			index++;
			temp=det[index];
		}
		z=int.Parse(tempStg);

                string TextColInv=string.Empty; 
		// The tail is read only when ']' is not the last character. Without a tail, all three
		// attributes stay empty.
		if (index<det.Length-1){
			index++;
			temp=det[index];
			tempStg=string.Empty;
			while (index<det.Length-1){
				tempStg+=temp;
				index++;
				temp=det[index];
			}
                        // The loop stops before the final character, so it is appended here.
                        tempStg+=temp;
                        TextColInv=tempStg;
		}
		if (TextColInv==string.Empty){
			indest=string.Empty;
			colText=string.Empty;
			invisb=string.Empty;
		}
		else{
			// Suffixes are matched from the end, with "-i" last and "-x" before it. For example,
			// "012-x-i" gives invisb "-i", indest "-x" and colText "012".
			if ( (TextColInv.Length>=2) && (TextColInv[TextColInv.Length-2] == '-')&& (TextColInv[TextColInv.Length-1] == 'i') ){
				invisb="-i";
				if ( (TextColInv.Length>=4) && (TextColInv[TextColInv.Length-4] == '-')&& (TextColInv[TextColInv.Length-3] == 'x') ){
					indest="-x";
					colText=TextColInv;
					colText=colText.Remove(colText.Length-4);
				}
				else{
					indest=string.Empty;
					colText=TextColInv;
					colText=colText.Remove(colText.Length-2);
				}
			}
			else{
				invisb=string.Empty;
				if ( (TextColInv.Length>=2) && (TextColInv[TextColInv.Length-2] == '-')&& (TextColInv[TextColInv.Length-1] == 'x') ){
					indest="-x";
					colText=TextColInv;
					colText=colText.Remove(colText.Length-2);
				}
				else{
					indest=string.Empty;
					colText=TextColInv;
				}
			}
		}
	}
	public int getX(){
		return x;
	}
	public int getY(){
		return y;
	}
	public int getZ(){
		return z;
	}
	public bool estTextOuColouInv(){
		// Only colour/texture or invisibility counts here. A tail that is just "-x" returns false.
		if ( (colText!=string.Empty)||(invisb!=string.Empty) ){
			return true;
		}
		return false;
	}
	public string obtenirAttribNoIndest(){
		return colText+invisb;
	}
	public string obtenirAttribWIndest(){
		return colText+indest+invisb;
	}
	public bool estIndestructible(){
		if (indest=="-x"){
			return true;
		}
		return false;
	}
	public string getIndest(){
		return indest;
	}
}

/// <summary>
/// Parses an object record: the grid position inside the first parentheses, then, after skipping
/// two characters, three float world coordinates up to ')'. What follows holds the attribute text
/// and either a "-x" marker or a rotation name.
/// </summary>
class DetailsObjets{
	private Vector3 posObjet;
	private string IdColText;
	public string nomRot;
	public string indest;
	private Utiles.MyVectInt posObjInt;
	public DetailsObjets(string dets){
		int q=1;
		char c=dets[q];
		string s=string.Empty;
		while (c!=')'){
			s+=c;
			q++;
			c=dets[q];
		}
		posObjInt=new Utiles.MyVectInt(s);
		s=string.Empty;
		q+=2;
		c=dets[q];
		while (c!=','){
			s+=c;
			q++;
			c=dets[q];
		}
		// The invariant culture makes '.' the decimal separator whatever the system locale.
		float xobjet=float.Parse(s,System.Globalization.CultureInfo.InvariantCulture);
		q+=1;
		c=dets[q];
		s=string.Empty;
		while (c!=','){
			s+=c;
			q++;
			c=dets[q];
		}
		float yobjet=float.Parse(s,System.Globalization.CultureInfo.InvariantCulture);
		q+=1;
		c=dets[q];
		s=string.Empty;
		while (c!=')'){
			s+=c;
			q++;
			c=dets[q];
		}
		float zobjet=float.Parse(s,System.Globalization.CultureInfo.InvariantCulture);
		posObjet= new Vector3(xobjet,yobjet,zobjet);

		string stocke=Utiles.FonctionsUtiles.obtenirJusqu('R',q+1,dets);
		// A record whose attribute text ends in "-x" gets "PAS" as its rotation, and the rest of
		// the string is not read.
		if ( (stocke[stocke.Length-2] == '-')&& (stocke[stocke.Length-1] == 'x') ){
			nomRot="PAS";
			indest="-x";
			IdColText=stocke;
			IdColText=IdColText.Remove(IdColText.Length-2);
		}
		else{
			indest=string.Empty;
			IdColText=stocke;
			// When nothing follows the attribute text, the rotation is "PAS". Otherwise everything
			// after it becomes the rotation name.
			if (dets.Length==q+1+stocke.Length){
				nomRot="PAS";
			}
			else{
				nomRot=Utiles.FonctionsUtiles.getLast(dets,q+1+stocke.Length);
			}
		}
	}
	public string getIdAttribNoIndest(){
		return IdColText;
	}
	public string getIdAttribWIndest(){
		return IdColText+indest;
	}
	/// <summary>
	/// "PAS" stands for no rotation, so the name is left out. When present, it goes between the
	/// attribute text and the marker.
	/// </summary>
	public string getIdAttribRot(){
		if (nomRot!="PAS"){
			return IdColText+nomRot+indest;
		}
		return IdColText+indest	;
	}
	public string getNomRot(){
		return nomRot;
	}
	public Vector3 getPos(){
		return posObjet;
	}
	public string getIndest(){
		return indest;
	}
	/// <summary>
	/// Copies from indexDou to the end. It returns an empty string when indexDou is at or past the
	/// length.
	/// </summary>
	private string getLast(string str,int indexDou){
		string retour=string.Empty;
		for (int i=indexDou;i<str.Length;i++){
			char temp=str[i];
			retour+=temp;
		}
		return retour;
	}
	public Utiles.MyVectInt getPosInt(){
		return posObjInt;
	}

}
