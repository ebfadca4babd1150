using System.IO;
using sydenor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class SceneTests
    {
        [Fact]
        public void LevelButtonOpensItsPresentationWithPlayAloneWhenFresh()
        {
            using var g = new Game();
            g.Do("click Level1");
            Assert.Equal("presentation", g.player.Scene);
            Assert.Equal("level1", Game.Sprite("LevelImage"));
            Assert.Equal("LEVEL 1: Simple Chair", Game.Text("Title"));
            // Play is centred when neither Continue nor Delete is shown.
            Assert.Equal(0, Game.Get("Play").transform.localPosition.x);
            Assert.False(Game.Shown("Continue"));
            Assert.False(Game.Shown("Delete"));
        }

        [Fact]
        public void DeleteThenYesResetsAStartedLevelAndBackChangesNothing()
        {
            // A third field of 1 in "D,0,1,N" marks level 1 as started, unlike the fresh
            // "D,0,3,S".
            using var g = new Game(d => d.Write("save.txt", "0", "6", "D,0,1,N,Simple Chair", "B,0,3,S,Bricks",
                "B,0,3,S,Colours", "B,0,3,S,Doors", "B,0,3,S,Stairs", "B,0,3,S,Everything"));
            // The map is overwritten so that a reset can be seen from the file's bytes.
            File.WriteAllText(g.Res("Map1/map.txt"), "edited");
            g.Do("click Level1");
            Assert.True(Game.Shown("Continue"));
            Assert.False(Game.Shown("Play"));
            g.Do("click Delete", "click DeleteNo");
            Assert.False(Game.Shown("Delete window"));
            Assert.True(Game.Enabled("Continue"));
            // DeleteNo leaves the save line as it was.
            Assert.Equal("D,0,1,N,Simple Chair", g.Lines("save.txt")[2]);
            g.Do("click Delete", "click DeleteYes");
            Assert.Equal("D,0,3,S,Simple Chair", g.Lines("save.txt")[2]);
            // DeleteYes also copies initial.txt over map.txt.
            Assert.Equal(File.ReadAllBytes(g.Res("Map1/initial.txt")), File.ReadAllBytes(g.Res("Map1/map.txt")));
            Assert.True(Game.Shown("Play"));
            Assert.False(Game.Shown("Continue"));
        }

        [Fact]
        public void PlayCountsTheGameMarksTheLevelStartedAndLoadsTheGame()
        {
            using var g = new Game();
            g.Do("click Level1", "click Play");
            Assert.Equal("game", g.player.Scene);
            Assert.Equal("1", g.Lines("save.txt")[0]);
            Assert.Equal("D,0,3,N,Simple Chair", g.Lines("save.txt")[2]);
        }

        [Fact]
        public void BackFromThePresentationReturnsToTheMenuAndTheHistoryKeepsFiveScenes()
        {
            using var g = new Game();
            g.Do("click Level1", "click Back", "click Level1", "click Back");
            Assert.Equal("menuprinc", g.player.Scene);
            Assert.Equal("presentation,menuPrinc,presentation,menuPrinc", g.Lines("others.txt")[2]);
            g.Do("click Level1", "click Back");
            // Once a sixth scene is added, the oldest entry is dropped, so the history holds at
            // most five scenes.
            Assert.Equal("menuPrinc,presentation,menuPrinc,presentation,menuPrinc", g.Lines("others.txt")[2]);
        }

        [Fact]
        public void RatingWindowAfterAGameYesAndBackCloseIt()
        {
            using var g = new Game();
            // Count 10, dec, and a history that ends with a game followed by the menu make the
            // rate window open in the presentation.
            g.Write("others.txt", "10", "dec", "game,end,menuPrinc", "invPasOuvert");
            g.Do("click Level1");
            Assert.True(Game.Shown("Rate window"));
            Assert.False(Game.Enabled("Play"));
            // Opening the presentation appends it to the history even while the rate window is up.
            Assert.Equal(new[] { "10", "dec", "game,end,menuPrinc,presentation", "invPasOuvert" }, g.Lines("others.txt"));
            g.Do("click RateYes");
            Assert.False(Game.Shown("Rate window"));
            // RateYes rewrites the first two lines as 15 and block.
            Assert.Equal(new[] { "15", "block" }, g.Lines("others.txt")[..2]);
            g.Do("click Back");
            Assert.Equal("menuprinc", g.player.Scene);

            g.Write("others.txt", "20", "dec", "game", "invPasOuvert");
            // With 20 and dec, the window opens again; RateNo closes it and enables Play again.
            g.Do("click Level1", "click RateNo");
            Assert.False(Game.Shown("Rate window"));
            Assert.True(Game.Enabled("Play"));
            g.Do("click Back");
            Assert.Equal("menuprinc", g.player.Scene);
        }
    }
}
