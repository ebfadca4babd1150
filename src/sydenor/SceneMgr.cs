using UnityEngine;
using System;
using System.IO;
using Utiles;
using UnityEngine.SceneManagement;
using System.Text;

namespace sydenor
{
    public class SceneMgr // contient des methodes et attribut concernant 
                          // les menu et le changmeent de niveaux
    {
        
        private static string mode = null; // mode ou version du jeu en cours
        private static int nbPartiesJouees; // nbPartiesJouees 
        private static string sceneAct; // la scene est en cours
        private static string menuAct; // le menu actif en cours
        private static string menuPrec; // le menu actif precedant
        private static ParamsStruct parametres; // l'instance de ParamsStruct permettant de connaitre, 
                                                // changer ou ecrire dans .txt les parametres 
        private static bool smCree; // l'instance de cette class a deja ete instancie
        private static int cspaNum; // compteur du nombre de fois ou canShowPrincAd a ete appele
        private static int csgaNum; // compteur du nombre de fois ou cansShowGameAd a ete appele
        private static int lvl; // niveau en cours
        private static string lvlFolder; // chemin du dossier du niveau en cours
        private static string ressourcesFolder; // le chemin du dossier ressources (Ressources/)
        private static ResConfiguration resConf; // le resultat que le joueur a effectue dans le niveau
        private static int nombreNiveaux; // le nombre total de niveaux
        private static string ecranConfGame; // l'ecran configurer avant de commencer le niveau (en global)

        public SceneMgr(string md, int nElements, int nGroupes, int carMaxId, int carMaxGroupes, int nNivs)
        {
            Debug.Log("constructeur");
            smCree = true; // on indique que cette instance a ete cree
            cspaNum = 3; // nombre d'utilisation de cspa avant de le montrer
            csgaNum = 3; // nombre d'utilisation de csga avant de le montrer
            nombreNiveaux = nNivs; // on indique le nombre de niveaux voulu
            ecranConfGame = "fullscreen"; // ecran configure par defaut
            
            mode = md; // on choisit le mode en fonction du parametre
            // The marker path is built the same way here and where it is written below; change
            // both together or the copy runs on every launch.
            if(mode == "mobile" && !File.Exists(Application.persistentDataPath + "created.txt")){ // si application telephone
                                                                                                  // et que ressources n'a pas encore ete ""decopier""
                string pthApp = Application.streamingAssetsPath + "/"; // on recupere le chemin de l'application
                string pthPhone = Application.persistentDataPath + "/"; // on recupere le chemin de la memoire du telephone
                // on cree les differents dossiers sur la memoire du telephone pour y placer les fichiers
                Directory.CreateDirectory(pthPhone + "Ressources"); 
                Directory.CreateDirectory(pthPhone + "Ressources/groupes");
                for (int i = 0; i < nombreNiveaux; i++)
                {
                    Directory.CreateDirectory(pthPhone + "Ressources/Map" + (i + 1));
                }
                // One slot per file: five per level, one per element, five shared files in
                // Ressources, code.txt, and one per group. Example: 3 groups, 2 levels, 4 elements
                // give 3 + 10 + 4 + 5 + 1 = 23 slots.
                string[] toExt = new string[(nombreNiveaux*5) + nElements + 5 + 1 + nGroupes]; // on cree un tableau de chemins relatifs
                // pour le dossier groupes
                for (int i = 0; i < nGroupes; i++)
                {
                    string dplt = string.Empty;
                    // Left-pads the index with zeros to carMaxGroupes characters, e.g.
                    // carMaxGroupes 3 and i 7 give "007".
                    for (; (dplt + i.ToString()).Length < carMaxGroupes; dplt += "0") ;
                    toExt[i] = "Ressources/groupes/" + dplt + i.ToString() + ".txt";
                }
                int decalage = 0;
                // chemins pour chaque fichier .txt de chaque niveau a decopier sur le telephone
                for (int i = 0; i < nombreNiveaux; i++)
                {
                    // decalage grows by 4 each pass, so level i fills slots nGroupes + 5i to nGroupes
                    // + 5i + 4. With 3 groups, level 0 takes 3 to 7 and level 1 takes 8 to 12.
                    toExt[i + nGroupes + decalage] = "Ressources/Map" + (i + 1) + "/correction.txt";
                    toExt[i + nGroupes + decalage + 1] = "Ressources/Map" + (i + 1) + "/initial.txt";
                    toExt[i + nGroupes + decalage + 2] = "Ressources/Map" + (i + 1) + "/inventaire.txt";
                    toExt[i + nGroupes + decalage + 3] = "Ressources/Map" + (i + 1) + "/map.txt";
                    toExt[i + nGroupes + decalage + 4] = "Ressources/Map" + (i + 1) + "/modele.txt";
                    decalage += 4;
                }

                // chemins pour chaque fichier .txt d'element a decopier sur le telephone
                for(int i = 0; i < nElements; i++){
                    string dplt = string.Empty;
                    for(; (dplt+i.ToString()).Length < carMaxId; dplt += "0");
                    // Element files come after the groups and all level files; padding works as
                    // for the groups, with carMaxId.
                    toExt[nGroupes + i + (nombreNiveaux*5)] = "Ressources/" + dplt + i.ToString() + ".txt";
                }
                // chemins pour chaque fichiers hors element et hors niveaux a decopier sur le telephone
                toExt[nGroupes + nombreNiveaux*5 + nElements] = "Ressources/cn.txt";
                toExt[nGroupes + nombreNiveaux*5 + nElements + 1] = "Ressources/couleurs.txt";
                toExt[nGroupes + nombreNiveaux*5 + nElements + 2] = "Ressources/data.txt";
                toExt[nGroupes + nombreNiveaux*5 + nElements + 3] = "Ressources/parametres.txt";
                toExt[nGroupes + nombreNiveaux*5 + nElements + 4] = "Ressources/save.txt";
                toExt[nGroupes + nombreNiveaux*5 + nElements + 5] = "code.txt";

                // desincription de chaque fichier dans le dossier streamingassets dans la memoire du telephone
                foreach (string chemin in toExt)
                {
                    WWW reader = new WWW(pthApp + chemin);
                    // Waits until the read finishes, so the constructor blocks until each bundled
                    // file is in memory; on Android the streaming assets sit inside the package
                    // and are read through WWW, not File.
                    while (!reader.isDone) { }
                    File.WriteAllBytes(pthPhone + chemin, reader.bytes);
                    reader.Dispose();
                    reader = null;
                }
                Debug.Log("ooooooooooooothers");
                WWW rdr = new WWW(Application.streamingAssetsPath + "/Ressources/others.txt");
                while (!rdr.isDone) { }
                File.WriteAllBytes(Application.persistentDataPath + "/Ressources/others.txt", rdr.bytes);
                rdr.Dispose();
                rdr = null;
                // others.txt is read by line index: line 0 is a counter, line 1 a state word, line
                // 2 the history of scenes.
                string[] othlines = File.ReadAllLines(Application.persistentDataPath + "/Ressources/others.txt");
                othlines[0] = "50";
                othlines[1] = "dec";
                othlines[2] = "noSceneYet";
                File.WriteAllLines(Application.persistentDataPath + "/Ressources/others.txt", othlines);
                // ecriture d'un fichier .txt pour dire que le telephone a deja ete fait
                StreamWriter createdWritter = new StreamWriter(Application.persistentDataPath + "created.txt");
                createdWritter.Close();
                createdWritter.Dispose();
            }else{
                // An install without code.txt gets a new level 1 inserted before its existing
                // levels.
                if(mode == "mobile" && !File.Exists(Application.persistentDataPath + "/code.txt")){ // nouveaux niveaux dispo
                    WWW codeFile = new WWW(Application.streamingAssetsPath + "/code.txt");
                    while (!codeFile.isDone) { }
                    File.WriteAllBytes(Application.persistentDataPath + "/code.txt", codeFile.bytes);
                    codeFile.Dispose();
                    codeFile = null;
                    // on modifie les noms de dossiers pour faire 1 niveau de plus gratuitement
                    string pthApp = Application.streamingAssetsPath + "/";
                    string pthPhone = Application.persistentDataPath + "/";
                    // The moves run from the highest number down, so each target folder is already
                    // free when its turn comes; this handles exactly five existing level folders.
                    Directory.Move(pthPhone + "Ressources/Map5", pthPhone + "Ressources/Map6");
                    Directory.Move(pthPhone + "Ressources/Map4", pthPhone + "Ressources/Map5");
                    Directory.Move(pthPhone + "Ressources/Map3", pthPhone + "Ressources/Map4");
                    Directory.Move(pthPhone + "Ressources/Map2", pthPhone + "Ressources/Map3");
                    Directory.Move(pthPhone + "Ressources/Map1", pthPhone + "Ressources/Map2");
                    Directory.CreateDirectory(pthPhone + "Ressources/Map1");
                    string[] mapFilesToCopy = {"Ressources/Map1/correction.txt", "Ressources/Map1/initial.txt", "Ressources/Map1/inventaire.txt", "Ressources/Map1/map.txt", "Ressources/Map1/modele.txt"};
                    foreach (string file in mapFilesToCopy)
                    {
                        WWW reader = new WWW(pthApp + file);
                        while (!reader.isDone) { }
                        File.WriteAllBytes(pthPhone + file, reader.bytes);
                        reader.Dispose();
                        reader = null;
                    }
                    string[] sv = System.IO.File.ReadAllLines(Application.persistentDataPath + "/Ressources/save.txt");
                    // The save keeps line 0, sets line 1 to "6", puts the new level's line at
                    // index 2, and shifts the old lines 2 to 6 down by one; any line after index 6
                    // is dropped.
                    string[] svmod = {sv[0], "6", "D,0,3,N,Simple Chair",sv[2],sv[3],sv[4],sv[5],sv[6]};
                    File.WriteAllLines(Application.persistentDataPath + "/Ressources/save.txt", svmod);
                }
                if(mode == "mobile" && !File.Exists(Application.persistentDataPath + "/Ressources/others.txt")){ // on rajoute
                    WWW rdr = new WWW(Application.streamingAssetsPath + "/Ressources/others.txt");
                    while (!rdr.isDone) { }
                    File.WriteAllBytes(Application.persistentDataPath + "/Ressources/others.txt", rdr.bytes);
                    rdr.Dispose();
                    rdr = null;
                    string[] othlines = File.ReadAllLines(Application.persistentDataPath + "/Ressources/others.txt");
                    // On an install that already had data, the counter starts at 14 and the state
                    // is "block", unlike the 50 and "dec" of a fresh install.
                    othlines[0] = "14"; // si le nombre d'utilisation est 15, on ne repropose pas a l'utilisateur de voter
                    othlines[1] = "block";
                    othlines[2] = "noSceneYet";
                    File.WriteAllLines(Application.persistentDataPath + "/Ressources/others.txt", othlines);
                }
            }
            if (mode == "mobile")
            {
                // Every later path uses ressourcesFolder, so on mobile all reads and writes go to
                // the copied files.
                ressourcesFolder = Application.persistentDataPath + "/Ressources/"; // pour mobile on utilise le chemin de persistent data
            }
            else
            {
                ressourcesFolder = Application.streamingAssetsPath + "/Ressources/"; // pour pc / editeur on utilise le chemin de streaming assets
            }
            Utiles.FonctionsUtiles.configurerData(File.ReadAllLines(ressourcesFolder + "data.txt"));

            // on recupere le nombre de parties jouees depuis le fichier save
            StreamReader saveFile = new StreamReader(ressourcesFolder + "save.txt");
            // Line 0 of save.txt must hold the number of games played as an integer or the
            // constructor throws.
            nbPartiesJouees = int.Parse(saveFile.ReadLine());
            saveFile.Close();
            saveFile.Dispose();
            // on cree et initialise les attributs restant
            sceneAct = "menuPrinc";
            menuAct = "menuPrinc";
            menuPrec = string.Empty;
            lvl = 0;
            parametres = new ParamsStruct(ressourcesFolder + "parametres.txt");
            if (mode == "mobile")
            {
                // The interstitial is requested right after initialisation so one can be ready
                // before the first show.
                admob.Admob.Instance().initAdmob("admob banner id", "YOUR_ADMOB_INTERSTITIAL_ID");
                RequestInterstitial();
            }
        }

        public static bool isSmCree()
        {
            // utiliser dans le bouton pour faire les calculs de db une seule fois
            // (instance de scene mgr)
            return smCree;
        }

        /// <summary>
        /// Returns true when the counter has reached 0 or on a one in three draw, and either case
        /// resets the counter to 3. Starting from 3, at most three calls in a row return false.
        /// </summary>
        public static bool cansShowGameAd()
        { // utiliser pour montrer la publicite apres avoir ete dans le jeu 1 fois 
          // sur 3 environ
            if (csgaNum == 0)
            {
                csgaNum = 3;
                return true;
            }
            // The integer Random.Range excludes its upper bound, so tirage is 1, 2 or 3.
            int tirage = UnityEngine.Random.Range(1, 4);
            if (tirage == 1) //1/3
            {
                csgaNum = 3;
                return true;
            }
            csgaNum--;
            return false;
        }

        /// <summary>
        /// Same rule as cansShowGameAd, with its own counter.
        /// </summary>
        public static bool canShowPrincAd()
        { // utiliser pour montrer la publicite du menu principal 1 fois
          // sur 3 environ
            if (cspaNum == 0)
            {
                cspaNum = 3;
                return true;
            }
            int tirage = UnityEngine.Random.Range(1, 4);
            if (tirage == 1) //1/3
            {
                cspaNum = 3;
                return true;
            }
            cspaNum--;
            return false;
        }

        public static string getMode()
        {
            // pour donner le mode du jeu ( web / mobile / autre)
            return mode;
        }

        public static string getMenu()
        {
            // donner le menu actif en cours
            return menuAct;
        }

        public static ParamsStruct getParamsStruct()
        {
            // donner l'instance de parametres pour gere l'etat et les 
            // valeurs des parametres
            return parametres;
        }

        /// <summary>
        /// Copies the values into the existing instance so its file path is kept; an instance built
        /// with the five-value constructor has no path and cannot be written.
        /// </summary>
        public static void setParametres(ParamsStruct newPrms)
        {
            // change l'instance de parametres avec une autre
            parametres.setValeurs(newPrms.sonActive(), newPrms.autoJumpActive(), newPrms.getSensibilite(), newPrms.getChampDeVision(), newPrms.getObjetOuOutil());
        }

        /// <summary>
        /// Line 2 of others.txt keeps at most the last five scene names, comma separated.
        /// </summary>
        public static void addSceneOthersFile(string sceneName)
        {
            string[] informations = System.IO.File.ReadAllLines(ressourcesFolder + "others.txt");
            if (informations[2] == "noSceneYet")
            {
                informations[2] = sceneName;
            }
            else
            {
                // Four commas mean five entries, so the oldest is dropped before the new name is
                // added.
                if (Utiles.FonctionsUtiles.nombreDans(',', informations[2]) == 4)
                {
                    string[] scenes = Utiles.FonctionsUtiles.couper(informations[2], ',', 5);
                    string[] scenesMod = {scenes[1], scenes[2], scenes[3], scenes[4], sceneName};
                    informations[2] = string.Empty + scenesMod[0] + "," + scenesMod[1] + "," + scenesMod[2] + "," + scenesMod[3] + "," + scenesMod[4];
                }
                else
                {
                    informations[2] += "," + sceneName;
                }
            }
            System.IO.File.WriteAllLines(ressourcesFolder + "others.txt", informations);
        }

        /// <summary>
        /// Each branch records the old menu in menuPrec before changing menuAct. The first branch
        /// that matches wins, so order matters where conditions overlap.
        /// </summary>
        public static void effectuerFonction(string fonction)
        {
            // effectue le bouton en fonction de son "mail", de sa fonction
            if (fonction == "retour")
            { // si le bouton retour a eté appuye
                if (menuAct == "menuPrinc")
                {
                    menuPrec = menuAct;
                    menuAct = "fenClose"; // ouvre la fenetre de confirmation de fermeture du jeu
                }
                else if (menuAct == "fenClose" && sceneAct == "menuPrinc")
                {
                    menuPrec = menuAct;
                    menuAct = "menuPrinc"; // ferme la fenetre de confirmation de fermeture du jeu
                }
                else if (menuAct == "parametres" && sceneAct == "menuPrinc")
                {
                    menuPrec = menuAct;
                    menuAct = "menuPrinc"; // ferme les parametres
                    parametres.ecrireFichier(); // ecrit dans le fichier la derniere configuration de parametres
                }
                else if (menuAct == "presentation")
                {
                    menuPrec = menuAct;
                    menuAct = "menuPrinc"; // retour au menu
                    sceneAct = "menuPrinc";
                    SceneManager.LoadScene("menuPrinc");
                    addSceneOthersFile("menuPrinc");
                }
                else if (sceneAct == "presentation" && menuAct == "fenDelete")
                {
                    menuPrec = menuAct;
                    menuAct = "presentation"; // ferme la fenetre de confirmation de suppression dans les statistiques
                }
                else if (sceneAct == "end" && menuAct == "end")
                {
                    menuPrec = menuAct;
                    menuAct = "menuPrinc"; // retour au menu
                    sceneAct = "menuPrinc";
                    SceneManager.LoadScene("menuPrinc");
                    addSceneOthersFile("menuPrinc");
                }
                else if (menuAct == "fenCorrect")
                {
                    menuPrec = menuAct;
                    menuAct = "end"; // ferme la fenetre de confirmation de retour à la correction
                }
                else if (menuAct == "fenDelete" && sceneAct == "end")
                {
                    menuPrec = menuAct;
                    menuAct = "end"; // ferme la fenetre de confirmation de réinitialisation a la fin du niveau
                }
                else if (sceneAct == "game" && menuAct == "parametres")
                {
                    menuPrec = menuAct;
                    menuAct = "pause"; // ferme les parametres en jeu et retourne a la pause
                    parametres.ecrireFichier();
                }
                else if (sceneAct == "game" && menuAct == "pause")
                {
                    menuPrec = menuAct;
                    menuAct = "game"; // retire le menu de pause du jeu et affiche le jeu
                }
                else if (sceneAct == "game" && menuAct == "game")
                {
                    menuPrec = menuAct;
                    menuAct = "pause"; // affiche le menu de pause en jeu
                }
                else if (sceneAct == "game" && menuAct == "inventaire")
                {
                    menuPrec = menuAct;
                    menuAct = "game"; // ferme l'inventaire
                }
                else if (sceneAct == "game" && menuAct == "info")
                {
                    menuPrec = menuAct;
                    menuAct = "inventaire"; // ferme la fenetre d'information si elle etait dans les stats en jeu
                }
                else if (sceneAct == "menuPrinc" && menuAct == "info")
                {
                    menuPrec = menuAct;
                    menuAct = "inventaire"; // ferme la fenetre d'information si elle etait dans que le menu principal
                }
                else if (sceneAct == "menuPrinc" && menuAct == "inventaire")
                {
                    menuPrec = menuAct;
                    menuAct = "menuPrinc"; // ferme l'inventaire s'il etait dans le menu principal
                }
                else if(menuAct == "fenRate"){
                    menuPrec = menuAct;
                    menuAct = "presentation"; // ferme la fenetre de demande de vote
                }
            }
            else if (fonction == "parametres")
            { // pour ouvrir les parametres
                menuPrec = menuAct;
                menuAct = "parametres";
            }
            else if (fonction == "close")
            { // confirmation de fermeture du jeu
                Application.Quit();
            }
            else if (fonction.Length >= 5 && string.Empty + fonction[0] + fonction[1] + fonction[2] + fonction[3] + fonction[4] == "level")
            { // changement de niveau depuis le menu principal
                menuPrec = menuAct;
                menuAct = "presentation";
                sceneAct = "presentation";
                lvl = int.Parse(fonction.Substring(5));
                lvlFolder = ressourcesFolder + "Map" + lvl.ToString() + "/";
                SceneManager.LoadScene("presentation");
                addSceneOthersFile("presentation");
            }
            else if (fonction == "yes" && sceneAct == "presentation")
            { // debuter un niveau depuis sa presentation en appuyant sur commencer
                menuPrec = menuAct;
                menuAct = "presentation";
                // Field 4 set to 'S' marks the level as started and field 3 resets the remaining
                // corrections to 3.
                modifSaveFile(getLvl(), 4, 'S'); // on averti que le niveau a deja ete debute
                modifSaveFile(getLvl(), 3, '3'); // on met les erreurs a 3 sans rien dire
                // The working map is reset from the level's initial layout, overwriting any
                // earlier progress.
                System.IO.File.Copy(getLevelFolder()+"initial.txt", getLevelFolder()+"map.txt", true);
            }
            else if (fonction == "play")
            { // jouer un niveau depuis sa presentation
                menuPrec = menuAct;
                menuAct = "game";
                sceneAct = "game";
                modifSaveFile(getLvl(), 4, 'N'); // on averti que le joueur n'a plus a commencer le niveau
                nbPartiesJouees++; // incremente compteur de parties jouees
                // Only line 0 of save.txt changes; the other lines are written back as read.
                string[] total = System.IO.File.ReadAllLines(ressourcesFolder+"save.txt");
                total[0] = nbPartiesJouees.ToString();
                System.IO.File.WriteAllLines(ressourcesFolder+"save.txt", total);
                SceneManager.LoadScene("Game"); // charger le jeu
                addSceneOthersFile("game");
            }
            else if (menuAct == "presentation" && fonction == "delete")
            { // afficher la fenetre de confirmation de suppression depuis la presentation
                menuPrec = menuAct;
                menuAct = "fenDelete";
            }
            else if (fonction == "delete" && sceneAct == "end")
            { // afficher la fenetre de confirmation de suppression depuis la fin du niveau
                menuPrec = menuAct;
                menuAct = "fenDelete";
            }
            else if (fonction == "correct" && sceneAct == "end")
            { // afficher la fenetre de confirmation de correction depuis la fin du niveau
                menuPrec = menuAct;
                menuAct = "fenCorrect";
            }
            else if (fonction == "yes" && menuAct == "fenDelete" && sceneAct == "end")
            { // reinitialisation du niveau en confirmation 
                menuPrec = menuAct;
                menuAct = "presentation"; // retour a la presentation
                sceneAct = "presentation";
                modifSaveFile(getLvl(), 4, 'S');
                modifSaveFile(getLvl(), 3, '3');
                System.IO.File.Copy(getLevelFolder()+"initial.txt", getLevelFolder()+"map.txt", true);
                SceneManager.LoadScene("presentation");
                addSceneOthersFile("presentation");
            }
            else if (fonction == "yes" && menuAct == "fenCorrect")
            { // correction du niveau en confirmation 
                menuPrec = menuAct;
                menuAct = "game"; // changer de page
                sceneAct = "game";
                string currSaveLine = getFileSaveLine(getLvl());
                // Character 4 of the save line is the remaining-corrections field that
                // modifSaveFile writes for idMod 3.
                int nerreur = int.Parse(currSaveLine[4].ToString());
                // Only the first character of the new value is stored, so the count must stay a
                // single digit.
                modifSaveFile(getLvl(), 3, (nerreur - 1).ToString()[0]); // on enleve 1 au nombre d'erreurs restantes
                // The working map is replaced by the correction built at the end of the last
                // attempt.
                System.IO.File.Copy(getLevelFolder()+"correction.txt", getLevelFolder()+"map.txt", true);
                SceneManager.LoadScene("game"); // and voila, load de la nouvelle page Game
                addSceneOthersFile("game");
            }
            else if (fonction == "nextLevel")
            { // changement de niveau depuis la fin du niveau precedant
                menuPrec = menuAct;
                menuAct = "presentation"; // changer de page
                sceneAct = "presentation";
                lvl++; // incrementer le nombre du niveau present
                lvlFolder = ressourcesFolder + "Map" + lvl.ToString() + "/";
                SceneManager.LoadScene("presentation"); // all set, load the page presentation
                addSceneOthersFile("presentation");
            }
            else if (fonction == "downScreen")
            { // montrer l'inventaire du bas du jeu !! (seulement lors de la mise en place)
                ecranConfGame = "milieu";
            }
            else if (fonction == "upScreen")
            { // montrer l'inventaire du haut du jeu !! (seulement lors de la mise en place)
                ecranConfGame = "fullscreen";
            }
            else if (fonction == "leftScreen")
            { // montrer l'inventaire du coté gauche !! (seulement lors de la mise en place)
                if (ecranConfGame == "milieu")
                {
                    ecranConfGame = "left";
                }
                else if (ecranConfGame == "right")
                {
                    ecranConfGame = "milieu";
                }
            }
            else if (fonction == "rightScreen")
            { // montrer l'inventaire du coté droite !! (seulement lors de la mise en place)
                if (ecranConfGame == "milieu")
                {
                    ecranConfGame = "right";
                }
                else if (ecranConfGame == "left")
                {
                    ecranConfGame = "milieu";
                }
            }
            else if (fonction == "pause")
            { // afficher le menu de pause du jeu
                menuPrec = menuAct;
                menuAct = "pause";
            }
            else if (fonction == "inventaire" && sceneAct == "game")
            { // afficher ou fermer l'inventaire du jeu, comme SceneMgrGame
                menuPrec = menuAct;
                if (menuAct == "inventaire")
                {
                    menuAct = "game";
                }
                else
                {
                    menuAct = "inventaire";
                }
            }
            else if (fonction == "parametres")
            { // demander d'afficher les parametres
                menuPrec = menuAct;
                menuAct = "parametres";
            }
            else if (fonction == "done")
            { // afficher les informations de fin lorsque le joueur a fini le niveau
                menuPrec = menuAct;
                menuAct = "end";
                sceneAct = "end";
                // The score compares the player's map with the level model. Each model element
                // missing from the map counts as one error.
                mapTotale mp = new mapTotale(lvlFolder+"map.txt");
                mapTotale md = new mapTotale(lvlFolder+"modele.txt");
                int nElModele = md.getNombreEL(); // le nombre d'element attendu
                int nErCom = 0;
                for (int i = 0; i < nElModele; i++)
                {
                    if (!mp.isIn(md.getElement(i)))
                    {
                        nErCom++;
                    }
                }
                // mettre les erreurs comptées jusqu'à maintenant
                System.IO.File.Copy(getLevelFolder()+"map.txt", getLevelFolder()+"correction.txt", true);
                Jeu.Map.setPathMap(getLevelFolder()+"correction.txt");
                int lmax = mp.getNombreEL();
                for (int i = 0; i < lmax; i++)
                {
                    // Each placed element absent from the model is also an error and is removed
                    // from the correction.
                    if (!md.isIn(mp.getElement(i)))
                    {
                        nErCom++;
                        Jeu.Map.Enlever(new IdPosStruct(new MyVectInt(mp.getElement(i).getPosInt().getX(), mp.getElement(i).getPosInt().getY(), mp.getElement(i).getPosInt().getZ()), mp.getElement(i).getId()));
                    }
                }
                mapTotale mpi = new mapTotale(lvlFolder+"initial.txt");
                int nElInit = mpi.getNombreEL();
                // Only the elements the player had to add count toward the percentage. Example:
                // model 20, initial 10, 1 error give 100 * (10 - 1) / 10 = 90.
                int nElCor = nElModele - nElInit;
                // If the model and the initial map have the same number of elements, this float
                // division is by zero and gives infinity or NaN, not an exception; a NaN result
                // fails every comparison below.
                float pourc = 100f*(nElCor - nErCom)/nElCor;
                if(pourc < 0){
                    pourc = 0;
                }
                bool reu = false;
                int nstar = 0;
                // Stars by percentage: 80 to under 84 gives 1, under 88 gives 2, under 92 gives 3,
                // under 96 gives 4, and 96 or more gives 5. 90 gives 3 stars.
                if(pourc >= 80){ // apartir de 80 pourcent c'est reussi
                    reu = true;
                    if(pourc < 84){
                        nstar = 1;
                    }else if(pourc < 88){
                        nstar = 2;
                    }else if(pourc < 92){
                        nstar = 3;
                    }else if(pourc < 96){
                        nstar = 4;
                    }else{
                        nstar = 5;
                    }
                    string savelineCurrent = getFileSaveLine(getLvl()); // pour comparer le dernier nombre d'etoiles
                    // Stars are only ever raised, never lowered by a worse attempt.
                    if(int.Parse(savelineCurrent[2].ToString()) < nstar){ // si le nouveau nstar est plus grand que l'ancien
                        modifSaveFile(getLvl(), 2, nstar.ToString()[0]);// on enregistre les etoiles
                    }
                }
                resConf = new ResConfiguration(nErCom, nstar, reu, pourc);
                
                if(reu){ // si reussi, incrementer les niveaux disponibles
                    // Finishing level 1 unlocks levels 2 and 3 at once. Otherwise the first level
                    // whose save line starts with 'B' is set to 'D', so at most one level changes.
                    if(getLvl() == 1){
                        modifSaveFile(2, 1, 'D');
                        modifSaveFile(3, 1, 'D');
                    }else{
                        for(int n = 0; n < nombreNiveaux; n++){
                            int numNiv = n + 1;
                            string ligneSave = getFileSaveLine(numNiv);
                            if(ligneSave[0] == 'B'){
                                modifSaveFile(numNiv, 1, 'D');
                                break;
                            }
                        }
                    }
                }
                SceneManager.LoadScene("end");
                addSceneOthersFile("end");
            }
            else if (fonction == "mainMenu")
            { // retourner au menu principal depuis la fin du niveau
                menuPrec = menuAct;
                menuAct = "menuPrinc"; // juste changer de page ni plus ni moins !
                sceneAct = "menuPrinc";
                SceneManager.LoadScene("menuPrinc");
                addSceneOthersFile("menuPrinc");
            }else if(fonction == "yesRate"){
                menuPrec = menuAct;
                menuAct = "presentation";
                // The store page opens only on mobile, but the counter and state are written on
                // every platform.
                if(mode == "mobile"){
                    Application.OpenURL("market://details?id=com.example.puzzlegame");
                }
                string[] othlines = System.IO.File.ReadAllLines(getRessourcesFolder() + "others.txt");
                othlines[0] = "15"; // si le nombre d'utilisation du bouton est depasse 15, on met quand meme dans le menu vote (en cas d'erreur)
                othlines[1] = "block";
                System.IO.File.WriteAllLines(getRessourcesFolder() + "others.txt", othlines);
            }else if(sceneAct == "game" && fonction == "info"){
                menuPrec = menuAct;
                menuAct = "info";
            }else if(sceneAct == "menuPrinc" && fonction == "info"){
                menuPrec = menuAct;
                menuAct = "info";
            }else if(sceneAct == "menuPrinc" && fonction == "inventaire"){
                menuPrec = menuAct;
                menuAct = "inventaire";
            }else if(fonction == "montrerFenRate"){
                menuPrec = menuAct;
                menuAct = "fenRate";
            }
        }

        public static int getLvl()
        {
            return lvl; // renvoi la valeur du numero du niveau en cours
        }

        public static string getLevelFolder()
        {
            return lvlFolder; // renvoi le chemin du dossier du niveau actif
        }

        public static string getRessourcesFolder()
        {
            return ressourcesFolder; // renvoi le chemin du dossier des ressources
        }

        /// <summary>
        /// Level n is on line n + 1 of save.txt. Fields are single characters at fixed positions:
        /// idMod 2 maps to character 2, 3 to 4, 4 to 6, and any other value to character 0.
        /// Example: in "D,0,3,N,Simple Chair", idMod 3 changes the '3'.
        /// </summary>
        public static void modifSaveFile(int lvlAMod, int idMod, char nouvVal)
        {
            string[] lines = System.IO.File.ReadAllLines(getRessourcesFolder() + "save.txt");
            string ligneAMod = lines[lvlAMod + 1];
            int posAMod = 0;
            if (idMod == 2)
            {
                posAMod = 2;
            }
            else if (idMod == 3)
            {
                posAMod = 4;
            }
            else if(idMod == 4)
            {
                posAMod = 6;
            }
            StringBuilder sb = new StringBuilder(ligneAMod);
            // The line must be long enough to hold the chosen position, or the StringBuilder
            // throws.
            sb[posAMod] = nouvVal;
            ligneAMod = sb.ToString();
            lines[lvlAMod + 1] = ligneAMod;
            System.IO.File.WriteAllLines(getRessourcesFolder() + "save.txt", lines);
        }

        public static string getFileSaveLine(int niveau)
        {
            string[] lines = System.IO.File.ReadAllLines(getRessourcesFolder() + "save.txt");
            // Uses the same offset of one line as modifSaveFile.
            return lines[niveau + 1];
        }

        public static ResConfiguration getResConf()
        {
            // renvoi le resultat de la configuration de la derniere partie
            return resConf;
        }
        public static int getNombreNiveaux()
        {
            // renvoi le nombre de niveau total
            return nombreNiveaux;
        }

        public static int getNombrePartiesJouees(){
            return nbPartiesJouees;
        }

        public static string getEcranCnf()
        {
            // on renvoi l'ecran configure
            return ecranConfGame;
        }

        public static void setEcranConf(string nouvEcran)
        {
            // on change l'ecran config par l'ecran nouvEcran
            ecranConfGame = nouvEcran;
        }

        public static void RequestInterstitial()
        {
            // on recupere les demandes de pub
            admob.Admob.Instance().loadInterstitial();
        }

        public static void showInterstitial()
        {
            // on montre les demandes de pub disponibles
            if (admob.Admob.Instance().isInterstitialReady())
            {
                admob.Admob.Instance().showInterstitial();
            }
            // A new interstitial is requested whether or not one was shown, so one stays loading.
            RequestInterstitial();
        }
    }


    /// <summary>
    /// parametres.txt has five lines: sound (1 or 0), auto jump (1 or 0), sensitivity, field of
    /// view or "pas encore", and the object/tool flag.
    /// </summary>
    public class ParamsStruct
    {
        // class qui permet de stocker, montrer et changer parametres.txt 
        // assez explicit pour que je n'ai pas a developper

        private bool son;
        private bool autoJump;
        private float sensibilite;
        private float champDeVision;
        private string objetOuOutil;
        private string pth;
        private float fovG;
        private float fovD;

        public ParamsStruct(string pathParams)
        {
            pth = pathParams;
            StreamReader reader = new StreamReader(pathParams);
            // Any value other than 1 turns the option off; text that is not an integer throws.
            if (Int32.Parse(reader.ReadLine()) == 1)
            {
                son = true;
            }
            else
            {
                son = false;
            }
            if (Int32.Parse(reader.ReadLine()) == 1)
            {
                autoJump = true;
            }
            else
            {
                autoJump = false;
            }
            sensibilite = float.Parse(reader.ReadLine());
            // ici on change le champ de vision par defaut en fonction de l'ecran
            float aspct = 1f*Screen.width/Screen.height;
            float[] fovs = Utiles.FonctionsUtiles.getFOVComp(aspct);
            fovG = fovs[0];
            fovD = fovs[2];
            champDeVision = fovs[1];
            bool ecrireDefaut = false;
            string recu = reader.ReadLine();
            if(recu != "pas encore"){
                float champDefaut = champDeVision;
                champDeVision = float.Parse(recu);
                // A stored value outside the range for this screen is replaced by the default.
                if(champDeVision > fovD || champDeVision < fovG){
                    champDeVision = champDefaut;
                }
            }else{
                // On first use the computed default is written back to the file below.
                ecrireDefaut = true;
            }
            string ligneObjOut = reader.ReadLine();
            // 1 means "objet" and 0 "outil"; any other number gives "none".
            if (Int32.Parse(ligneObjOut) == 1)
            {
                objetOuOutil = "objet";
            }else if(Int32.Parse(ligneObjOut) == 0){
                objetOuOutil = "outil";
            }else{
                objetOuOutil = "none";
            }
            reader.Close();
            reader.Dispose();
            if(ecrireDefaut){
                reader = new StreamReader(pathParams);
                string[] lines = new string[5];
                for(int i = 0; i < 5; i++){
                    lines[i] = reader.ReadLine();
                }
                // Only the field of view line changes; the other four lines are written back as
                // read.
                lines[3] = champDeVision.ToString();
                reader.Close();
                reader.Dispose();
                StreamWriter writer = new StreamWriter(pathParams);
                for(int i = 0; i < 5; i++){
                    writer.WriteLine(lines[i]);
                }
                writer.Close();
                writer.Dispose();
            }
        }

        public ParamsStruct(bool sn, bool aj, float sens, float cv, string el)
        {
            son = sn;
            autoJump = aj;
            sensibilite = sens;
            champDeVision = cv;
            objetOuOutil = el;
        }

        public void setValeurs(bool sn, bool aj, float sens, float cv, string el)
        {
            son = sn;
            autoJump = aj;
            sensibilite = sens;
            champDeVision = cv;
            objetOuOutil = el;
        }

        public void ecrireFichier()
        {
            StreamWriter writer = new StreamWriter(pth);
            string[] informations = new string[5];
            if (son)
            {
                informations[0] = "1";
            }
            else
            {
                informations[0] = "0";
            }
            if (autoJump)
            {
                informations[1] = "1";
            }
            else
            {
                informations[1] = "0";
            }
            informations[2] = sensibilite.ToString();
            informations[3] = champDeVision.ToString();
            if (objetOuOutil == "objet")
            {
                informations[4] = "1";
            }
            else if (objetOuOutil == "outil")
            {
                informations[4] = "0";
            }
            else
            {
                informations[4] = "2";
            }
            for (int i = 0; i < 5; i++)
            {
                writer.WriteLine(informations[i]);
            }
            writer.Close();
            writer.Dispose();
        }

        public bool sonActive()
        {
            return son;
        }

        public bool autoJumpActive()
        {
            return autoJump;
        }

        public float getSensibilite()
        {
            return sensibilite;
        }

        public float getChampDeVision()
        {
            return champDeVision;
        }
        public float getFovG(){
            return fovG;
        }
        public float getFovD(){
            return fovD;
        }
        public string getObjetOuOutil()
        {
            return objetOuOutil;
        }
    }


    /// <summary>
    /// Holds the outcome of the last finished level, as read back by the end scene through
    /// getResConf.
    /// </summary>
    public class ResConfiguration
    { // class permettant de stocker les informations du resultat de la configuration en class
        // a la suite d'u niveau fini

        private int nErreur; // le nombre d'erreur de la reussite
        private int nEtoiles; // le nombre d'etoiles obtenu
        private bool reussi; // indique si le joueur a reussi le niveau
        private float pourcentage; // le pourcentage de reussite

        public ResConfiguration(int nErr, int nEt, bool reuss, float prc){
            nErreur = nErr;
            nEtoiles = nEt;
            reussi = reuss;
            pourcentage = prc;
        }

        public int getNerreur(){
            return nErreur;
        }

        public int getNEtoiles(){
            return nEtoiles;
        }

        public bool aTilReussi(){
            return reussi;
        }

        public float getPourcentage(){
            return pourcentage;
        }
    }
}
