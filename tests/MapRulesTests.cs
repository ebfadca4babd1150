/*
 * Exercises the map rules by starting a game on edited map files and calling the static Map
 * operations (Ajouter, Enlever, Checkheurt, IsThere) directly. Results are checked two ways:
 * through map.txt as written back (its cube chain and its object line), and through what the end
 * screen shows after Done. Decoded turns the element list of a map file into sorted "id x,y,z"
 * strings, so that assertions do not depend on the order the elements are listed in.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Jeu;
using sydenor;
using Utiles;
using Xunit;

namespace Tests
{
    /// <summary>The rules the building jobs rest on: map.txt edits, collisions and the score.</summary>
    public class MapRulesTests
    {
        /// <summary>
        /// Reads map.txt again through mapTotale rather than reading the live scene, so the
        /// assertions check what was written to disk.
        /// </summary>
        static string[] Decoded(Game g)
        {
            var m = new mapTotale(g.Res("Map1/map.txt"));
            // Splitting "00 3,11,19" on space and comma gives ["00","3","11","19"], so index 2 is
            // y; elements whose y is "3" are dropped from the list.
            return Enumerable.Range(0, m.getNombreEL()).Select(m.getElement)
                .Select(e => e.getId() + " " + e.getPosInt().getX() + "," + e.getPosInt().getY() + "," + e.getPosInt().getZ())
                .Where(b => b.Split(' ', ',')[2] != "3").OrderBy(b => b).ToArray();
        }

        [Fact]
        public void InsertionsAndRemovalsKeepTheRelativeChainAndTheShorthand()
        {
            // Sets up a cube chain of (3,11,3) and then a cube offset by [8,0,0], plus two 03
            // objects: one at (3,19,3) and a second one offset from it by (8,0,0).
            using var g = new Game(d => d.Map("Map1/map.txt", "00-[3,11,3];s;00-[8,0,0];F", "(3,19,3)(0,2,0)03;(8,0,0)(1,0,0)03;F"));
            g.Play();
            Map.Ajouter(new IdPosString("00", new MyVectInt(3, 11, 19), ""));
            Map.Ajouter(new IdPosString("00", new MyVectInt(3, 11, 27), ""));
            Map.Ajouter(new IdPosString("00", new MyVectInt(19, 11, 3), ""));
            // Removes the head of the cube chain, so the positions that follow it must still
            // decode to the same absolute cells.
            Map.Enlever(new IdPosStruct(new MyVectInt(3, 11, 3), "00"));
            // Removing the first object folds its position into the next one: offset (8,0,0)
            // becomes absolute (11,19,3), and its second vector (0,2,0)+(1,0,0) becomes (1,2,0).
            Map.Enlever(new IdPosStruct(new MyVectInt(3, 19, 3), "03"));
            Assert.Equal(new[] { "00 11,11,3", "00 19,11,3", "00 3,11,11", "00 3,11,19", "00 3,11,27", "03 11,19,3" }, Decoded(g));
            Assert.Equal("(11,19,3)(1,2,0)03;F", g.Lines("Map1/map.txt")[16]);
        }

        [Fact]
        public void CheckheurtFindsWhatOccupiesACellButTheClickedElement()
        {
            // Occupied cells are (3,11,3), the chained cube at (3,11,11), and the 03 object at
            // (11,11,3). The cell (19,11,3) is left empty.
            using var g = new Game(d => d.Map("Map1/map.txt", "00-[3,11,3];00-[0,0,8]-i;F", "(11,11,3)(1,1,0)03;F"));
            g.Play();
            // An exception that matches nothing, so every occupied cell reports a hit.
            var elsewhere = new IdPosStruct(new MyVectInt(27, 19, 27), "00");
            bool Hits(int x, int y, int z, IdPosStruct except) =>
                !FonctionsUtiles.estNull(Map.Checkheurt(new IdPosStruct(new MyVectInt(x, y, z), "00"), except));
            Assert.True(Hits(3, 11, 3, elsewhere));
            Assert.True(Hits(3, 11, 11, elsewhere));
            Assert.True(Hits(11, 11, 3, elsewhere));
            Assert.False(Hits(19, 11, 3, elsewhere));
            // The same cell does not count as a hit when the element excluded from the check is
            // the one standing there.
            Assert.False(Hits(3, 11, 3, new IdPosStruct(new MyVectInt(3, 11, 3), "00")));
        }

        [Fact]
        public void ATallMapKeepsEachElementApart()
        {
            // Id 15 times the map's volume passes the int range: cube 15 at (3,11,3) is not
            // cube 00 at (3,363,3).
            using var g = new Game(d =>
            {
                d.Map("Map1/map.txt", "15-[3,11,3];F");
                // Replaces the map's dimensions line with a far taller one and keeps everything
                // else.
                File.WriteAllText(d.Res("Map1/map.txt"), File.ReadAllText(d.Res("Map1/map.txt")).Replace("32,24,32", "32,279621,32"));
            });
            g.Play();
            Assert.True(Map.IsThere(new IdPosStruct(new MyVectInt(3, 11, 3), "15")));
            Assert.False(Map.IsThere(new IdPosStruct(new MyVectInt(3, 363, 3), "00")));
        }

        [Fact]
        public async Task AMapFileWithoutItsLayersIsReadToItsEndOnly()
        {
            using var g = new Game();
            g.Write("Map1/map.txt", "32,24,32", "");
            // The read runs on a worker thread so that a reader that never stops fails the test
            // instead of hanging it.
            var read = Task.Run(() => new mapTotale(g.Res("Map1/map.txt")));
            // WhenAny returns the read task only if it finished within the five-second delay.
            Assert.Same(read, await Task.WhenAny(read, Task.Delay(5000)));
        }

        [Fact]
        public void TheScoreCountsMissingElementsAgainstWhatWasToBuild()
        {
            // The model adds five cubes to the two of level 1: one missing scores 80 %.
            using var g = new Game(d =>
            {
                d.Map("Map1/modele.txt", "00-[3,11,3];s;00-[8,0,0];s;s;s;00-[8,0,0];F");
                d.Map("Map1/map.txt", "00-[3,11,3];s;00-[8,0,0];s;s;s;F");
            });
            g.Play();
            g.Do("click Done");
            // The model has one more [8,0,0] cube than map.txt, so one element is counted as
            // missing.
            Assert.Equal("1 mistake", Game.Text("Mistakes"));
            Assert.Equal("stars1", Game.Sprite("Stars"));
            Assert.True(Game.Shown("Success"));
            Assert.Equal('D', g.Lines("save.txt")[3][0]);
        }
    }
}
