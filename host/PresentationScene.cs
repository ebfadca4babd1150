// The scene "presentation", built in code as its scene file would hold it: the level's image and
// title, Play or Continue and Delete, the delete and rating windows.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class PresentationScene
    {
        /// <summary>
        /// Each button only passes a keyword to SceneMgrPres.effectuerFonction, so what a click
        /// does is decided there: "play", "delete", "yes", "yesRate" or "retour", which Back and
        /// both No buttons share.
        /// </summary>
        public static void Build()
        {
            var canvas = Ui.Panel("Canvas", null).transform;
            var smp = Ui.Panel("SceneMgr", canvas).AddComponent<SceneMgrPres>();
            // The sprite names are one-based while the array is zero-based: with MenuScene.Levels
            // at 3, index 0 holds "level1" and index 2 holds "level3".
            smp.imagePresSprite = Ui.Sprites("level", MenuScene.Levels, i => "level" + (i + 1));
            smp.imagePres = Ui.Image("LevelImage", canvas);
            smp.titre = Ui.Text("Title", canvas);
            smp.boutPlay = Ui.Button("Play", canvas, () => smp.effectuerFonction("play")).gameObject;
            smp.boutPlay.transform.localPosition = new Vector3(-150, -200, 0);
            // Continue sits exactly on Play at (-150, -200) and sends the same "play" keyword, so
            // both start active and overlap.
            smp.boutContinue = Ui.Button("Continue", canvas, () => smp.effectuerFonction("play")).gameObject;
            smp.boutContinue.transform.localPosition = new Vector3(-150, -200, 0);
            smp.boutDelete = Ui.Button("Delete", canvas, () => smp.effectuerFonction("delete")).gameObject;
            smp.boutDelete.transform.localPosition = new Vector3(150, -200, 0);
            var back = Ui.Button("Back", canvas, () => smp.effectuerFonction("retour"));
            // Back is kept only in this array, so SceneMgrPres can reach it only through
            // boutonsABloquer.
            smp.boutonsABloquer = new[] { smp.boutPlay, smp.boutContinue, smp.boutDelete, back.gameObject };

            // The delete window uses Panel's default and starts active, unlike the rating window
            // below, which is built hidden.
            smp.fenDelete = Ui.Panel("Delete window", canvas);
            Ui.Text("Question", smp.fenDelete.transform, "Start this level again from the beginning?");
            Ui.Button("DeleteYes", smp.fenDelete.transform, () => smp.effectuerFonction("yes"));
            Ui.Button("DeleteNo", smp.fenDelete.transform, () => smp.effectuerFonction("retour"));

            smp.fenRate = Ui.Panel("Rate window", canvas, false);
            Ui.Text("Question", smp.fenRate.transform, "Do you like the game? Rate it!");
            Ui.Button("RateYes", smp.fenRate.transform, () => smp.effectuerFonction("yesRate"));
            Ui.Button("RateNo", smp.fenRate.transform, () => smp.effectuerFonction("retour"));
        }
    }
}
