using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StairsDoorsTests
    {
        /// <summary>
        /// Single throws unless exactly one object matches id, position and copy, so a duplicate or
        /// missing piece fails the test here.
        /// </summary>
        static GameObject Piece(string id, int x, int y, int z, bool model) => Engine.objects.Single(o =>
            o.GetComponent<ObjBasicScript>() is ObjBasicScript b && b.getId() == id && b.getPosInt() != null
            && b.getPosInt().getX() == x && b.getPosInt().getY() == y && b.getPosInt().getZ() == z && o.transform.position.y >= 10 == model);

        /// <summary>
        /// The shared material's name gives the colour variant, such as "28" for a plain stair or
        /// "28v3" for its corner form.
        /// </summary>
        static string Mat(GameObject g) => g.GetComponent<Renderer>().sharedMaterial.name;

        // Level 5 with map.txt = modele.txt: stairs R2 at (11,11,19) and R4 at (19,11,19), the
        // first an inner corner; the model's copy goes through stairMgrMod and majMod.
        [Fact]
        public void AStairPieceKeepsItsShapeAndColourWhenRefreshedAgain()
        {
            using var g = new Game(d =>
            {
                d.UnlockAll();
                // Overwriting map.txt with modele.txt starts the level with the model already
                // built, so Done is expected to report no mistakes.
                File.Copy(d.Res("Map5/modele.txt"), d.Res("Map5/map.txt"), true);
            });
            g.Play(5);
            Assert.Equal("28v3", Mat(Piece("28", 11, 11, 19, false)));
            Assert.Equal("28v3", Mat(Piece("28", 11, 11, 19, true)));
            // A second refresh, as ajouter, enlever and majAll make for every neighbour.
            smanag.stairsMgr.majAll();
            // Both managers are refreshed, so the playable copy and the model's copy must each
            // stay as they were.
            smanag.stairMgrMod.majAll();
            Assert.Equal("28v3", Mat(Piece("28", 11, 11, 19, false)));
            Assert.Equal("28v3", Mat(Piece("28", 11, 11, 19, true)));
            Assert.Equal("stairsInnerCorner", Piece("28", 11, 11, 19, true).GetComponent<MeshFilter>().mesh.name);
            g.Do("click Done");
            Assert.Equal("0 mistakes", Game.Text("Mistakes"));
        }

        [Fact]
        public void StairsBesideStairsChangeShapeAndChangeBackWhenOneGoes()
        {
            using var g = new Game(d => d.UnlockAll());
            g.Play(5);
            // The first stair placed alone keeps the straight mesh and a yaw of 270.
            g.Do("player -1 1.4 2", "aim 1 0.5 2", "mouse");
            var first = Piece("28", 11, 11, 19, false);
            Assert.Equal("stairs", first.GetComponent<MeshFilter>().mesh.name);
            Assert.Equal(new Vector3(0, 270, 0), first.transform.eulerAngles);
            // Placing a second stair beside it turns the first into an inner corner with the v3
            // material.
            g.Do("player 2 1.4 4", "aim 2 0.5 2", "mouse");
            Assert.Equal("28v3", Mat(first));
            Assert.Equal("stairsInnerCorner", first.GetComponent<MeshFilter>().mesh.name);
            // The saved line holds the first stair's absolute position, then the second one's
            // offset (8,0,0) from it.
            Assert.Equal("(11,11,19)(1,1,2)28R2;(8,0,0)(1,0,0)28R4;F", g.Lines("Map5/map.txt")[16]);
            // Holding the mouse 1.5 with Slot4 removes the second stair, and the first goes back
            // to the straight mesh, material "28" and a one-piece line.
            g.Do("click Slot4", "aim 2 1 2", "mouse 1.5");
            Assert.Equal("stairs", first.GetComponent<MeshFilter>().mesh.name);
            Assert.Equal("28", Mat(first));
            Assert.Equal("(11,11,19)(1,1,2)28R2;F", g.Lines("Map5/map.txt")[16]);
        }

        [Fact]
        public void AnR4StairWithAnR3OneStepBackTakesTheMirroredCorner()
        {
            using var g = new Game(d =>
            {
                d.UnlockAll();
                // The R3 stair lies at offset (0,0,-8), one step behind the R4 one, and the
                // expected corner has a yaw of 90.
                d.Map("Map5/map.txt", "00-[3,11,3];s;F", "(19,11,27)(2,1,3)28R4;(0,0,-8)(0,0,-1)28R3;F");
                d.Map("Map5/modele.txt", "00-[3,11,3];s;F", "(19,11,27)(2,1,3)28R4;(0,0,-8)(0,0,-1)28R3;F");
            });
            g.Play(5);
            Assert.Equal("stairsInnerCorner", Piece("28", 19, 11, 27, false).GetComponent<MeshFilter>().mesh.name);
            Assert.Equal("stairsInnerCorner", Piece("28", 19, 11, 27, true).GetComponent<MeshFilter>().mesh.name);
            Assert.Equal(new Vector3(0, 90, 0), Piece("28", 19, 11, 27, false).transform.eulerAngles);
        }

        // Level 4: a brown door (2003RDev) at (27,11,27); the model wants it yellow.
        [Fact]
        public void ADoorLoadsInItsColourSwingsOnAClickAndTakesOnlyItsColours()
        {
            using var g = new Game(d => d.UnlockAll());
            g.Play(4);
            var door = Piece("20", 27, 11, 27, false);
            Assert.Equal("20_1", Mat(door));
            // A yaw that reads just below 360 still hinges the door 0.5 to its left.
            door.transform.eulerAngles = new Vector3(0, 359.5f, 0);
            g.Do("player 3 1.4 0.5", "aim 3 1 3", "mouse", "wait 1.5s");
            // The first click swings the door, moving it from (3,1,3) to (2.5,1,2.5); the second
            // click moves it back.
            Assert.Equal(new Vector3(2.5f, 1, 2.5f), door.transform.position);
            g.Do("aim 2.5 1 2.5", "mouse", "wait 1.5s");
            Assert.Equal(new Vector3(3, 1, 3), door.transform.position);
            // Painting with Slot5 gives material 20_0 and changes the saved id from 2003RDev to
            // 2001RDev.
            g.Do("click Slot5", "wait 10", "aim 3 1 3", "mouse 1.5");
            Assert.Equal("20_0", Mat(door));
            Assert.Equal("(27,11,27)(3,1,3)2001RDev;F", g.Lines("Map4/map.txt")[16]);
            // Tool3 is then applied, and the test expects neither the material nor the saved line
            // to change.
            g.Do("click Inventory", "click InventoryTipClose", "click Tool3", "wait 10", "click InventoryBack", "wait 10", "mouse 1.5");
            Assert.Equal("20_0", Mat(door));
            Assert.Equal("(27,11,27)(3,1,3)2001RDev;F", g.Lines("Map4/map.txt")[16]);
        }

        // The painted block 11 takes colours [1,2]: yellow (tool 09) and red (tool 10).
        [Fact]
        public void TheInfoWindowShowsTheRedToolForColourTwo()
        {
            using var g = new Game(d => d.UnlockAll());
            g.Do("click Inventory", "click Item4", "click Info");
            // Game.Sprite reads each cell's sprite, and the cells must show thumb01, then the
            // yellow and red tools.
            Assert.Equal(new[] { "thumb01", "thumb09", "thumb10" }, new[] { "Cell0", "Cell1", "Cell2" }.Select(Game.Sprite));
            g.Do("click InfoBack", "click InventoryBack");
            g.Play(6);
            // The same cells are checked again from inside level 6.
            g.Do("click Inventory", "click InventoryTipClose", "click Item4", "wait 10", "click Info");
            Assert.Equal(new[] { "thumb01", "thumb09", "thumb10" }, new[] { "Cell0", "Cell1", "Cell2" }.Select(Game.Sprite));
        }
    }
}
