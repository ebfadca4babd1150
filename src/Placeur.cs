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
    // Script Constructeur, qui a les prefabs.
    public Constructeur constructeur;
    // La map du niveau.
    public Jeu.Map map;
    // Les escaliers du niveau.
    public smanag.stairsMgr stairs;
    // Prévenu quand tout est en place.
    public CalviTra.Dortador dortador;
    // Les escaliers du modèle.
    public smanag.stairMgrMod stairsModele;
    // La caméra du modèle.
    public ModeleCam modeleCam;
    // Le SceneMgrGame, qui met l'écran en place.
    public SceneMgrGame sceneMgr;

    // A l'initialisation.
    private void Start()
    {
        // Charger une frame plus tard, après le Start de Map, CompManager et Dortador.
        StartCoroutine(Charger());
    }

    // Charger le niveau puis le modèle.
    private IEnumerator Charger()
    {
        yield return null;
        stairs.ForcStart();
        stairsModele.ForcStart();
        // Construire le niveau.
        string[] listes=Construire("map.txt",0);
        // Donner ses listes à Map.
        map.gameObject.SendMessage("ConfigurerTabPerf",new string[] {listes[0],listes[1],listes[2]});
        map.gameObject.SendMessage("ConfigurerInvInit",new string[] {listes[3],listes[4]});
        smanag.stairsMgr.majAll();
        // Construire le modèle, plus haut.
        Construire("modele.txt",modeleCam.DiffModHaut);
        smanag.stairMgrMod.majAll();
        // Tout est en place.
        dortador.JaiFini();
    }

    /// <summary>
    /// Crée les pièces d'un fichier de niveau, montées de hauteur (0 pour le niveau).
    /// </summary>
    /// <param name="fichier">Fichier du niveau : map.txt ou modele.txt.</param>
    /// <param name="hauteur">Hauteur ajoutée aux pièces.</param>
    /// <returns>Les listes, séparées par des ';', des couches, cubes et objets, puis des couches et cubes cachés.</returns>
    private string[] Construire(string fichier,float hauteur)
    {
        int carId=FonctionsUtiles.obtenirMaxIdInv().ToString().Length-1;
        string[] lignes=File.ReadAllLines(sydenor.SceneMgr.getLevelFolder()+fichier);
        MyVectInt taille=new MyVectInt(lignes[0]);
        string couches=string.Empty;
        string cubes=string.Empty;
        string objets=string.Empty;
        string couchesInv=string.Empty;
        string cubesInv=string.Empty;

        // Les couches : "n,id+attributs", un cube dans chaque case de la hauteur 8n+3.
        string[] entrees=Entrees(lignes[8]);
        for(int i=0;i<entrees.Length;i++)
        {
            string[] c=FonctionsUtiles.couper(entrees[i],',',2);
            string id=c[1].Substring(0,carId);
            string attr=c[1].Substring(carId);
            string pos=id+"-[3,"+(int.Parse(c[0])*8+3)+",3]";
            couches=Joindre(couches,pos);
            if(attr.EndsWith("-i"))
            {
                // Couche cachée.
                couchesInv=Joindre(couchesInv,pos+FonctionsUtiles.RemoveInv(attr));
            }
            else
            {
                for(int j=0;j<taille.getX()/8;j++)
                {
                    for(int k=0;k<taille.getZ()/8;k++)
                    {
                        Cube(id,new MyVectInt(j*8+3,int.Parse(c[0])*8+3,k*8+3),attr,hauteur);
                    }
                }
            }
        }

        // Les cubes : une entrée est relative à la précédente, "s" est le cube précédent une case plus loin en z.
        MyVectInt prec=new MyVectInt(0,0,0);
        MyVectInt p=prec;
        string idP=string.Empty;
        string attP=string.Empty;
        string marques=string.Empty;
        entrees=Entrees(lignes[12]);
        for(int i=0;i<entrees.Length;i++)
        {
            sydenor.IdPosStringCompl cube;
            if(entrees[i]=="s")
            {
                // Même id, attributs et marques.
                cube=new sydenor.IdPosStringCompl(entrees[i],p,attP,idP);
            }
            else
            {
                cube=new sydenor.IdPosStringCompl(entrees[i],prec,attP,idP);
                prec=cube.getPosInt();
                marques=string.Empty;
                if(entrees[i].Contains("-x"))
                {
                    marques="-x";
                }
                if(entrees[i].EndsWith("-i"))
                {
                    marques+="-i";
                }
            }
            p=cube.getPosInt();
            idP=cube.getId();
            attP=cube.getAttribs();
            string pos=idP+"-["+p.getX()+","+p.getY()+","+p.getZ()+"]";
            cubes=Joindre(cubes,pos);
            if(marques.EndsWith("-i"))
            {
                // Cube caché.
                cubesInv=Joindre(cubesInv,pos+attP+FonctionsUtiles.RemoveInv(marques));
            }
            else
            {
                Cube(idP,p,attP+marques,hauteur);
            }
        }

        // Les objets : positions dans la grille et dans le monde relatives à l'objet précédent.
        MyVectInt grille=new MyVectInt(0,0,0);
        Vector3 monde=new Vector3(0,hauteur,0);
        entrees=Entrees(lignes[16]);
        for(int i=0;i<entrees.Length;i++)
        {
            DetailsObjets o=new DetailsObjets(entrees[i]);
            grille=new MyVectInt(grille.getX()+o.getPosInt().getX(),grille.getY()+o.getPosInt().getY(),grille.getZ()+o.getPosInt().getZ());
            monde=monde+o.getPos();
            string id=o.getIdAttribNoIndest().Substring(0,carId);
            string attr=o.getIdAttribNoIndest().Substring(carId);
            string nomRot=o.getNomRot();
            if(nomRot=="PAS")
            {
                nomRot=string.Empty;
            }
            // Créer l'objet.
            GameObject prefab=constructeur.ObjetsJeu[int.Parse(id)];
            GameObject g=(GameObject)Instantiate(prefab,monde,prefab.transform.rotation);
            if(nomRot!=string.Empty)
            {
                // Le tourner.
                Vector3 rot=new SysRot(id).getRot(nomRot);
                g.transform.Rotate(rot.x,rot.y,rot.z);
            }
            // Donner les attributs de l'objet.
            ObjBasicScript obs=g.GetComponent<ObjBasicScript>();
            obs.setId(id);
            obs.setPosInt(grille);
            obs.setNomRot(nomRot);
            obs.setIndestructibilite(o.getIndest());
            if(id=="20"&&attr!=string.Empty)
            {
                // Porte jaune (1) ou marron, comme avec les outils de couleur.
                if(int.Parse(attr)==1)
                {
                    g.GetComponent<porteSpec>().setTextureCol("jaune");
                }
                else
                {
                    g.GetComponent<porteSpec>().setTextureCol("marron");
                }
            }
            else if(attr!=string.Empty)
            {
                g.GetComponent<Renderer>().material=constructeur.compMan.getMaterial(id,FonctionsUtiles.getNumMat(id,attr));
            }
            if(FonctionsUtiles.getSpecial(id)=="2")
            {
                // Escalier.
                if(hauteur==0)
                {
                    smanag.stairsMgr.ajouterInit(g);
                }
                else
                {
                    smanag.stairMgrMod.ajouterInit(g);
                }
            }
            objets=Joindre(objets,id+"-["+grille.getX()+","+grille.getY()+","+grille.getZ()+"]");
        }
        return new string[] {couches,cubes,objets,couchesInv,cubesInv};
    }

    /// <summary>
    /// Met en place l'écran choisi par les boutons de ScriptBEnviron ("milieu", "left" ou "right"), comme les boutons d'écran.
    /// </summary>
    private void changConfigEnvir(string nom)
    {
        sceneMgr.effectuerFonction("downScreen");
        if(nom=="left")
        {
            sceneMgr.effectuerFonction("leftScreen");
        }
        else if(nom=="right")
        {
            sceneMgr.effectuerFonction("rightScreen");
        }
    }

    /// <summary>
    /// Crée un cube visible comme Constructeur crée ceux qu'un retrait découvre, monté de hauteur.
    /// </summary>
    private void Cube(string id,MyVectInt pos,string attr,float hauteur)
    {
        GameObject g=constructeur.CreerCN(new IdPosString(id,pos,FonctionsUtiles.RemoveInd(attr)));
        g.transform.position=g.transform.position+new Vector3(0,hauteur,0);
        // "-x" le rend indestructible.
        string indest=string.Empty;
        if(attr.EndsWith("-x"))
        {
            indest="-x";
        }
        g.GetComponent<ObjBasicScript>().setIndestructibilite(indest);
    }

    /// <summary>
    /// Les entrées d'une ligne de la map, sans le "F" final.
    /// </summary>
    private static string[] Entrees(string ligne)
    {
        int n=FonctionsUtiles.nombreDans(';',ligne);
        if(n==0)
        {
            return new string[0];
        }
        else
        {
            return FonctionsUtiles.couper(ligne,';',n);
        }
    }

    /// <summary>
    /// Ajoute une entrée à une liste séparée par des ';'.
    /// </summary>
    private static string Joindre(string liste,string entree)
    {
        if(liste==string.Empty)
        {
            return entree;
        }
        else
        {
            return liste+";"+entree;
        }
    }
}
