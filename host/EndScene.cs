// The scene "end", built in code as its scene file would hold it: success or failure, the
// mistakes, the stars, the correction lamp and the next-level, main-menu and delete buttons.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Of the two strings these two windows send, "yes" and "retour" are the same for both. The two
    /// YES buttons send the same "yes" and the two NO buttons the same "retour", so the wiring
    /// itself does not tell the delete window from the correct window.
    /// </summary>
    public static class EndScene
    {
        public static void Build()
        {
            var canvas = Ui.Panel("Canvas", null).transform;
            var sme = Ui.Panel("SceneMgr", canvas).AddComponent<SceneMgrEnd>();
            sme.bg = Ui.Image("Background", canvas);
            // imagesNiveau gets one sprite per level: with MenuScene.Levels = 6, index i is named
            // "level" + (i + 1), so "level1" up to "level6".
            sme.imagesNiveau = Ui.Sprites("level", MenuScene.Levels, i => "level" + (i + 1));
            sme.Reussi = Ui.Panel("Success", canvas);
            Ui.Text("Message", sme.Reussi.transform, "LEVEL COMPLETE");
            sme.Echec = Ui.Panel("Failure", canvas);
            Ui.Text("Message", sme.Echec.transform, "LEVEL FAILED");
            sme.textErreurs = Ui.Text("Mistakes", canvas);
            sme.ImageEtoiles = Ui.Image("Stars", canvas).gameObject;
            // The % binds before the +, so the name is "stars" + ((i + 1) % 6): i = 0 to 4 give
            // "stars1" to "stars5", and i = 5 gives "stars0".
            sme.SpritesEtoiles = Ui.Sprites("stars", 6, i => "stars" + (i + 1) % 6);

            sme.boutNextLevel = Ui.Button("NextLevel", canvas, () => sme.effectuerFonction("nextLevel")).gameObject;
            sme.panel_MainM_Cont_Delete = Ui.Panel("Panel", canvas);
            // The panel for main menu and delete is moved 150 left and 200 down from its parent's
            // origin, and its two buttons move with it.
            sme.panel_MainM_Cont_Delete.transform.localPosition = new Vector3(-150, -200, 0);
            var menu = Ui.Button("MainMenu", sme.panel_MainM_Cont_Delete.transform, () => sme.effectuerFonction("mainMenu"));
            sme.boutDelete = Ui.Button("Delete", sme.panel_MainM_Cont_Delete.transform, () => sme.effectuerFonction("delete")).gameObject;
            var lamp = Ui.Button("Lamp", canvas, () => sme.effectuerFonction("correct"));
            Ui.Image("Bulb", lamp.transform);
            sme.boutonLampe = lamp.gameObject;
            sme.correctBulles = Ui.Sprites("bulb", 3, i => "bulb" + (i + 1));
            sme.trans = new Sprite("transparent");
            // The main-menu button is kept on SceneMgrEnd only through this array, next to the
            // next-level, delete and lamp buttons.
            sme.boutonsABloquer = new[] { sme.boutNextLevel, menu.gameObject, sme.boutDelete, lamp.gameObject };

            sme.fenDelete = Ui.Panel("Delete window", canvas);
            Ui.Text("Question", sme.fenDelete.transform, "Start this level again from the beginning?");
            Ui.Button("DeleteYes", sme.fenDelete.transform, () => sme.effectuerFonction("yes"));
            Ui.Button("DeleteNo", sme.fenDelete.transform, () => sme.effectuerFonction("retour"));
            sme.fenCorrect = Ui.Panel("Correct window", canvas);
            Ui.Text("Question", sme.fenCorrect.transform, "Go back to your level without its mistakes?");
            Ui.Button("CorrectYes", sme.fenCorrect.transform, () => sme.effectuerFonction("yes"));
            Ui.Button("CorrectNo", sme.fenCorrect.transform, () => sme.effectuerFonction("retour"));
        }
    }
}
