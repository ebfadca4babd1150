using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Placement through the element files (level 2: bar 00, 04 lamp, 06 bench, 08 plate; 01).</summary>
    public class ObjectTests
    {
        static GameObject Piece(string id, string pos) => Engine.objects.Single(o =>
            o.GetComponent<ObjBasicScript>() is ObjBasicScript b && b.getId() == id && b.getPosInt() != null && o.transform.position.y < 10
            && $"{b.getPosInt().getX()},{b.getPosInt().getY()},{b.getPosInt().getZ()}" == pos);

        static Game Level2(string cubes = "00-[3,11,3];s;F", string objects = "")
        {
            var g = new Game(d => { d.UnlockAll(); d.Map("Map2/map.txt", cubes, objects); });
            g.Play(2);
            return g;
        }

        /// <summary>Puts an item of the inventory in the selected item slot of the bar.</summary>
        static void Choose(Game g, string slot) => g.Do("click Inventory", "click InventoryTipClose", "click " + slot, "click InventoryBack", "wait 15");

        [Fact]
        public void AnObjectGoesBesideACubeThroughItsAListFacingThePlayer()
        {
            using var g = Level2();
            g.Do("click Slot1", "wait 15", "aim 0.5 1 1", "mouse");
            Assert.Equal(new Vector3(1, 0, 0), Piece("04", "11,11,11").transform.forward);
            g.Do("player 0 1.4 3", "aim 0 1 1.5", "mouse");
            Assert.Equal(new Vector3(0, 0, 1), Piece("04", "3,11,19").transform.forward);
            Assert.Equal("(3,11,19)(0,1,2)04RDev;(8,0,-8)(1,0,-1)04RD;F", g.Lines("Map2/map.txt")[16]);
        }

        [Fact]
        public void APlaceInTheBListIsRefused()
        {
            // The lamp may not stand under a cube: (11,11,3) has a cube above it, (11,11,11) has not.
            using var g = Level2("00-[3,11,3];s;00-[0,8,0];00-[8,0,0];F");
            g.Do("click Slot1", "wait 15", "aim 0.5 1 0", "mouse");
            Assert.Equal("", g.Lines("Map2/map.txt")[16]);
            g.Do("aim 0.5 1 1", "mouse");
            Assert.Equal("(11,11,11)(1,1,1)04RD;F", g.Lines("Map2/map.txt")[16]);
        }

        [Fact]
        public void AnOverlapIsAllowedOnlyWhereTheAListSaysSo()
        {
            // The bench covers two cells along x; its A list allows a cube in its second cell.
            using var g = Level2("00-[3,11,3];s;00-[24,0,0];F", "(27,11,19)(3,1,2)03;F");
            g.Do("click Slot2", "wait 15", "aim 2 0.5 2", "mouse");
            Assert.Equal("(27,11,19)(3,1,2)03;F", g.Lines("Map2/map.txt")[16]);
            g.Do("aim 2 0.5 0", "mouse");
            Assert.Equal(new Vector3(2, 1, 0), Piece("06", "19,11,3").transform.position);
            Assert.Equal("(19,11,3)(2,1,0)06;(8,0,16)(1,0,2)03;F", g.Lines("Map2/map.txt")[16]);
        }

        [Fact]
        public void TheAListPointIsTheOneOfTheCellAimedAt()
        {
            // The plate has eight points on a top face, two rows of four: the aim picks the cell.
            // A culture with a decimal comma still writes and reads map.txt with points.
            using var g = Level2("", "");
            var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            try
            {
                CultureInfo.CurrentCulture = comma;
                g.Do("click Slot3", "wait 15", "player 1 1.4 0", "aim 0.625 0.5 0.25", "mouse");
                Assert.Equal("(8,8,4)(0.625,0.625,0.25)08;F", g.Lines("Map2/map.txt")[16]);
                g.Do("aim 1.625 0.5 0.25", "mouse");
            }
            finally { CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }
            Assert.Equal("(8,8,4)(0.625,0.625,0.25)08;(8,0,0)(1,0,0)08;F", g.Lines("Map2/map.txt")[16]);
        }

        // The plate's points moved: staggered rows that still fill every cell of the 2 x 4 grid
        // (cells from the face's left and top edges), a point moved out of its cell, and points
        // past the left or the bottom edge, which are shifted back onto the face.
        [Theory]
        [InlineData("(-0.45,0.25,0.625),(-0.2,0.25,0.625),(0.05,0.25,0.625),(0.3,0.25,0.625),(-0.32,-0.25,0.625),(-0.07,-0.25,0.625),(0.18,-0.25,0.625),(0.43,-0.25,0.625)", "0.55 0.5 -0.25", "(8,8,0)(0.68,0.625,-0.25)08;F")]
        [InlineData("(-0.375,0.25,0.625),(-0.125,0.25,0.625),(0.125,-0.1,0.625),(0.375,0.25,0.625),(-0.375,-0.25,0.625),(-0.125,-0.25,0.625),(0.125,-0.25,0.625),(0.375,-0.25,0.625)", "1.125 0.5 0.25", "(12,8,4)(1.125,0.625,-0.1)08;F")]
        [InlineData("(-0.625,0.25,0.625),(-0.375,0.25,0.625),(-0.125,0.25,0.625),(0.125,0.25,0.625),(-0.625,-0.25,0.625),(-0.375,-0.25,0.625),(-0.125,-0.25,0.625),(0.125,-0.25,0.625)", "0.7 0.5 0.25", "(10,8,4)(0.625,0.625,0.25)08;F")]
        [InlineData("(-0.375,0.125,0.625),(-0.125,0.125,0.625),(0.125,0.125,0.625),(0.375,0.125,0.625),(-0.375,-0.625,0.625),(-0.125,-0.625,0.625),(0.125,-0.625,0.625),(0.375,-0.625,0.625)", "0.6 0.5 0", "(8,8,4)(0.625,0.625,0.125)08;F")]
        public void TheCellGridIsUsedOnlyWhenEveryCellHoldsAPoint(string points, string aim, string placed)
        {
            using var g = new Game(d =>
            {
                d.UnlockAll();
                d.Map("Map2/map.txt", "", "");
                var plate = d.Lines("08.txt");
                plate[10] = "Haut - L=C{" + points + "}";
                d.Write("08.txt", plate);
            });
            g.Play(2);
            g.Do("click Slot3", "wait 15", "player 1 1.4 0", "aim " + aim, "mouse");
            Assert.Equal(placed, g.Lines("Map2/map.txt")[16]);
        }

        [Fact]
        public void AnObjectGoesAgainstAnotherThroughItsRelation()
        {
            using var g = Level2(objects: "(3,19,3)(0,2,0)03;F");
            Choose(g, "Item7");
            g.Do("aim 0 2.5 0.1", "mouse");
            Assert.Equal("(3,19,3)(0,2,0)03;F", g.Lines("Map2/map.txt")[16]);
            g.Do("aim 0.5 2.1 0.1", "mouse");
            Assert.Equal(new Vector3(1, 2, 0), Piece("12", "11,19,3").transform.position);
            Assert.Equal("(3,19,3)(0,2,0)03;(8,0,0)(1,0,0)12;F", g.Lines("Map2/map.txt")[16]);
        }

        [Fact]
        public void AnElementGoesWhereItsGroupPutsIt()
        {
            // Two cubes in a row make group 00: the cap goes on the first, whichever is clicked.
            using var g = Level2();
            Choose(g, "Item8");
            g.Do("aim 0.1 1.5 1.1", "mouse");
            Assert.Equal("(3,19,3)(0,2,0)13;F", g.Lines("Map2/map.txt")[16]);
        }

        [Fact]
        public void WhenTwoGroupsMatchTheFirstOnlyPlacesTheElement()
        {
            using var g = Level2();
            Choose(g, "Item9");
            g.Do("aim 0.1 1.5 0.1", "mouse");
            Assert.Equal("(3,19,3)(0,2,0)14;F", g.Lines("Map2/map.txt")[16]);
            Assert.Equal(new Vector3(0, 2, 0), Piece("14", "3,19,3").transform.position);
        }
    }
}
