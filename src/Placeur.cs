using UnityEngine;
using System.Collections;
using System.IO;
using Utiles;

/// <summary>
/// Loads the level at the start of the Game scene. The layers, cubes and objects of map.txt are
/// created from Constructeur's prefabs (hidden cubes are not), Map gets its tables, the stairs are
/// registered, and Dortador is told last that everything is in place. Nothing is written back to
/// map.txt. The model (modele.txt) is built the same way, DiffModHaut higher, for the model
/// camera: its pieces keep the grid positions of the file, and only stairMgrMod knows them.
/// </summary>
public class Placeur : MonoBehaviour
{
    public Constructeur constructeur;
    public Jeu.Map map;
    public smanag.stairsMgr stairs;
    public CalviTra.Dortador dortador;
    public smanag.stairMgrMod stairsModele;
    public ModeleCam modeleCam;
    public SceneMgrGame sceneMgr;

    // The ';'-joined lists handed to Map: every layer, cube and object, then the hidden ones.
    string couches = string.Empty, cubes = string.Empty, objets = string.Empty;
    string couchesInv = string.Empty, cubesInv = string.Empty;

    void Start()
    {
        // Map, CompManager and Dortador read their own data in their Start, so the level is
        // loaded one frame later.
        StartCoroutine(Charger());
    }

    IEnumerator Charger()
    {
        yield return null;
        stairs.ForcStart();
        stairsModele.ForcStart();
        Construire("map.txt", 0);
        map.gameObject.SendMessage("ConfigurerTabPerf", new string[] { couches, cubes, objets });
        map.gameObject.SendMessage("ConfigurerInvInit", new string[] { couchesInv, cubesInv });
        smanag.stairsMgr.majAll();
        Construire("modele.txt", modeleCam.DiffModHaut);
        smanag.stairMgrMod.majAll();
        dortador.JaiFini();
    }

    /// <summary>Creates the pieces of a level file, raised by hauteur (0 for the level itself).</summary>
    void Construire(string fichier, float hauteur)
    {
        int carId = FonctionsUtiles.obtenirMaxIdInv().ToString().Length - 1;
        string[] lignes = File.ReadAllLines(sydenor.SceneMgr.getLevelFolder() + fichier);
        MyVectInt taille = new MyVectInt(lignes[0]);

        // Layers: "n,id+attributes", one cube in every cell of the height 8n+3.
        foreach (string couche in Entrees(lignes[8]))
        {
            string[] c = FonctionsUtiles.couper(couche, ',', 2);
            string id = c[1].Substring(0, carId);
            string attr = c[1].Substring(carId);
            string pos = id + "-[3," + (int.Parse(c[0]) * 8 + 3) + ",3]";
            couches = Joindre(couches, pos);
            if (attr.EndsWith("-i"))
            {
                couchesInv = Joindre(couchesInv, pos + FonctionsUtiles.RemoveInv(attr));
                continue;
            }
            for (int j = 0; j < taille.getX() / 8; j++)
                for (int k = 0; k < taille.getZ() / 8; k++)
                    Cube(id, new MyVectInt(j * 8 + 3, int.Parse(c[0]) * 8 + 3, k * 8 + 3), attr, hauteur);
        }

        // Cubes: an explicit entry is relative to the previous explicit one, "s" is the previous
        // cube one cell further along z, with its id, attributes and marks.
        MyVectInt prec = new MyVectInt(0, 0, 0), p = prec;
        string idP = string.Empty, attP = string.Empty, marques = string.Empty;
        foreach (string e in Entrees(lignes[12]))
        {
            sydenor.IdPosStringCompl cube = new sydenor.IdPosStringCompl(e, e == "s" ? p : prec, attP, idP);
            if (e != "s")
            {
                prec = cube.getPosInt();
                marques = (e.Contains("-x") ? "-x" : string.Empty) + (e.EndsWith("-i") ? "-i" : string.Empty);
            }
            p = cube.getPosInt();
            idP = cube.getId();
            attP = cube.getAttribs();
            string pos = idP + "-[" + p.getX() + "," + p.getY() + "," + p.getZ() + "]";
            cubes = Joindre(cubes, pos);
            if (marques.EndsWith("-i"))
                cubesInv = Joindre(cubesInv, pos + attP + FonctionsUtiles.RemoveInv(marques));
            else
                Cube(idP, p, attP + marques, hauteur);
        }

        // Objects: the grid and the world positions are both relative to the previous object.
        MyVectInt grille = new MyVectInt(0, 0, 0);
        Vector3 monde = new Vector3(0, hauteur, 0);
        foreach (string e in Entrees(lignes[16]))
        {
            DetailsObjets o = new DetailsObjets(e);
            grille = new MyVectInt(grille.getX() + o.getPosInt().getX(), grille.getY() + o.getPosInt().getY(), grille.getZ() + o.getPosInt().getZ());
            monde = monde + o.getPos();
            string id = o.getIdAttribNoIndest().Substring(0, carId);
            string attr = o.getIdAttribNoIndest().Substring(carId);
            string nomRot = o.getNomRot() == "PAS" ? string.Empty : o.getNomRot();
            GameObject prefab = constructeur.ObjetsJeu[int.Parse(id)];
            GameObject g = (GameObject)Instantiate(prefab, monde, prefab.transform.rotation);
            if (nomRot != string.Empty)
            {
                Vector3 rot = new SysRot(id).getRot(nomRot);
                g.transform.Rotate(rot.x, rot.y, rot.z);
            }
            ObjBasicScript obs = g.GetComponent<ObjBasicScript>();
            obs.setId(id);
            obs.setPosInt(grille);
            obs.setNomRot(nomRot);
            obs.setIndestructibilite(o.getIndest());
            if (id == "20" && attr != string.Empty)
            {
                // The door is coloured as the colour tools colour it: yellow (1) or brown.
                g.GetComponent<porteSpec>().setTextureCol(int.Parse(attr) == 1 ? "jaune" : "marron");
            }
            else if (attr != string.Empty)
                g.GetComponent<Renderer>().material = constructeur.compMan.getMaterial(id, FonctionsUtiles.getNumMat(id, attr));
            if (FonctionsUtiles.getSpecial(id) == "2")
            {
                if (hauteur == 0)
                    smanag.stairsMgr.ajouterInit(g);
                else
                    smanag.stairMgrMod.ajouterInit(g);
            }
            objets = Joindre(objets, id + "-[" + grille.getX() + "," + grille.getY() + "," + grille.getZ() + "]");
        }
    }

    /// <summary>ScriptBEnviron's toggles choose the screen configuration ("milieu", "left" or
    /// "right"), laid out by SceneMgrGame as the screen buttons do.</summary>
    void changConfigEnvir(string nom)
    {
        sceneMgr.effectuerFonction("downScreen");
        if (nom == "left")
        {
            sceneMgr.effectuerFonction("leftScreen");
        }
        else if (nom == "right")
        {
            sceneMgr.effectuerFonction("rightScreen");
        }
    }

    /// <summary>
    /// A visible cube, made as Constructeur makes the cubes that a removal uncovers, raised by
    /// hauteur; "-x" makes it indestructible.
    /// </summary>
    void Cube(string id, MyVectInt pos, string attr, float hauteur)
    {
        GameObject g = constructeur.CreerCN(new IdPosString(id, pos, FonctionsUtiles.RemoveInd(attr)));
        g.transform.position = g.transform.position + new Vector3(0, hauteur, 0);
        g.GetComponent<ObjBasicScript>().setIndestructibilite(attr.EndsWith("-x") ? "-x" : string.Empty);
    }

    /// <summary>The entries of a map line, without the final "F".</summary>
    static string[] Entrees(string ligne)
    {
        int n = FonctionsUtiles.nombreDans(';', ligne);
        return n == 0 ? new string[0] : FonctionsUtiles.couper(ligne, ';', n);
    }

    static string Joindre(string liste, string entree)
    {
        return liste == string.Empty ? entree : liste + ";" + entree;
    }
}
