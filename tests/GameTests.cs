/*
 * The tests build and remove on level 1 through the player's aim, mouse and wait commands. They
 * read the result in three places: the pieces in the scene, through Game.Blocks and Game.Above;
 * the cube line (index 12) and object line (index 16) of map.txt; and the material alpha that
 * marks a lit piece. Some cases first change the copied data, such as copying the model over the
 * map or writing cube lines with Game.Map, so the start state is known.
 */
using System.IO;
using System.Linq;
using sydenor;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GameTests
    {
        // Level 1 of the shipped data: a floor of 16 indestructible cubes (layer 0) and cubes at
        // (3,11,3) and (3,11,11), world (0,1,0) and (0,1,1). Bar: cube, crate; remove tool.

        [Fact]
        public void PlayingALevelBuildsItsMapBarAndInventory()
        {
            using var g = new Game(d => File.Copy(d.Res("Map1/modele.txt"), d.Res("Map1/map.txt"), true));
            g.Play();
            // The count takes pieces whose y cell is 3, which is the floor that Above leaves out,
            // giving the 16 indestructible cubes.
            Assert.Equal(16, Game.Blocks().Count(b => b.EndsWith(",3,3") || b.Split(' ', ',')[2] == "3"));
            Assert.Equal(new[] { "00 11,11,3", "00 3,11,11", "00 3,11,3", "03 3,19,3" }, Game.Above());
            var crates = Engine.objects.Where(o => o.GetComponent<ObjBasicScript>()?.getId() == "03").Select(o => o.transform.position);
            // Two crates stand at world y 2 and 22: one in the level and one in the model, which
            // is built 20 higher.
            Assert.Equal(new[] { new Vector3(0, 2, 0), new Vector3(0, 22, 0) }, crates);
            Assert.Equal("thumb00", Game.Get("Slot0").transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.Equal("thumb03", Game.Get("Slot1").transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.Equal("thumb01", Game.Get("Slot4").transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite.name);
            // Slot0 starts selected, so its colour differs from white.
            Assert.NotEqual(Color.white, Game.Get("Slot0").GetComponent<UnityEngine.UI.Image>().color);
            Assert.Equal("Held00(Clone)", Game.Get("Gun Camera").transform.GetChild(0).name);
            g.Do("click Inventory");
            Assert.Equal("thumb03", Game.Get("Item1").transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.Equal("thumb01", Game.Get("Tool0").transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite.name);
        }

        [Fact]
        public void AShortClickPlacesACubeOnTheFaceAimedAtAndWritesItInOrder()
        {
            using var g = new Game();
            g.Play();
            // After "mouse 0.4" the count is still 2; the plain "mouse" that follows adds the
            // cube.
            g.Do("aim 1 0.5 1", "mouse 0.4");
            Assert.Equal(2, Game.Above().Length);
            g.Do("mouse");
            Assert.Contains("00 11,11,11", Game.Above());
            // The line keeps the first cube and then [8,0,8]; added to 3,11,3 this gives the new
            // cell 11,11,11.
            Assert.Equal("00-[3,11,3];s;00-[8,0,8];F", g.Lines("Map1/map.txt")[12]);
            g.Do("click Slot1", "aim -0.5 1 0", "mouse");
            Assert.Equal(3, Game.Above().Length);
            g.Do("aim 0 1.5 0", "mouse");
            // After the crate is placed, the object line reads exactly as in the model's
            // correction.
            Assert.Equal("(3,19,3)(0,2,0)03;F", g.Lines("Map1/map.txt")[16]);
        }

        [Fact]
        public void HoldingTheRemoveToolRunsTheBarThenRemovesButNotTheIndestructible()
        {
            using var g = new Game();
            g.Play();
            // After 0.8 s of holding, the progress bar shows but the cube is still there. It goes
            // only once the hold passes the bar's time and the button is released.
            g.Do("aim 0 1 -0.5", "mouse down", "wait 0.8s");
            Assert.True(Game.Shown("Progress"));
            Assert.Contains("00 3,11,3", Game.Above());
            g.Do("wait 0.5s", "mouse up");
            Assert.DoesNotContain("00 3,11,3", Game.Above());
            Assert.Equal("00-[3,11,11];F", g.Lines("Map1/map.txt")[12]);
            // A 1.5 s hold on the floor leaves all 16 floor cubes and the layer line unchanged.
            g.Do("aim 3 0.5 0", "mouse 1.5");
            Assert.Equal(16 + 1, Game.Blocks().Length);
            Assert.Equal("0,00-x;F", g.Lines("Map1/map.txt")[8]);
        }

        [Fact]
        public void AHiddenCubeIsNotBuiltBlocksItsCellAndComesBackWhenUncovered()
        {
            // One entry carries "-i". That cube is not built, yet it still occupies its cell.
            using var g = new Game(d => d.Map("Map1/map.txt",
                "00-[3,11,11];00-[8,0,-8];00-[0,0,8]-i;00-[0,0,8];00-[8,0,-8];00-[-8,8,0];F"));
            g.Play();
            Assert.DoesNotContain("00 11,11,11", Game.Above());
            Assert.Equal(5, Game.Above().Length);
            // Removing the cube at 11,19,11 above it builds the hidden cube and drops "-i" from
            // the saved line.
            g.Do("aim 1 2.5 1", "mouse 1.5");
            Assert.Contains("00 11,11,11", Game.Above());
            Assert.DoesNotContain("00 11,19,11", Game.Above());
            Assert.DoesNotContain("-i", g.Lines("Map1/map.txt")[12]);
        }

        [Fact]
        public void AnExtraCubeIsAMistakeAndTheCorrectionLeavesItOut()
        {
            using var g = new Game(d => File.Copy(d.Res("Map1/modele.txt"), d.Res("Map1/map.txt"), true));
            g.Play();
            // One cube added to an exact copy of the model is one mistake. correction.txt then
            // holds the model's lines without it.
            g.Do("aim 2 0.5 2", "mouse", "click Done");
            Assert.Equal("1 mistake", Game.Text("Mistakes"));
            Assert.True(Game.Shown("Failure"));
            Assert.Equal("(3,19,3)(0,2,0)03;F", g.Lines("Map1/correction.txt")[16]);
            Assert.Equal("00-[3,11,3];s;00-[8,0,0];F", g.Lines("Map1/correction.txt")[12]);
        }

        [Fact]
        public void APieceLitByBothCamerasStaysLitUntilBothTakeTheLightOff()
        {
            // The player's aim (Constructeur) lights the cube at (0,1,0); the model camera's messages
            // (ConstructMod) are sent by hand, as its ray, 20 higher, never meets the same piece.
            using var g = new Game();
            g.Play();
            var cube = Engine.objects.Single(o => o.GetComponent<ObjBasicScript>() != null && o.transform.position == new Vector3(0, 1, 0));
            // A lit piece has an alpha below 1. After the player's aim moves away, the piece stays
            // at 0.5 while the model side still lights it, and it returns to 1 only after
            // EnlevHighlight.
            float Alpha() => cube.GetComponent<Renderer>().material.color.a;
            g.Do("aim 0 1 0", "wait 1");
            cube.SendMessage("Highlight");
            g.Do("aim 2 0.5 2", "wait 1");
            Assert.Equal(0.5f, Alpha());
            cube.SendMessage("EnlevHighlight");
            Assert.Equal(1f, Alpha());
        }
    }
}
