/*
 * Each test plays a level from the menu, calls the "done" function on SceneMgr, lets the player
 * step, and then checks the end scene. The checks cover the end scene's widgets, save.txt,
 * others.txt and the level's map files. The edit given to Game prepares the copied data before
 * launch: it copies the model over the map, writes a save by hand or blanks a map line, so each
 * case reaches the end with a different count of mistakes.
 */
using System.IO;
using sydenor;
using Xunit;

namespace Tests
{
    public class EndTests
    {
        /// <summary>Plays level n and says "done" with the map as it is.</summary>
        static void Finish(Game g, int level)
        {
            g.Do("click Level" + level, "click Play");
            // The end scene does not replace the game at once; it appears only after the player
            // steps, so the scene check comes after Step.
            SceneMgr.effectuerFonction("done");
            g.player.Step();
            Assert.Equal("end", g.player.Scene);
        }

        [Fact]
        public void SuccessShowsStarsAndNextLevelLeadsToTheNextPresentation()
        {
            // The model copied over map.txt makes the built map match it, which gives the "0
            // mistakes" case.
            using var g = new Game(d => File.Copy(d.Res("Map1/modele.txt"), d.Res("Map1/map.txt"), true));
            Finish(g, 1);
            Assert.True(Game.Shown("Success"));
            Assert.False(Game.Shown("Failure"));
            Assert.Equal("0 mistakes", Game.Text("Mistakes"));
            Assert.Equal("stars5", Game.Sprite("Stars"));
            Assert.Equal("bulb3", Game.Sprite("Bulb"));
            // The level entries start at index 2 of save.txt. Each following entry starts with
            // "D", the mark UnlockAll writes for an available level.
            Assert.StartsWith("D,5,3,N", g.Lines("save.txt")[2]);
            Assert.StartsWith("D", g.Lines("save.txt")[3]);
            Assert.StartsWith("D", g.Lines("save.txt")[4]);
            // NextLevel goes to level 2's presentation, and others.txt records the scenes passed
            // through, ending "game,end,presentation".
            g.Do("click NextLevel");
            Assert.Equal("LEVEL 2: Bricks", Game.Text("Title"));
            Assert.EndsWith("game,end,presentation", g.Lines("others.txt")[2]);
            g.Do("click Back");
            Assert.Equal("menuprinc", g.player.Scene);
        }

        [Fact]
        public void FailureHidesALockedNextLevelAndCorrectReplaysWithOneCorrectionLess()
        {
            // The level is left as shipped, so it ends with two mistakes.
            using var g = new Game();
            Finish(g, 1);
            Assert.True(Game.Shown("Failure"));
            Assert.Equal("2 mistakes", Game.Text("Mistakes"));
            Assert.Equal("stars0", Game.Sprite("Stars"));
            Assert.False(Game.Shown("NextLevel"));
            // With a locked next level hidden, the panel moves right by 0.13 of the screen width,
            // which is 166.4 at the stub's 1280.
            Assert.Equal(0.13f * UnityEngine.Screen.width, Game.Get("Panel").transform.localPosition.x);
            // CorrectNo only closes the window. CorrectYes reopens the game with correction.txt
            // copied byte for byte over map.txt.
            g.Do("click Lamp", "click CorrectNo");
            Assert.False(Game.Shown("Correct window"));
            g.Do("click Lamp", "click CorrectYes");
            Assert.Equal("game", g.player.Scene);
            Assert.Equal("D,0,2,N,Simple Chair", g.Lines("save.txt")[2]);
            Assert.Equal(File.ReadAllBytes(g.Res("Map1/correction.txt")), File.ReadAllBytes(g.Res("Map1/map.txt")));
        }

        [Fact]
        public void OneMistakeNoCorrectionLeftAndTheLastLevel()
        {
            using var g = new Game(d =>
            {
                // All six levels are open here. The last level's entry ends "D,0,0,S,Everything",
                // and its map is the model with the object line blanked, which gives exactly one
                // mistake.
                d.Write("save.txt", "0", "6", "D,0,0,N,Simple Chair", "D,0,3,S,Bricks", "D,0,3,S,Colours",
                    "D,0,3,S,Doors", "D,0,3,S,Stairs", "D,0,0,S,Everything");
                var model = File.ReadAllLines(d.Res("Map6/modele.txt"));
                model[16] = "";
                File.WriteAllLines(d.Res("Map6/map.txt"), model);
            });
            Finish(g, 6);
            Assert.Equal("1 mistake", Game.Text("Mistakes"));
            // At the last level, NextLevel is hidden and the panel stays at x 0, unlike the shift
            // in the level 1 failure case.
            Assert.False(Game.Enabled("Lamp"));
            Assert.Equal("transparent", Game.Sprite("Bulb"));
            Assert.False(Game.Shown("NextLevel"));
            Assert.Equal(0, Game.Get("Panel").transform.localPosition.x);
            g.Do("click Delete", "click DeleteNo");
            Assert.False(Game.Enabled("Lamp"));
            Assert.True(Game.Enabled("MainMenu"));
        }

        [Fact]
        public void MainMenuAndDeleteFromTheEnd()
        {
            using var g = new Game();
            Finish(g, 1);
            // The first Delete is cancelled. The second resets the level: its save entry becomes
            // "D,0,3,S,Simple Chair", map.txt becomes initial.txt, and the game goes to the
            // presentation.
            g.Do("click Delete", "click DeleteNo", "click Delete", "click DeleteYes");
            Assert.Equal("presentation", g.player.Scene);
            Assert.Equal("D,0,3,S,Simple Chair", g.Lines("save.txt")[2]);
            Assert.Equal(File.ReadAllBytes(g.Res("Map1/initial.txt")), File.ReadAllBytes(g.Res("Map1/map.txt")));
            // Play and done again from the presentation show that MainMenu on the end screen leads
            // to menuprinc.
            g.Do("click Play");
            SceneMgr.effectuerFonction("done");
            g.player.Step();
            g.Do("click MainMenu");
            Assert.Equal("menuprinc", g.player.Scene);
        }
    }
}
