/*
 * Places elements on level 3 and applies colour and texture tools to them. The tests check the
 * renderer's material name and the element codes in map.txt. Each material is named after the id
 * and the index of the variant. A tool changes an element only if its element file lists the
 * colour or texture chosen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Colour and texture tools on level 3 (tools 01, 02, 09 yellow, 10 red; items 05 and 38 textures).</summary>
    public class PaintTests
    {
        /// <summary>
        /// Finds the single placed element with this id below y 10 and returns the name of its
        /// shared material.
        /// </summary>
        static string Mat(string id) => Engine.objects.Single(o => o.GetComponent<ObjBasicScript>()?.getId() == id
            && o.transform.position.y < 10).GetComponent<Renderer>().sharedMaterial.name;

        static Game Level3()
        {
            // A painted block (11, colours [1,2]) at (11,11,19) and a brick block (07, textures [05,38]) at (19,11,19).
            var g = new Game(d => { d.UnlockAll(); d.Map("Map3/map.txt", "00-[3,11,3];11-[8,0,16]01;07-[8,0,0]05;F"); });
            g.Play(3);
            // The inventory is left open with its tip closed, so each test can pick a tool or
            // texture first.
            g.Do("click Inventory", "click InventoryTipClose");
            return g;
        }

        [Fact]
        public void AColourToolColoursOnlyAnElementThatTakesThatColour()
        {
            using var g = Level3();
            Assert.Equal("11_0", Mat("11"));
            // Colour tool 3 turns block 11 from material 11_0 to 11_1 and changes its code in
            // map.txt from 01 to 02.
            g.Do("click Tool3", "click InventoryBack", "wait 15", "player 1 1.4 4", "aim 1 1 2", "mouse 1.5");
            Assert.Equal("11_1", Mat("11"));
            Assert.Equal("00-[3,11,3];11-[8,0,16]02;07-[8,0,0]05;F", g.Lines("Map3/map.txt")[12]);
            // The brick block does not take that colour, so neither its material nor map.txt
            // changes.
            g.Do("aim 2 1 2", "mouse 1.5");
            Assert.Equal("07_0", Mat("07"));
            Assert.Equal("00-[3,11,3];11-[8,0,16]02;07-[8,0,0]05;F", g.Lines("Map3/map.txt")[12]);
        }

        [Fact]
        public void AnElementWithColoursAndTexturesTakesTheMaterialOfBoth()
        {
            // With 1000 colours a colour code has three digits: colour 2 and texture 38 ("00238")
            // are the fourth of the side box's colour-texture pairs.
            using var g = new Game(d =>
            {
                d.UnlockAll();
                var data = d.Lines("data.txt");
                data[5] = "1000";
                d.Write("data.txt", data);
                // Makes element 12 take colours [1,2] and textures [05,38]. The map code 1200238
                // then reads as id 12, colour 002, texture 38.
                d.Write("12.txt", d.Lines("12.txt").Select(l => l == "pas coloriable" ? "coloriable\n[1,2]" : l == "pas texturable" ? "texturable\n[05,38]" : l).ToArray());
                d.Map("Map3/map.txt", "00-[3,11,3];F", "(3,19,3)(0,2,0)1200238;F");
            });
            g.Play(3);
            Assert.Equal("12_3", Mat("12"));
        }

        [Fact]
        public void TheTextureToolPutsTheChosenTextureOnAnElementThatTakesIt()
        {
            using var g = Level3();
            // Item11 picks the texture and Tool1 applies it: brick 07 becomes 07_1 and its code
            // goes from 05 to 38.
            g.Do("click Item11", "click Tool1", "click InventoryBack", "wait 15", "player 2 1.4 4", "aim 2 1 2", "mouse 2");
            Assert.Equal("07_1", Mat("07"));
            Assert.Equal("00-[3,11,3];11-[8,0,16]01;07-[8,0,0]38;F", g.Lines("Map3/map.txt")[12]);
            g.Do("aim 1 1 2", "mouse 2");
            // Block 11 takes no textures, so it keeps 11_0.
            Assert.Equal("11_0", Mat("11"));
            Assert.Equal("00-[3,11,3];11-[8,0,16]01;07-[8,0,0]38;F", g.Lines("Map3/map.txt")[12]);
        }
    }
}
