/*
 * Loads an object description from a text file in the resources folder and answers lookups on it
 * by sensor id. The constructor reads the file strictly line by line. It reads a header and a
 * "cube normal" flag. Then it reads either the grid size, gravity cube and rotation system
 * followed by per-sensor records, or fixed cube values with the per-sensor records taken from
 * "cn.txt". Each record can fill three parallel array pairs: list A (six per-face lists with
 * rotation labels), list B (positions) and a RelationsMO, each paired with its sensor id and a
 * running count. The lookup methods map every id accepted by getCN to "cn", search those arrays,
 * and getPosRelationMO turns a click on a face into a cell number for the matching RelationsMO.
 */
using System.IO;
using UnityEngine;
using sydenor;

namespace Utiles
{
    /// <summary>
    /// All state is set in the constructor; the public methods shown only read it, though
    /// getIdAyantListeB hands out the internal id array itself, so writes through that array reach
    /// this instance.
    /// </summary>
    public class FichDescrSimple
    {
        /// <summary>
        /// After the constructor this holds the second header line, since the header loop assigns
        /// twice; no method here returns it.
        /// </summary>
        string nom = string.Empty;

        //cube normal ou pas
        bool isCN;

        //dimensions grille (donc aire de construction)
        MyVectInt dimensions;

        //position du cube-origine dans la grille
        MyVectInt posCubeGravite;

        //systeme de rotation
        SysRot systemeDeRotation;

        //listes A propres a l'objet
        string[] idAyantListeA;
        /// <summary>
        /// Parallel to idAyantListeA: slot i holds the six-face list built for the sensor id stored
        /// at idAyantListeA[i]. Only slots below nObjetsA are filled; the rest stay null.
        /// </summary>
        SuperListe[] listesA;
        /// <summary>
        /// Number of filled slots in listesA and idAyantListeA; it starts at the default 0 and is
        /// also the index of the next slot to write, so it must stay below limite.
        /// </summary>
        int nObjetsA;

        //listes B propres a l'objet
        string[] idAyantListeB; //id du capteur a qui appartient la liste
        /// <summary>
        /// Parallel to idAyantListeB; each slot is one position list built from an inverse record,
        /// a beam record or a shifted A-list record, depending on the LB type line.
        /// </summary>
        Liste[] listesB;
        /// <summary>
        /// Number of filled slots in listesB and idAyantListeB, and the next slot to write;
        /// incremented only once a list is complete.
        /// </summary>
        int nObjetsB;

        //relations avec les autres objets
        string[] idAyantRmo;
        /// <summary>
        /// Parallel to idAyantRmo; one RelationsMO is parsed from a record's relation line whenever
        /// that line is anything other than "Non".
        /// </summary>
        RelationsMO[] rmo;
        /// <summary>
        /// Number of filled slots in rmo and idAyantRmo; getPosRelationMO searches only below this
        /// count.
        /// </summary>
        int nObjRmo;

        /// <summary>
        /// Field initialisers run before the constructor body, so this is already set when the six
        /// arrays are sized. Each array holds at most limite records of its kind; a description
        /// with more non-empty records of one kind makes the next write throw
        /// IndexOutOfRangeException.
        /// </summary>
        int limite = FonctionsUtiles.obtenirMaxPosRelLAB();

        //constructeur
        public FichDescrSimple(string id)
        {
            //on ouvre le fichier
            // The path is the resources folder plus id plus ".txt". The constructor reads this
            // file line by line, so its line order must match the reads below exactly.
            using StreamReader objet = new StreamReader(SceneMgr.getRessourcesFolder() + id + ".txt"); //on ouvre le fichier

            //on passe l'en-tete
            for (int i = 1; i <= 2; i++)
            {
                // The loop assigns twice, so only the second header line is kept and the first is
                // dropped. Both lines must exist, or every later read is shifted by one.
                nom = objet.ReadLine();
            }

            //cube normal ou non
            string tampon = string.Empty;
            // Third line of the object file decides the branch. Only the exact text "cube normal"
            // sets isCN; any other text, or null at end of file, sends reading down the branch
            // that takes everything from this same file.
            tampon = objet.ReadLine();
            if (tampon == "cube normal")
            {
                isCN = true;
            }
            else
            {
                isCN = false;
            }

            if (!(isCN))
            {
                //archi displie definie par dimensions
                dimensions = new MyVectInt(objet.ReadLine());

                //cube gravite
                posCubeGravite = new MyVectInt(objet.ReadLine());

                //systeme de rotation
                tampon = objet.ReadLine();
                // "inexistant" and "normal" need no extra lines; each gets a one-slot array whose
                // single element stays null, so the next line read is already the first sensor id.
                if (tampon == "inexistant")
                {
                    string[] rots = new string[1];
                    systemeDeRotation = new SysRot(tampon, rots);
                }
                else if (tampon == "normal")
                {
                    string[] rots = new string[1];
                    systemeDeRotation = new SysRot(tampon, rots);
                }
                else
                {
                    // Any other type text is followed by a count line parsed with int.Parse
                    // (non-numeric text throws FormatException) and then that many rotation lines.
                    // The type is stored as "personnalise" whatever the text was. Example: lines
                    // "x", "2", "a", "b" give rots {"a","b"}.
                    string[] rots = new string[int.Parse(objet.ReadLine())];
                    for (int i = 0; i < rots.Length; i++)
                    {
                        rots[i] = objet.ReadLine();
                    }
                    systemeDeRotation = new SysRot("personnalise", rots);
                }

                //tout le reste
                //on instancie avec les limites 
                idAyantListeA = new string[limite];
                // The arrays are sized before the record loop, which fills them upward from slot 0
                // through the three counters. nObjRmo is reset here while nObjetsA and nObjetsB
                // keep their default 0.
                idAyantListeB = new string[limite];
                listesA = new SuperListe[limite];
                listesB = new Liste[limite];
                idAyantRmo = new string[limite];
                rmo = new RelationsMO[limite];
                nObjRmo = 0;

                //les listes A
                tampon = objet.ReadLine();

                // Each record has this line order: sensor id (already in tampon on the first
                // pass), LA type, optional LA block, LB type, optional LB block, relation line,
                // then a closing line that either ends the loop or is the next sensor id.
                bool continuer = true;
                while (continuer)
                {
                    //id capteur auquel ce rapporte LA
                    string idCapteur = tampon;

                    // "LA - vide" means this sensor has no list A and no further LA lines follow.
                    // Any other text starts an LA block: a skipped name line, six face blocks, and
                    // a skipped LB-rapp line. Only the exact text "LA - rotations inscrites"
                    // changes how faces are built.
                    string typeLA = objet.ReadLine();
                    if (typeLA != "LA - vide")
                    {

                        //id capteur auquel la LA est associee
                        idAyantListeA[nObjetsA] = idCapteur;

                        //LA - nom
                        objet.ReadLine();


                        ////////////////////
                        //haut
                        tampon = objet.ReadLine();
                        // A face block is one line equal to "Haut - vide", or a list line followed
                        // by a position line. The same shape repeats for Bas, Gauche, Droite,
                        // Devant and Derriere in that fixed order, so a missing or extra line
                        // shifts every later face.
                        ListeAssociee laH;
                        if (tampon == "Haut - vide")
                        {
                            // An empty face is built with ListeAssociee(false) and no position
                            // line is read, so the next ReadLine returns the Bas line.
                            laH = new ListeAssociee(false);

                        }
                        else
                        {
                            // The same count 7 goes to getLast for both the list line and the
                            // position line of this face. The other faces use 6 for Bas, 9 for
                            // Gauche, Droite and Devant, and 11 for Derriere, in both A and B
                            // lists.
                            string idMH = Utiles.FonctionsUtiles.getLast(tampon, 7);
                            tampon = objet.ReadLine();
                            string posMH = Utiles.FonctionsUtiles.getLast(tampon, 7);

                            //liste de rotations
                            if (systemeDeRotation.getTypeSr() == "inexistant")
                            {
                                // When the rotation type is "inexistant", each element gets an
                                // empty label and the LA type is not consulted, so even a
                                // "rotations inscrites" list line is parsed by Liste directly.
                                // Sizing from getTaille gives setListeRot one label per element.
                                laH = new ListeAssociee(new Liste(idMH), new ListeVect3(posMH));
                                string[] ll = new string[laH.getTaille()];
                                for (int i = 0; i < laH.getTaille(); i++)
                                {
                                    ll[i] = string.Empty;
                                }
                                laH.setListeRot(ll);
                            }
                            else
                            {

                                if (typeLA == "LA - rotations inscrites")
                                {
                                    // With "LA - rotations inscrites" the list line also carries
                                    // rotations. ListeAndRot splits it; its list feeds the
                                    // ListeAssociee and its strings become the labels, so no
                                    // default label is generated.
                                    ListeAndRot lee = new ListeAndRot(idMH);
                                    laH = new ListeAssociee(lee.getListe(), new ListeVect3(posMH));
                                    laH.setListeRot(lee.getListeString());
                                }
                                else
                                {
                                    laH = new ListeAssociee(new Liste(idMH), new ListeVect3(posMH));
                                    // Otherwise one default label is repeated for every element:
                                    // the face name "RH" for a "normal" system, else the index
                                    // label "R0". Across the six faces the pairs are RH/R0, RB/R1,
                                    // RG/R2, RD/R3, RDev/R4 and RDer/R5.
                                    if (systemeDeRotation.getTypeSr() == "normal")
                                    {
                                        string[] ll = new string[laH.getTaille()];
                                        for (int i = 0; i < laH.getTaille(); i++)
                                        {
                                            ll[i] = "RH";
                                        }
                                        laH.setListeRot(ll);
                                    }
                                    else
                                    {
                                        string[] ll = new string[laH.getTaille()];
                                        for (int i = 0; i < laH.getTaille(); i++)
                                        {
                                            ll[i] = "R0";
                                        }
                                        laH.setListeRot(ll);
                                    }
                                }

                            }

                        }

                        ///////////////////
                        //bas
                        tampon = objet.ReadLine();
                        ListeAssociee laB;
                        if (tampon == "Bas - vide")
                        {
                            laB = new ListeAssociee(false);
                        }
                        else
                        {
                            // Bas uses count 6 on its list and position lines. Its labels follow
                            // the same three-way rule as Haut, giving "RB" or "R1".
                            string idMB = Utiles.FonctionsUtiles.getLast(tampon, 6);
                            tampon = objet.ReadLine();
                            string posMB = Utiles.FonctionsUtiles.getLast(tampon, 6);

                            //liste de rotations
                            if (systemeDeRotation.getTypeSr() == "inexistant")
                            {
                                laB = new ListeAssociee(new Liste(idMB), new ListeVect3(posMB));
                                string[] ll = new string[laB.getTaille()];
                                for (int i = 0; i < laB.getTaille(); i++)
                                {
                                    ll[i] = string.Empty;
                                }
                                laB.setListeRot(ll);
                            }
                            else
                            {
                                if (typeLA == "LA - rotations inscrites")
                                {
                                    ListeAndRot lee = new ListeAndRot(idMB);
                                    laB = new ListeAssociee(lee.getListe(), new ListeVect3(posMB));
                                    laB.setListeRot(lee.getListeString());
                                }
                                else
                                {
                                    laB = new ListeAssociee(new Liste(idMB), new ListeVect3(posMB));
                                    if (systemeDeRotation.getTypeSr() == "normal")
                                    {
                                        string[] ll = new string[laB.getTaille()];
                                        for (int i = 0; i < laB.getTaille(); i++)
                                        {
                                            ll[i] = "RB";
                                        }
                                        laB.setListeRot(ll);
                                    }
                                    else
                                    {
                                        string[] ll = new string[laB.getTaille()];
                                        for (int i = 0; i < laB.getTaille(); i++)
                                        {
                                            ll[i] = "R1";
                                        }
                                        laB.setListeRot(ll);
                                    }
                                }

                            }

                        }

                        ////////////////
                        //gauche
                        tampon = objet.ReadLine();
                        ListeAssociee laG;
                        if (tampon == "Gauche - vide")
                        {
                            laG = new ListeAssociee(false);
                        }
                        else
                        {
                            // Gauche is the third face; its defaults are "RG" for a normal system
                            // and "R2" otherwise, and both of its lines are passed to getLast with
                            // count 9.
                            string idMG = Utiles.FonctionsUtiles.getLast(tampon, 9);
                            tampon = objet.ReadLine();
                            string posMG = Utiles.FonctionsUtiles.getLast(tampon, 9);

                            //liste rotations
                            if (systemeDeRotation.getTypeSr() == "inexistant")
                            {
                                laG = new ListeAssociee(new Liste(idMG), new ListeVect3(posMG));
                                string[] ll = new string[laG.getTaille()];
                                for (int i = 0; i < laG.getTaille(); i++)
                                {
                                    ll[i] = string.Empty;
                                }
                                laG.setListeRot(ll);
                            }
                            else
                            {
                                if (typeLA == "LA - rotations inscrites")
                                {
                                    ListeAndRot lee = new ListeAndRot(idMG);
                                    laG = new ListeAssociee(lee.getListe(), new ListeVect3(posMG));
                                    laG.setListeRot(lee.getListeString());
                                }
                                else
                                {
                                    laG = new ListeAssociee(new Liste(idMG), new ListeVect3(posMG));
                                    if (systemeDeRotation.getTypeSr() == "normal")
                                    {
                                        string[] ll = new string[laG.getTaille()];
                                        for (int i = 0; i < laG.getTaille(); i++)
                                        {
                                            ll[i] = "RG";
                                        }
                                        laG.setListeRot(ll);
                                    }
                                    else
                                    {
                                        string[] ll = new string[laG.getTaille()];
                                        for (int i = 0; i < laG.getTaille(); i++)
                                        {
                                            ll[i] = "R2";
                                        }
                                        laG.setListeRot(ll);
                                    }
                                }

                            }

                        }


                        ///////////////
                        //droite
                        tampon = objet.ReadLine();
                        ListeAssociee laD;
                        if (tampon == "Droite - vide")
                        {
                            laD = new ListeAssociee(false);
                        }
                        else
                        {
                            // Droite, fourth in the order, reuses count 9 and gets "RD" or "R3" as
                            // its default label.
                            string idMD = Utiles.FonctionsUtiles.getLast(tampon, 9);
                            tampon = objet.ReadLine();
                            string posMD = Utiles.FonctionsUtiles.getLast(tampon, 9);

                            //liste rotations
                            if (systemeDeRotation.getTypeSr() == "inexistant")
                            {
                                laD = new ListeAssociee(new Liste(idMD), new ListeVect3(posMD));
                                string[] ll = new string[laD.getTaille()];
                                for (int i = 0; i < laD.getTaille(); i++)
                                {
                                    ll[i] = string.Empty;
                                }
                                laD.setListeRot(ll);
                            }
                            else
                            {
                                if (typeLA == "LA - rotations inscrites")
                                {
                                    ListeAndRot lee = new ListeAndRot(idMD);
                                    laD = new ListeAssociee(lee.getListe(), new ListeVect3(posMD));
                                    laD.setListeRot(lee.getListeString());
                                }
                                else
                                {
                                    laD = new ListeAssociee(new Liste(idMD), new ListeVect3(posMD));
                                    if (systemeDeRotation.getTypeSr() == "normal")
                                    {
                                        string[] ll = new string[laD.getTaille()];
                                        for (int i = 0; i < laD.getTaille(); i++)
                                        {
                                            ll[i] = "RD";
                                        }
                                        laD.setListeRot(ll);
                                    }
                                    else
                                    {
                                        string[] ll = new string[laD.getTaille()];
                                        for (int i = 0; i < laD.getTaille(); i++)
                                        {
                                            ll[i] = "R3";
                                        }
                                        laD.setListeRot(ll);
                                    }
                                }

                            }

                        }


                        ////////////////
                        //devant
                        tampon = objet.ReadLine();
                        ListeAssociee laDev;
                        if (tampon == "Devant - vide")
                        {
                            laDev = new ListeAssociee(false);
                        }
                        else
                        {
                            // Devant, fifth face, also uses count 9; its defaults are "RDev" or
                            // "R4".
                            string idMDev = Utiles.FonctionsUtiles.getLast(tampon, 9);
                            tampon = objet.ReadLine();
                            string posMDev = Utiles.FonctionsUtiles.getLast(tampon, 9);

                            //liste rotations
                            if (systemeDeRotation.getTypeSr() == "inexistant")
                            {
                                laDev = new ListeAssociee(new Liste(idMDev), new ListeVect3(posMDev));
                                string[] ll = new string[laDev.getTaille()];
                                for (int i = 0; i < laDev.getTaille(); i++)
                                {
                                    ll[i] = string.Empty;
                                }
                                laDev.setListeRot(ll);
                            }
                            else
                            {
                                if (typeLA == "LA - rotations inscrites")
                                {
                                    ListeAndRot lee = new ListeAndRot(idMDev);
                                    laDev = new ListeAssociee(lee.getListe(), new ListeVect3(posMDev));
                                    laDev.setListeRot(lee.getListeString());
                                }
                                else
                                {
                                    laDev = new ListeAssociee(new Liste(idMDev), new ListeVect3(posMDev));
                                    if (systemeDeRotation.getTypeSr() == "normal")
                                    {
                                        string[] ll = new string[laDev.getTaille()];
                                        for (int i = 0; i < laDev.getTaille(); i++)
                                        {
                                            ll[i] = "RDev";
                                        }
                                        laDev.setListeRot(ll);
                                    }
                                    else
                                    {
                                        string[] ll = new string[laDev.getTaille()];
                                        for (int i = 0; i < laDev.getTaille(); i++)
                                        {
                                            ll[i] = "R4";
                                        }
                                        laDev.setListeRot(ll);
                                    }
                                }

                            }

                        }


                        //////////////////////
                        //derriere
                        tampon = objet.ReadLine();
                        ListeAssociee laDer;
                        if (tampon == "Derriere - vide")
                        {
                            laDer = new ListeAssociee(false);
                        }
                        else
                        {
                            // Derriere is the last face and the only one with count 11; its
                            // defaults are "RDer" or "R5".
                            string idMDer = Utiles.FonctionsUtiles.getLast(tampon, 11);
                            tampon = objet.ReadLine();
                            string posMDer = Utiles.FonctionsUtiles.getLast(tampon, 11);
                            //liste rotations
                            if (systemeDeRotation.getTypeSr() == "inexistant")
                            {
                                laDer = new ListeAssociee(new Liste(idMDer), new ListeVect3(posMDer));
                                string[] ll = new string[laDer.getTaille()];
                                for (int i = 0; i < laDer.getTaille(); i++)
                                {
                                    ll[i] = string.Empty;
                                }
                                laDer.setListeRot(ll);
                            }
                            else
                            {
                                if (typeLA == "LA - rotations inscrites")
                                {
                                    ListeAndRot lee = new ListeAndRot(idMDer);
                                    laDer = new ListeAssociee(lee.getListe(), new ListeVect3(posMDer));
                                    laDer.setListeRot(lee.getListeString());
                                }
                                else
                                {
                                    laDer = new ListeAssociee(new Liste(idMDer), new ListeVect3(posMDer));
                                    if (systemeDeRotation.getTypeSr() == "normal")
                                    {
                                        string[] ll = new string[laDer.getTaille()];
                                        for (int i = 0; i < laDer.getTaille(); i++)
                                        {
                                            ll[i] = "RDer";
                                        }
                                        laDer.setListeRot(ll);
                                    }
                                    else
                                    {
                                        string[] ll = new string[laDer.getTaille()];
                                        for (int i = 0; i < laDer.getTaille(); i++)
                                        {
                                            ll[i] = "R5";
                                        }
                                        laDer.setListeRot(ll);
                                    }
                                }

                            }

                        }

                        // The six faces are combined in the order haut, bas, gauche, droite,
                        // devant, derriere. Slot nObjetsA matches the id written before the faces
                        // were read, which keeps listesA and idAyantListeA aligned.
                        listesA[nObjetsA] = new SuperListe(laH, laB, laG, laD, laDev, laDer);
                        nObjetsA++;

                        //pour passer LB-rapp
                        objet.ReadLine();

                    }

                    // The LB type line is read whether or not list A was present. "LB - vide"
                    // skips straight to the relation line. "LB - inverse" has no further lines.
                    // Any other text is followed by a skipped line, then a beam line or six face
                    // lines, then an end line.
                    string typeLB = objet.ReadLine();
                    if (typeLB != "LB - vide")
                    {

                        //id capteur auquel la LB est associee
                        idAyantListeB[nObjetsB] = idCapteur;

                        if (typeLB == "LB - inverse")
                        {
                            //LB inverse d'un capteur independant
                            FichDescrSimple fd;
                            // For the "cn" sensor the inverse comes from descriptor "00"; any
                            // other sensor id opens that sensor's own description. That descriptor
                            // is then asked for its list B about this object's id, which getListeB
                            // maps to "cn" when getCN accepts it.
                            if (idCapteur == "cn")
                            {
                                fd = new FichDescrSimple("00");
                            }
                            else
                            {
                                fd = new FichDescrSimple(idCapteur);
                            }
                            Liste listeBinverse = fd.getListeB(id);
                            // Each position of the other list is negated and written as text.
                            // Example: (1,0,-2) and (0,3,1) give "L=C{(-1,0,2),(0,-3,-1)," which
                            // then goes through EnleverFin before the Liste string constructor
                            // parses it. An empty source list leaves just "L=C{" before
                            // EnleverFin.
                            string texteListe = "L=C{";
                            for (int i = 0; i < listeBinverse.getTaille(); i++)
                            {
                                MyVectInt posElement = listeBinverse.getElement(i);
                                texteListe += "(" + (-1 * posElement.getX()).ToString() + "," + (-1 * posElement.getY()).ToString() + "," + (-1 * posElement.getZ()).ToString() + ")";
                                texteListe += ",";
                            }
                            texteListe = Utiles.FonctionsUtiles.EnleverFin(texteListe);
                            listesB[nObjetsB] = new Liste(texteListe);
                            nObjetsB++;
                        }
                        else
                        {


                            //liste poutre
                            objet.ReadLine();
                            // The line before this one was skipped unread. This line must be
                            // non-empty, because its first character is tested next.
                            tampon = objet.ReadLine();

                            // A line starting with 'p' is a beam list. Any other line is the Haut
                            // line of a shifted A list, and the five remaining face lines follow.
                            if (tampon[0] == 'p')
                            {
                                //cest une liste poutre
                                int indexLire = 8;
                                // The line must be longer than eight characters, or this index
                                // throws.
                                char lu = tampon[indexLire];
                                // Each beam is written as two parenthesised triples, origin then
                                // dimensions, so half the number of ')' gives the beam count. Four
                                // ')' give two beams; an odd count rounds down through integer
                                // division.
                                int nPoutres = Utiles.FonctionsUtiles.nombreDans(')', tampon) / 2;

                                MyVectInt[] posPp = new MyVectInt[nPoutres];
                                MyVectInt[] dimPp = new MyVectInt[nPoutres];

                                int tailleLb = 0;


                                for (int i = 0; i < nPoutres; i++)
                                {
                                    //pour POPOC de POintOrigineCoin
                                    indexLire++;
                                    // The first origin starts at index 9, which is 8 plus this
                                    // increment. Later origins start six characters after the
                                    // previous dimensions' ')', five from the step near the end of
                                    // the loop body plus this increment. Characters up to the next
                                    // ')' become the origin text.
                                    lu = tampon[indexLire];
                                    string posFirstPoint = string.Empty;
                                    while (lu != ')')
                                    {
                                        posFirstPoint += lu;
                                        indexLire++;
                                        lu = tampon[indexLire];
                                    }

                                    //position des dimensions POvalDim 
                                    indexLire += 3;
                                    // The dimension triple starts three characters after the
                                    // origin's ')', so exactly two characters must separate that
                                    // parenthesis from the first dimension character. As with the
                                    // origin, reading stops at the next ')'.
                                    lu = tampon[indexLire];
                                    string posDimensions = string.Empty;
                                    while (lu != ')')
                                    {
                                        posDimensions += lu;
                                        indexLire++;
                                        lu = tampon[indexLire];
                                    }

                                    //on avence le curseur pour le prochain tour
                                    indexLire += 5;
                                    if (indexLire < nPoutres)
                                    {
                                        lu = tampon[indexLire];
                                    }

                                    //on transforme les strings en vecteurs

                                    MyVectInt posDebPoutre = new MyVectInt(posFirstPoint);
                                    // Both collected texts are parsed by MyVectInt's string
                                    // constructor. The vectors are kept in posPp and dimPp so that
                                    // the second pass can fill a list sized by the count computed
                                    // in this pass.
                                    MyVectInt dimPoutre = new MyVectInt(posDimensions);

                                    posPp[i] = posDebPoutre;
                                    dimPp[i] = dimPoutre;

                                    //on calcule la taille maximale au cas ou il y aurait de l'erreur
                                    //taille correspond au nombre de cellule a ajouter a LB
                                    if (dimPoutre.getX() == 0)
                                    {
                                        // Each beam is flat along one axis. The first zero
                                        // component found, testing X then Y then Z, picks the
                                        // plane, and the cell count is the product of the other
                                        // two: dims (0,3,2) add 6. A beam with no zero component
                                        // adds nothing here and no positions below.
                                        tailleLb += dimPoutre.getY() * dimPoutre.getZ();

                                    }
                                    else if (dimPoutre.getY() == 0)
                                    {
                                        tailleLb += dimPoutre.getX() * dimPoutre.getZ();

                                    }
                                    else if (dimPoutre.getZ() == 0)
                                    {
                                        tailleLb += dimPoutre.getX() * dimPoutre.getY();

                                    }


                                }

                                //creation de lists
                                listesB[nObjetsB] = new Liste(tailleLb);

                                // The second pass repeats the same axis test over the stored
                                // beams. The number of positions added therefore equals the size
                                // reserved in tailleLb.
                                for (int i = 0; i < nPoutres; i++)
                                {
                                    //on calcule les positions qui font lb
                                    if (dimPp[i].getX() == 0)
                                    {
                                        for (int cptY = 0; cptY < dimPp[i].getY(); cptY++)
                                        {
                                            for (int cptZ = 0; cptZ < dimPp[i].getZ(); cptZ++)
                                            {
                                                // Positions step from the origin over Y (outer) and
                                                // Z (inner). Origin (1,0,0) with dims (0,2,2) adds
                                                // (1,0,0), (1,0,1), (1,1,0), (1,1,1) in that order.
                                                MyVectInt posAjout = new MyVectInt(posPp[i].getX(), posPp[i].getY() + cptY, posPp[i].getZ() + cptZ);
                                                listesB[nObjetsB].ajouter(posAjout);
                                            }
                                        }


                                    }
                                    else if (dimPp[i].getY() == 0)
                                    {
                                        for (int cptX = 0; cptX < dimPp[i].getX(); cptX++)
                                        {
                                            for (int cptZ = 0; cptZ < dimPp[i].getZ(); cptZ++)
                                            {
                                                // A beam flat in Y steps X in the outer loop and Z
                                                // in the inner loop. Origin (0,4,0) with dims
                                                // (2,0,1) adds (0,4,0) then (1,4,0).
                                                MyVectInt posAjout = new MyVectInt(posPp[i].getX() + cptX, posPp[i].getY(), posPp[i].getZ() + cptZ);
                                                listesB[nObjetsB].ajouter(posAjout);
                                            }
                                        }


                                    }
                                    else if (dimPp[i].getZ() == 0)
                                    {
                                        for (int cptX = 0; cptX < dimPp[i].getX(); cptX++)
                                        {
                                            for (int cptY = 0; cptY < dimPp[i].getY(); cptY++)
                                            {
                                                // A beam flat in Z steps X outer and Y inner. Origin
                                                // (0,0,5) with dims (1,2,0) adds (0,0,5) then
                                                // (0,1,5).
                                                MyVectInt posAjout = new MyVectInt(posPp[i].getX() + cptX, posPp[i].getY() + cptY, posPp[i].getZ());
                                                listesB[nObjetsB].ajouter(posAjout);
                                            }
                                        }


                                    }


                                }

                                // The counter moves only after every beam has been added, so all
                                // ajouter calls above write into the same slot. The next line read
                                // is the list B end marker.
                                nObjetsB++;

                                //on avance le curseur a LB - fin
                                objet.ReadLine();


                            }
                            else
                            {
                                //cest la liste A a decaler
                                Liste LBH;
                                // The Haut line is already in tampon from the 'p' test, so only
                                // five more lines are read here. Unlike list A, each face is a
                                // single line with no position line.
                                if (tampon == "Haut - vide")
                                {
                                    LBH = new Liste(false);
                                }
                                else
                                {
                                    string idEH = Utiles.FonctionsUtiles.getLast(tampon, 7);
                                    LBH = new Liste(idEH);
                                }

                                tampon = objet.ReadLine();
                                Liste LBB;
                                if (tampon == "Bas - vide")
                                {
                                    LBB = new Liste(false);
                                }
                                else
                                {
                                    // Bas uses count 6 here as in list A. An empty face becomes
                                    // Liste(false) instead of a parsed list.
                                    string idEB = Utiles.FonctionsUtiles.getLast(tampon, 6);
                                    LBB = new Liste(idEB);
                                }

                                tampon = objet.ReadLine();
                                Liste LBG;
                                if (tampon == "Gauche - vide")
                                {
                                    LBG = new Liste(false);
                                }
                                else
                                {
                                    string idEG = Utiles.FonctionsUtiles.getLast(tampon, 9);
                                    LBG = new Liste(idEG);
                                }


                                tampon = objet.ReadLine();
                                Liste LBD;
                                if (tampon == "Droite - vide")
                                {
                                    LBD = new Liste(false);
                                }
                                else
                                {
                                    string idED = Utiles.FonctionsUtiles.getLast(tampon, 9);
                                    LBD = new Liste(idED);
                                }

                                tampon = objet.ReadLine();
                                Liste LBDev;
                                if (tampon == "Devant - vide")
                                {
                                    LBDev = new Liste(false);
                                }
                                else
                                {
                                    string idEDev = Utiles.FonctionsUtiles.getLast(tampon, 9);
                                    LBDev = new Liste(idEDev);
                                }

                                tampon = objet.ReadLine();
                                Liste LBDer;
                                if (tampon == "Derriere - vide")
                                {
                                    LBDer = new Liste(false);
                                }
                                else
                                {
                                    string idEDer = Utiles.FonctionsUtiles.getLast(tampon, 11);
                                    LBDer = new Liste(idEDer);
                                }

                                // The six per-face lists are grouped in the same face order as
                                // list A. ConvToListe then turns the group into the single Liste
                                // stored for this sensor.
                                SuperListeEnt aAjouter = new SuperListeEnt(LBH, LBB, LBG, LBD, LBDev, LBDer);


                                listesB[nObjetsB] = Utiles.FonctionsUtiles.ConvToListe(aAjouter);

                                // The shifted A-list form, like the beam form, ends with an end
                                // line that is read and dropped after the counter moves.
                                nObjetsB++;

                                //on lit LB-fin
                                objet.ReadLine();

                            }
                        }

                    }

                    // Relation line: "Non" means this sensor has no relation. Any other text is
                    // parsed by RelationsMO and stored under the current sensor id.
                    tampon = objet.ReadLine();
                    if (tampon != "Non")
                    {
                        idAyantRmo[nObjRmo] = idCapteur;
                        rmo[nObjRmo] = new RelationsMO(tampon);
                        nObjRmo++;

                    }

                    // The closing line is also the separator. "Oui" or "Non" ends the loop; any
                    // other text stays in tampon and becomes the next record's sensor id. A sensor
                    // id must therefore never be exactly "Oui" or "Non".
                    tampon = objet.ReadLine();
                    if (tampon == "Oui" || tampon == "Non")
                    {
                        continuer = false;
                    }
                }//fin bool
            }//fin du if cube normal
            else
            {
                //pour cube normal
                dimensions = new MyVectInt(8, 8, 8);
                // A normal cube uses a fixed 8×8×8 grid with the gravity cube at (4,4,4). Nothing
                // after the third line of the object's own file is read in this branch.
                posCubeGravite = new MyVectInt(4, 4, 4);
                string[] rots = new string[1];
                // The rotation system is created with type "inexistant". That is the value the
                // face blocks below compare against when choosing empty labels, so the other label
                // branches depend on getTypeSr reporting something else.
                systemeDeRotation = new SysRot("inexistant", rots);

                //on instancie avec les limites 
                idAyantListeA = new string[limite];
                // The arrays use the same limite sizing as the other branch. The same counters
                // fill them, so the lookup methods work the same whichever branch loaded the data.
                idAyantListeB = new string[limite];
                listesA = new SuperListe[limite];
                listesB = new Liste[limite];
                idAyantRmo = new string[limite];
                rmo = new RelationsMO[limite];
                nObjRmo = 0;

                //les listes <traitaire de cas different
                //on l'ouvre
                using StreamReader cn = new StreamReader(SceneMgr.getRessourcesFolder() + "cn.txt");

                //on lit id et la pour avancer le curseur au debut des listes proprement dites
                tampon = cn.ReadLine();


                // The records come from "cn.txt" in the resources folder and use the same layout
                // as in the other branch, with no header: its first line is already the first
                // sensor id. The constructor's id is used here only for the inverse lookup below.
                bool continuer = true;
                while (continuer)
                {
                    //id capteur auquel ce rapporte LA
                    string idCapteur = tampon;

                    // The LA type is interpreted as before. A block that is not "LA - vide" still
                    // carries a skipped name line, six face blocks and a skipped LB-rapp line.
                    string typeLA = cn.ReadLine();
                    if (typeLA != "LA - vide")
                    {

                        //id capteur auquel la LA est associee
                        idAyantListeA[nObjetsA] = idCapteur;

                        //LA - nom
                        cn.ReadLine();


                        ////////////////////
                        //haut
                        tampon = cn.ReadLine();
                        ListeAssociee laH;
                        if (tampon == "Haut - vide")
                        {
                            // An empty face reads no position line, as in the other branch.
                            laH = new ListeAssociee(false);

                        }
                        else
                        {
                            string idMH = Utiles.FonctionsUtiles.getLast(tampon, 7);
                            tampon = cn.ReadLine();
                            string posMH = Utiles.FonctionsUtiles.getLast(tampon, 7);

                            //liste de rotations
                            if (systemeDeRotation.getTypeSr() == "inexistant")
                            {
                                laH = new ListeAssociee(new Liste(idMH), new ListeVect3(posMH));
                                string[] ll = new string[laH.getTaille()];
                                for (int i = 0; i < laH.getTaille(); i++)
                                {
                                    ll[i] = string.Empty;
                                }
                                laH.setListeRot(ll);
                            }
                            else
                            {

                                if (typeLA == "LA - rotations inscrites")
                                {
                                    // The "rotations inscrites" path is reached only if the
                                    // rotation type differs from the "inexistant" set above. The
                                    // same holds for the "RH"/"R0" defaults just below.
                                    ListeAndRot lee = new ListeAndRot(idMH);
                                    laH = new ListeAssociee(lee.getListe(), new ListeVect3(posMH));
                                    laH.setListeRot(lee.getListeString());
                                }
                                else
                                {
                                    laH = new ListeAssociee(new Liste(idMH), new ListeVect3(posMH));
                                    if (systemeDeRotation.getTypeSr() == "normal")
                                    {
                                        string[] ll = new string[laH.getTaille()];
                                        for (int i = 0; i < laH.getTaille(); i++)
                                        {
                                            ll[i] = "RH";
                                        }
                                        laH.setListeRot(ll);
                                    }
                                    else
                                    {
                                        string[] ll = new string[laH.getTaille()];
                                        for (int i = 0; i < laH.getTaille(); i++)
                                        {
                                            ll[i] = "R0";
                                        }
                                        laH.setListeRot(ll);
                                    }
                                }

                            }

                        }

                        ///////////////////
                        //bas
                        tampon = cn.ReadLine();
                        ListeAssociee laB;
                        if (tampon == "Bas - vide")
                        {
                            laB = new ListeAssociee(false);
                        }
                        else
                        {
                            // Bas in cn.txt uses count 6 on both lines, like the object-file
                            // branch.
                            string idMB = Utiles.FonctionsUtiles.getLast(tampon, 6);
                            tampon = cn.ReadLine();
                            string posMB = Utiles.FonctionsUtiles.getLast(tampon, 6);

                            //liste de rotations
                            if (systemeDeRotation.getTypeSr() == "inexistant")
                            {
                                laB = new ListeAssociee(new Liste(idMB), new ListeVect3(posMB));
                                string[] ll = new string[laB.getTaille()];
                                for (int i = 0; i < laB.getTaille(); i++)
                                {
                                    ll[i] = string.Empty;
                                }
                                laB.setListeRot(ll);
                            }
                            else
                            {
                                if (typeLA == "LA - rotations inscrites")
                                {
                                    ListeAndRot lee = new ListeAndRot(idMB);
                                    laB = new ListeAssociee(lee.getListe(), new ListeVect3(posMB));
                                    laB.setListeRot(lee.getListeString());
                                }
                                else
                                {
                                    laB = new ListeAssociee(new Liste(idMB), new ListeVect3(posMB));
                                    if (systemeDeRotation.getTypeSr() == "normal")
                                    {
                                        string[] ll = new string[laB.getTaille()];
                                        for (int i = 0; i < laB.getTaille(); i++)
                                        {
                                            ll[i] = "RB";
                                        }
                                        laB.setListeRot(ll);
                                    }
                                    else
                                    {
                                        string[] ll = new string[laB.getTaille()];
                                        for (int i = 0; i < laB.getTaille(); i++)
                                        {
                                            ll[i] = "R1";
                                        }
                                        laB.setListeRot(ll);
                                    }
                                }

                            }

                        }

                        ////////////////
                        //gauche
                        tampon = cn.ReadLine();
                        ListeAssociee laG;
                        if (tampon == "Gauche - vide")
                        {
                            laG = new ListeAssociee(false);
                        }
                        else
                        {
                            // Gauche is third, with count 9.
                            string idMG = Utiles.FonctionsUtiles.getLast(tampon, 9);
                            tampon = cn.ReadLine();
                            string posMG = Utiles.FonctionsUtiles.getLast(tampon, 9);

                            //liste rotations
                            if (systemeDeRotation.getTypeSr() == "inexistant")
                            {
                                laG = new ListeAssociee(new Liste(idMG), new ListeVect3(posMG));
                                string[] ll = new string[laG.getTaille()];
                                for (int i = 0; i < laG.getTaille(); i++)
                                {
                                    ll[i] = string.Empty;
                                }
                                laG.setListeRot(ll);
                            }
                            else
                            {
                                if (typeLA == "LA - rotations inscrites")
                                {
                                    ListeAndRot lee = new ListeAndRot(idMG);
                                    laG = new ListeAssociee(lee.getListe(), new ListeVect3(posMG));
                                    laG.setListeRot(lee.getListeString());
                                }
                                else
                                {
                                    laG = new ListeAssociee(new Liste(idMG), new ListeVect3(posMG));
                                    if (systemeDeRotation.getTypeSr() == "normal")
                                    {
                                        string[] ll = new string[laG.getTaille()];
                                        for (int i = 0; i < laG.getTaille(); i++)
                                        {
                                            ll[i] = "RG";
                                        }
                                        laG.setListeRot(ll);
                                    }
                                    else
                                    {
                                        string[] ll = new string[laG.getTaille()];
                                        for (int i = 0; i < laG.getTaille(); i++)
                                        {
                                            ll[i] = "R2";
                                        }
                                        laG.setListeRot(ll);
                                    }
                                }

                            }

                        }


                        ///////////////
                        //droite
                        tampon = cn.ReadLine();
                        ListeAssociee laD;
                        if (tampon == "Droite - vide")
                        {
                            laD = new ListeAssociee(false);
                        }
                        else
                        {
                            // Droite uses count 9 and is the fourth face.
                            string idMD = Utiles.FonctionsUtiles.getLast(tampon, 9);
                            tampon = cn.ReadLine();
                            string posMD = Utiles.FonctionsUtiles.getLast(tampon, 9);

                            //liste rotations
                            if (systemeDeRotation.getTypeSr() == "inexistant")
                            {
                                laD = new ListeAssociee(new Liste(idMD), new ListeVect3(posMD));
                                string[] ll = new string[laD.getTaille()];
                                for (int i = 0; i < laD.getTaille(); i++)
                                {
                                    ll[i] = string.Empty;
                                }
                                laD.setListeRot(ll);
                            }
                            else
                            {
                                if (typeLA == "LA - rotations inscrites")
                                {
                                    ListeAndRot lee = new ListeAndRot(idMD);
                                    laD = new ListeAssociee(lee.getListe(), new ListeVect3(posMD));
                                    laD.setListeRot(lee.getListeString());
                                }
                                else
                                {
                                    laD = new ListeAssociee(new Liste(idMD), new ListeVect3(posMD));
                                    if (systemeDeRotation.getTypeSr() == "normal")
                                    {
                                        string[] ll = new string[laD.getTaille()];
                                        for (int i = 0; i < laD.getTaille(); i++)
                                        {
                                            ll[i] = "RD";
                                        }
                                        laD.setListeRot(ll);
                                    }
                                    else
                                    {
                                        string[] ll = new string[laD.getTaille()];
                                        for (int i = 0; i < laD.getTaille(); i++)
                                        {
                                            ll[i] = "R3";
                                        }
                                        laD.setListeRot(ll);
                                    }
                                }

                            }

                        }


                        ////////////////
                        //devant
                        tampon = cn.ReadLine();
                        ListeAssociee laDev;
                        if (tampon == "Devant - vide")
                        {
                            laDev = new ListeAssociee(false);
                        }
                        else
                        {
                            // Devant uses count 9 and is the fifth face.
                            string idMDev = Utiles.FonctionsUtiles.getLast(tampon, 9);
                            tampon = cn.ReadLine();
                            string posMDev = Utiles.FonctionsUtiles.getLast(tampon, 9);

                            //liste rotations
                            if (systemeDeRotation.getTypeSr() == "inexistant")
                            {
                                laDev = new ListeAssociee(new Liste(idMDev), new ListeVect3(posMDev));
                                string[] ll = new string[laDev.getTaille()];
                                for (int i = 0; i < laDev.getTaille(); i++)
                                {
                                    ll[i] = string.Empty;
                                }
                                laDev.setListeRot(ll);
                            }
                            else
                            {
                                if (typeLA == "LA - rotations inscrites")
                                {
                                    ListeAndRot lee = new ListeAndRot(idMDev);
                                    laDev = new ListeAssociee(lee.getListe(), new ListeVect3(posMDev));
                                    laDev.setListeRot(lee.getListeString());
                                }
                                else
                                {
                                    laDev = new ListeAssociee(new Liste(idMDev), new ListeVect3(posMDev));
                                    if (systemeDeRotation.getTypeSr() == "normal")
                                    {
                                        string[] ll = new string[laDev.getTaille()];
                                        for (int i = 0; i < laDev.getTaille(); i++)
                                        {
                                            ll[i] = "RDev";
                                        }
                                        laDev.setListeRot(ll);
                                    }
                                    else
                                    {
                                        string[] ll = new string[laDev.getTaille()];
                                        for (int i = 0; i < laDev.getTaille(); i++)
                                        {
                                            ll[i] = "R4";
                                        }
                                        laDev.setListeRot(ll);
                                    }
                                }

                            }

                        }


                        //////////////////////
                        //derriere
                        tampon = cn.ReadLine();
                        ListeAssociee laDer;
                        if (tampon == "Derriere - vide")
                        {
                            laDer = new ListeAssociee(false);
                        }
                        else
                        {
                            // Derriere is the sixth face and uses count 11, matching the other
                            // branch, so cn.txt and object files share one face-line format.
                            string idMDer = Utiles.FonctionsUtiles.getLast(tampon, 11);
                            tampon = cn.ReadLine();
                            string posMDer = Utiles.FonctionsUtiles.getLast(tampon, 11);
                            //liste rotations
                            if (systemeDeRotation.getTypeSr() == "inexistant")
                            {
                                laDer = new ListeAssociee(new Liste(idMDer), new ListeVect3(posMDer));
                                string[] ll = new string[laDer.getTaille()];
                                for (int i = 0; i < laDer.getTaille(); i++)
                                {
                                    ll[i] = string.Empty;
                                }
                                laDer.setListeRot(ll);
                            }
                            else
                            {
                                if (typeLA == "LA - rotations inscrites")
                                {
                                    ListeAndRot lee = new ListeAndRot(idMDer);
                                    laDer = new ListeAssociee(lee.getListe(), new ListeVect3(posMDer));
                                    laDer.setListeRot(lee.getListeString());
                                }
                                else
                                {
                                    laDer = new ListeAssociee(new Liste(idMDer), new ListeVect3(posMDer));
                                    if (systemeDeRotation.getTypeSr() == "normal")
                                    {
                                        string[] ll = new string[laDer.getTaille()];
                                        for (int i = 0; i < laDer.getTaille(); i++)
                                        {
                                            ll[i] = "RDer";
                                        }
                                        laDer.setListeRot(ll);
                                    }
                                    else
                                    {
                                        string[] ll = new string[laDer.getTaille()];
                                        for (int i = 0; i < laDer.getTaille(); i++)
                                        {
                                            ll[i] = "R5";
                                        }
                                        laDer.setListeRot(ll);
                                    }
                                }

                            }

                        }

                        // The combined six-face list goes into the next free slot, aligned with
                        // the id stored before the faces.
                        listesA[nObjetsA] = new SuperListe(laH, laB, laG, laD, laDev, laDer);
                        nObjetsA++;

                        //pour passer LB-rapp
                        cn.ReadLine();

                    }

                    // The LB type handling is the same as before. "LB - vide" leads to the
                    // relation line, "LB - inverse" reads nothing more, and other forms end with
                    // an end line.
                    string typeLB = cn.ReadLine();
                    if (typeLB != "LB - vide")
                    {

                        //id capteur auquel la LB est associee
                        idAyantListeB[nObjetsB] = idCapteur;

                        // Unlike the object-file branch, the inverse here opens the descriptor
                        // named by idCapteur directly; there is no "cn" to "00" substitution.
                        if (typeLB == "LB - inverse")
                        {
                            //LB inverse d'un capteur independant
                            FichDescrSimple fd = new FichDescrSimple(idCapteur);
                            // That descriptor's list B for this object's id is negated element by
                            // element, exactly as in the other branch, so (2,-1,0) becomes
                            // (-2,1,0).
                            Liste listeBinverse = fd.getListeB(id);
                            string texteListe = "L=C{";
                            for (int i = 0; i < listeBinverse.getTaille(); i++)
                            {
                                MyVectInt posElement = listeBinverse.getElement(i);
                                texteListe += "(" + (-1 * posElement.getX()).ToString() + "," + (-1 * posElement.getY()).ToString() + "," + (-1 * posElement.getZ()).ToString() + ")";
                                texteListe += ",";
                            }
                            texteListe = Utiles.FonctionsUtiles.EnleverFin(texteListe);
                            listesB[nObjetsB] = new Liste(texteListe);
                            nObjetsB++;
                        }
                        else
                        {


                            //liste poutre
                            cn.ReadLine();
                            tampon = cn.ReadLine();

                            if (tampon[0] == 'p')
                            {
                                //cest une liste poutre
                                int indexLire = 8;
                                char lu = tampon[indexLire];
                                // Beam parsing uses the same fixed offsets as before: index 9 for
                                // the first origin, +3 to the dimensions and +6 to the next
                                // origin.
                                int nPoutres = Utiles.FonctionsUtiles.nombreDans(')', tampon) / 2;

                                MyVectInt[] posPp = new MyVectInt[nPoutres];
                                MyVectInt[] dimPp = new MyVectInt[nPoutres];

                                int tailleLb = 0;


                                for (int i = 0; i < nPoutres; i++)
                                {
                                    //pour POPOC de POintOrigineCoin
                                    indexLire++;
                                    lu = tampon[indexLire];
                                    string posFirstPoint = string.Empty;
                                    while (lu != ')')
                                    {
                                        posFirstPoint += lu;
                                        indexLire++;
                                        lu = tampon[indexLire];
                                    }

                                    //position des dimensions POvalDim 
                                    indexLire += 3;
                                    lu = tampon[indexLire];
                                    string posDimensions = string.Empty;
                                    while (lu != ')')
                                    {
                                        posDimensions += lu;
                                        indexLire++;
                                        lu = tampon[indexLire];
                                    }

                                    //on avence le curseur pour le prochain tour
                                    indexLire += 5;
                                    if (indexLire < nPoutres)
                                    {
                                        lu = tampon[indexLire];
                                    }

                                    //on transforme les strings en vecteurs

                                    MyVectInt posDebPoutre = new MyVectInt(posFirstPoint);
                                    MyVectInt dimPoutre = new MyVectInt(posDimensions);

                                    posPp[i] = posDebPoutre;
                                    dimPp[i] = dimPoutre;

                                    //on calcule la taille maximale au cas ou il y aurait de l'erreur
                                    //taille correspond au nombre de cellule a ajouter a LB
                                    if (dimPoutre.getX() == 0)
                                    {
                                        // The cell count per beam is the product of the two
                                        // non-zero dimensions, chosen by the first zero found in
                                        // X, Y, Z order; dims (4,0,2) add 8.
                                        tailleLb += dimPoutre.getY() * dimPoutre.getZ();

                                    }
                                    else if (dimPoutre.getY() == 0)
                                    {
                                        tailleLb += dimPoutre.getX() * dimPoutre.getZ();

                                    }
                                    else if (dimPoutre.getZ() == 0)
                                    {
                                        tailleLb += dimPoutre.getX() * dimPoutre.getY();

                                    }


                                }

                                //creation de lists
                                listesB[nObjetsB] = new Liste(tailleLb);

                                // The fill order and axis choice match the counting pass, so the
                                // list ends up with exactly tailleLb positions.
                                for (int i = 0; i < nPoutres; i++)
                                {
                                    //on calcule les positions qui font lb
                                    if (dimPp[i].getX() == 0)
                                    {
                                        for (int cptY = 0; cptY < dimPp[i].getY(); cptY++)
                                        {
                                            for (int cptZ = 0; cptZ < dimPp[i].getZ(); cptZ++)
                                            {
                                                MyVectInt posAjout = new MyVectInt(posPp[i].getX(), posPp[i].getY() + cptY, posPp[i].getZ() + cptZ);
                                                listesB[nObjetsB].ajouter(posAjout);
                                            }
                                        }


                                    }
                                    else if (dimPp[i].getY() == 0)
                                    {
                                        for (int cptX = 0; cptX < dimPp[i].getX(); cptX++)
                                        {
                                            for (int cptZ = 0; cptZ < dimPp[i].getZ(); cptZ++)
                                            {
                                                MyVectInt posAjout = new MyVectInt(posPp[i].getX() + cptX, posPp[i].getY(), posPp[i].getZ() + cptZ);
                                                listesB[nObjetsB].ajouter(posAjout);
                                            }
                                        }


                                    }
                                    else if (dimPp[i].getZ() == 0)
                                    {
                                        for (int cptX = 0; cptX < dimPp[i].getX(); cptX++)
                                        {
                                            for (int cptY = 0; cptY < dimPp[i].getY(); cptY++)
                                            {
                                                MyVectInt posAjout = new MyVectInt(posPp[i].getX() + cptX, posPp[i].getY() + cptY, posPp[i].getZ());
                                                listesB[nObjetsB].ajouter(posAjout);
                                            }
                                        }


                                    }


                                }

                                // The slot is complete only here; the end line read next closes
                                // the beam form.
                                nObjetsB++;


                                //on avance le curseur a LB - fin
                                cn.ReadLine();


                            }
                            else
                            {
                                //cest la liste A a decaler
                                Liste LBH;
                                // tampon already holds the Haut line that failed the 'p' test, so
                                // this face consumes no extra line.
                                if (tampon == "Haut - vide")
                                {
                                    LBH = new Liste(false);
                                }
                                else
                                {
                                    string idEH = Utiles.FonctionsUtiles.getLast(tampon, 7);
                                    LBH = new Liste(idEH);
                                }

                                tampon = cn.ReadLine();
                                Liste LBB;
                                if (tampon == "Bas - vide")
                                {
                                    LBB = new Liste(false);
                                }
                                else
                                {
                                    string idEB = Utiles.FonctionsUtiles.getLast(tampon, 6);
                                    LBB = new Liste(idEB);
                                }

                                tampon = cn.ReadLine();
                                Liste LBG;
                                if (tampon == "Gauche - vide")
                                {
                                    LBG = new Liste(false);
                                }
                                else
                                {
                                    string idEG = Utiles.FonctionsUtiles.getLast(tampon, 9);
                                    LBG = new Liste(idEG);
                                }


                                tampon = cn.ReadLine();
                                Liste LBD;
                                if (tampon == "Droite - vide")
                                {
                                    LBD = new Liste(false);
                                }
                                else
                                {
                                    string idED = Utiles.FonctionsUtiles.getLast(tampon, 9);
                                    LBD = new Liste(idED);
                                }

                                tampon = cn.ReadLine();
                                Liste LBDev;
                                if (tampon == "Devant - vide")
                                {
                                    LBDev = new Liste(false);
                                }
                                else
                                {
                                    string idEDev = Utiles.FonctionsUtiles.getLast(tampon, 9);
                                    LBDev = new Liste(idEDev);
                                }

                                tampon = cn.ReadLine();
                                Liste LBDer;
                                if (tampon == "Derriere - vide")
                                {
                                    LBDer = new Liste(false);
                                }
                                else
                                {
                                    string idEDer = Utiles.FonctionsUtiles.getLast(tampon, 11);
                                    LBDer = new Liste(idEDer);
                                }

                                // The face order matches the other branch before ConvToListe
                                // flattens the group into one list.
                                SuperListeEnt aAjouter = new SuperListeEnt(LBH, LBB, LBG, LBD, LBDev, LBDer);


                                listesB[nObjetsB] = Utiles.FonctionsUtiles.ConvToListe(aAjouter);

                                nObjetsB++;

                                //on lit LB-fin
                                cn.ReadLine();

                            }
                        }

                    }

                    // As before, "Non" means no relation; other text is parsed into a RelationsMO
                    // stored with the current sensor id.
                    tampon = cn.ReadLine();
                    if (tampon != "Non")
                    {
                        idAyantRmo[nObjRmo] = idCapteur;
                        rmo[nObjRmo] = new RelationsMO(tampon);
                        nObjRmo++;

                    }

                    // "Oui" or "Non" ends reading cn.txt; anything else becomes the next sensor
                    // id.
                    tampon = cn.ReadLine();
                    if (tampon == "Oui" || tampon == "Non")
                    {
                        continuer = false;
                    }
                }//fin bool

                //fin lecture cn
                cn.Close();
            }//fin du else si cube normal



            //fin lecture
            objet.Close();



        }

        /// <summary>
        /// Returns the result of the third-line test made while loading.
        /// </summary>
        public bool estCN()
        {
            return isCN;
        }

        //-----------------------------
        //LISTES A

        //pour verifier que la liste a ete mis
        public bool ListeAParRapp(string id)
        {
            string idCherche = id;
            // Any id accepted by getCN, and "cn" itself, is searched as the literal "cn", so all
            // of them resolve to the record stored under that id.
            if (id == "cn" || Utiles.FonctionsUtiles.getCN(id))
            {
                idCherche = "cn";
            }

            // This is a linear search over the filled slots only. It returns true at the first
            // match, so duplicate ids do not change the answer.
            for (int i = 0; i < nObjetsA; i++)
            {
                if (idAyantListeA[i] == idCherche)
                {
                    return true;
                }

            }
            return false;
        }




        //-----------------
        //LISTES B

        public bool ListeBParRapp(string id)
        {
            string idCherche = id;
            // List B lookups apply the same "cn" mapping as list A. The constructor relies on it
            // when it asks another descriptor for this object's list.
            if (id == "cn" || Utiles.FonctionsUtiles.getCN(id))
            {
                idCherche = "cn";
            }

            // Only the first nObjetsB slots are compared; unfilled slots are null and are never
            // reached.
            for (int i = 0; i < nObjetsB; i++)
            {
                if (idAyantListeB[i] == idCherche)
                {
                    return true;
                }

            }
            return false;
        }

        public SuperListe getListeA(string id)
        {
            string idCherche = id;
            if (id == "cn" || Utiles.FonctionsUtiles.getCN(id))
            {
                idCherche = "cn";
            }

            // index starts at 0 and the loop never stops early. The last matching slot wins, and
            // an id with no match returns slot 0: the first stored list, or null if none was
            // stored. ListeAParRapp tells whether a real match exists.
            int index = 0;
            for (int i = 0; i < nObjetsA; i++)
            {
                if (idAyantListeA[i] == idCherche)
                {
                    index = i;
                }
            }
            return listesA[index];
        }

        public Liste getListeB(string id)
        {
            string idCherche = id;
            if (id == "cn" || Utiles.FonctionsUtiles.getCN(id))
            {
                idCherche = "cn";
            }

            // As with list A, the last match wins and a missing id falls back to slot 0. An "LB -
            // inverse" record therefore negates slot 0 of the other descriptor when that
            // descriptor has no list for this id.
            int index = 0;
            for (int i = 0; i < nObjetsB; i++)
            {
                if (idAyantListeB[i] == idCherche)
                {
                    index = i;
                }
            }
            return listesB[index];
        }

        public int getNobjListeA()
        {
            // This equals the number of sensors whose record had a list A, not the total record
            // count.
            return nObjetsA;
        }

        public int getNobjListeB()
        {
            // Only sensors whose LB type was not "LB - vide" are counted.
            return nObjetsB;
        }

        public string[] getIdAyantListeB()
        {
            // This is the internal array of length limite, not a copy. Entries at or beyond
            // getNobjListeB() are null.
            return idAyantListeB;
        }

        //-----------------
        //RELATIONS MO

        public bool RmoParRapp(string idToCheck)
        {
            string idCherche = idToCheck;
            // Relation lookups use the same "cn" mapping and search only the first nObjRmo slots.
            if (idToCheck == "cn" || Utiles.FonctionsUtiles.getCN(idToCheck))
            {
                idCherche = "cn";
            }

            for (int i = 0; i < nObjRmo; i++)
            {
                if (idAyantRmo[i] == idCherche)
                {
                    return true;
                }

            }
            return false;
        }

        public IdPosStringv2 getPosRelationMO(string id, Vector3 posClick, Vector3 posObClique, IdPosStruct taille, Vector3 posJoueur)
        {
            //position du clic relative a l'objet clique
            Vector3 posRelClick = posClick - posObClique;
            string idCherche = id;
            // indexRmo starts at 0 and the last matching slot wins, as in getListeA. RmoParRapp
            // tells whether a match exists before this is used.
            int indexRmo = 0;
            if (id == "cn" || Utiles.FonctionsUtiles.getCN(id))
            {
                idCherche = "cn";
            }

            for (int i = 0; i < nObjRmo; i++)
            {
                if (idAyantRmo[i] == idCherche)
                {
                    indexRmo = i;
                }
            }

            //face cliquee
            string orientation = Utiles.FonctionsUtiles.getOrientation(posRelClick, taille.getPosVect());
            // The face is chosen from the click position relative to the object and the object's
            // size vector. The cases below must match the six orientation names exactly.
            int numFace = 0;
            Vector2 posSurFace = new Vector2(0f, 0f);
            Cellule[] cellules = new Cellule[1];
            MyVectInt dimFace = new MyVectInt(0, 0, 0);
            // Each face takes two components of the relative click as its 2D position and two
            // integer size components as its column and row counts. numFace runs 1 to 6 in the
            // order haut, bas, gauche, droite, devant, derriere.
            if (orientation == "haut")
            {
                numFace = 1;
                posSurFace = new Vector2(posRelClick.x, posRelClick.z);
                cellules = new Cellule[taille.getPosInt().getX() * taille.getPosInt().getZ()];
                dimFace = new MyVectInt(taille.getPosInt().getX(), taille.getPosInt().getZ(), 0);
            }
            else if (orientation == "bas")
            {
                // bas keeps the haut axes but flips the sign of x, so columns are read in mirror
                // order compared with haut.
                posSurFace = new Vector2(-1f * posRelClick.x, posRelClick.z);
                numFace = 2;
                cellules = new Cellule[taille.getPosInt().getX() * taille.getPosInt().getZ()];
                dimFace = new MyVectInt(taille.getPosInt().getX(), taille.getPosInt().getZ(), 0);
            }
            else if (orientation == "gauche")
            {
                // The side faces use z for columns and y for rows. gauche flips z while droite
                // keeps it.
                posSurFace = new Vector2(-1f * posRelClick.z, posRelClick.y);
                numFace = 3;
                cellules = new Cellule[taille.getPosInt().getZ() * taille.getPosInt().getY()];
                dimFace = new MyVectInt(taille.getPosInt().getZ(), taille.getPosInt().getY(), 0);
            }
            else if (orientation == "droite")
            {
                posSurFace = new Vector2(posRelClick.z, posRelClick.y);
                numFace = 4;
                cellules = new Cellule[taille.getPosInt().getZ() * taille.getPosInt().getY()];
                dimFace = new MyVectInt(taille.getPosInt().getZ(), taille.getPosInt().getY(), 0);
            }
            else if (orientation == "devant")
            {
                // devant and derriere use x for columns and y for rows. Only devant flips x.
                posSurFace = new Vector2(-1f * posRelClick.x, posRelClick.y);
                numFace = 5;
                cellules = new Cellule[taille.getPosInt().getX() * taille.getPosInt().getY()];
                dimFace = new MyVectInt(taille.getPosInt().getX(), taille.getPosInt().getY(), 0);
            }
            else if (orientation == "derriere")
            {
                posSurFace = new Vector2(posRelClick.x, posRelClick.y);
                numFace = 6;
                cellules = new Cellule[taille.getPosInt().getX() * taille.getPosInt().getY()];
                dimFace = new MyVectInt(taille.getPosInt().getX(), taille.getPosInt().getY(), 0);
            }

            //decoupage de la face en cellules
            int numCellule = -1;
            // Each cell is a square 1/8 unit wide, and the grid is centred on the face. Columns
            // run from -X/16 to the right and rows from +Y/16 downward. With X=Y=2, column 0 spans
            // -0.125..0, column 1 spans 0..0.125, row 0 spans y 0.125..0, and row 1 spans
            // 0..-0.125.
            for (int ligne = 0; ligne < dimFace.getY(); ligne++)
            {
                for (int colonne = 0; colonne < dimFace.getX(); colonne++)
                {
                    float x1 = -1f * dimFace.getX() / 16f + colonne / 8f;
                    float y1 = dimFace.getY() / 16f - ligne / 8f;
                    float x2 = -1f * dimFace.getX() / 16f + (colonne + 1) / 8f;
                    float y2 = dimFace.getY() / 16f - (ligne + 1) / 8f;
                    // Cells are stored row by row at ligne * X + colonne, so on a face two cells
                    // wide, row 1 column 1 is index 3.
                    cellules[ligne * dimFace.getX() + colonne] = new Cellule(new Vector2(x1, y1), new Vector2(x2, y2));
                }
            }

            //cellule contenant le clic
            for (int i = 0; i < cellules.Length; i++)
            {
                // get1 holds the smaller x and larger y, get2 the opposite corner. All four tests
                // are strict, so a click lying exactly on a cell border or on the face edge
                // matches no cell. The first matching cell wins.
                if (posSurFace.x > cellules[i].get1().x)
                {
                    if (posSurFace.x < cellules[i].get2().x)
                    {
                        if (posSurFace.y < cellules[i].get1().y)
                        {
                            if (posSurFace.y > cellules[i].get2().y)
                            {
                                // The cell number is 1-based. Example: haut face with X=Z=2 and a
                                // relative click (0.05, y, -0.1) gives a face position of
                                // (0.05,-0.1), which falls in column 1, row 1, index 3, so
                                // numCellule is 4.
                                numCellule = i + 1;
                                break;
                            }
                        }
                    }
                }
            }

            // -1 remains when no cell contains the click; the method then returns null instead of
            // consulting a RelationsMO.
            if (numCellule == -1)
            {
                return null;
            }

            // The face number and 1-based cell number, together with the rotation system, player
            // position and clicked object position, go to the RelationsMO selected above. Its
            // result is returned unchanged.
            return rmo[indexRmo].getIdPos(numFace, numCellule, systemeDeRotation, posJoueur, posObClique);
        }




    }
}
