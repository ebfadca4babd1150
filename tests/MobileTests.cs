/*
 * Runs the game in mobile mode, where the data lives in a copy under g.Phone and not in the bundle
 * directory g.dir. The tests check the first-start copy and the upgrade of an older install that
 * has no code.txt. They also cover interstitial ads after games, the ad counters, Escape acting as
 * Back in each scene and window, touch drags that turn the camera apart from the joystick finger,
 * and pause freezing the player.
 */
using System;
using System.IO;
using System.Linq;
using sydenor;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

namespace Tests
{
    /// <summary>Mode "mobile": the copy of the data on the phone, ads, Escape, touch.</summary>
    public class MobileTests
    {
        /// <summary>
        /// Every test here starts in mobile mode; edit can change the bundle data before the start.
        /// </summary>
        static Game Mobile(Action<Game> edit = null) => new Game(edit, "mobile");
        static string PhoneRes(Game g, string file) => Path.Combine(g.Phone, "Ressources", file);

        [Fact]
        public void TheFirstStartCopiesTheDataAndTheGameThenWritesTheCopy()
        {
            using var g = Mobile();
            // Both sides are relative paths sorted by name, so the lists compare equal only if the
            // phone holds exactly the bundle's files.
            var bundle = Directory.GetFiles(g.dir, "*", SearchOption.AllDirectories).Select(f => Path.GetRelativePath(g.dir, f)).OrderBy(f => f);
            var copy = Directory.GetFiles(g.Phone, "*", SearchOption.AllDirectories).Select(f => Path.GetRelativePath(g.Phone, f)).OrderBy(f => f);
            Assert.Equal(bundle, copy);
            Assert.True(File.Exists(g.Phone + "created.txt"));
            // others.txt starts with 50, dec, noSceneYet and invPasOuvert.
            Assert.Equal(new[] { "50", "dec", "noSceneYet", "invPasOuvert" }, File.ReadAllLines(PhoneRes(g, "others.txt")));
            Assert.Equal("Simple Chair", Game.Get("Level1").transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
            g.Play();
            // Places a cube and finishes the level, so the effects written by a game can be
            // checked on both sides.
            g.Do("aim 1 0.5 0", "mouse", "click Done");
            Assert.Equal("1", File.ReadAllLines(PhoneRes(g, "save.txt"))[0]);
            Assert.Equal("00-[3,11,3];s;00-[8,0,0];F", File.ReadAllLines(PhoneRes(g, "Map1/correction.txt"))[12]);
            // The bundle keeps its save count of 0 and its one-cube map, which shows that the game
            // wrote only to the phone copy.
            Assert.Equal("0", g.Lines("save.txt")[0]);
            Assert.Equal("00-[3,11,3];s;F", g.Lines("Map1/map.txt")[12]);
        }

        [Fact]
        public void AStartWithoutCodeMovesTheLevelsUpAndInstallsTheNewFirstOne()
        {
            // An older install: five levels and no code.txt.
            using var g = Mobile();
            // Builds an older install: Map6 is removed, save.txt keeps its two header lines and
            // five level lines, Map5 is marked, and code.txt is deleted.
            Directory.Delete(PhoneRes(g, "Map6"), true);
            File.WriteAllLines(PhoneRes(g, "save.txt"), File.ReadAllLines(PhoneRes(g, "save.txt"))[..7]);
            File.WriteAllText(PhoneRes(g, "Map5/initial.txt"), "level 5");
            File.Delete(Path.Combine(g.Phone, "code.txt"));
            g.Restart("mobile");
            // Each level folder moves up one number, so the marked Map5 becomes Map6.
            Assert.Equal("level 5", File.ReadAllText(PhoneRes(g, "Map6/initial.txt")));
            Assert.Equal(File.ReadAllBytes(Path.Combine(g.dir, "Ressources/Map1/initial.txt")), File.ReadAllBytes(PhoneRes(g, "Map1/initial.txt")));
            Assert.Equal(new[] { "0", "6", "D,0,3,N,Simple Chair", "D,0,3,S,Simple Chair" }, File.ReadAllLines(PhoneRes(g, "save.txt"))[..4]);
            Assert.True(File.Exists(Path.Combine(g.Phone, "code.txt")));
        }

        [Fact]
        public void AnInterstitialIsShownBackInTheMenuAfterAGameButNotAfterAPresentation()
        {
            var output = new StringWriter();
            var console = Console.Out;
            // Ad messages are written to the console, so it is captured here and restored in
            // finally for the tests that follow.
            Console.SetOut(output);
            try
            {
                using var g = Mobile();
                // Trips through the presentation and back never show an ad.
                for (int i = 0; i < 4; i++) g.Do("click Level1", "click Back");
                Assert.DoesNotContain("[ad]", output.ToString());
                for (int i = 0; i < 4; i++)
                {
                    g.Play();
                    g.Do("click Done", "click MainMenu");
                }
                Assert.Contains("[ad] interstitial shown", output.ToString());
            }
            finally { Console.SetOut(console); }
        }

        [Fact]
        public void TheAdCountersNeverSayNoMoreThanThreeTimesInARow()
        {
            using var g = Mobile();
            // Each predicate is asked 200 times; run counts how many refusals came in a row and
            // resets on a yes.
            foreach (Func<bool> ask in new Func<bool>[] { SceneMgr.cansShowGameAd, SceneMgr.canShowPrincAd })
            {
                int run = 0;
                for (int i = 0; i < 200; i++)
                {
                    run = ask() ? 0 : run + 1;
                    Assert.True(run <= 3);
                }
            }
        }

        [Fact]
        public void EscapeGoesBackInEveryScene()
        {
            using var g = Mobile();
            g.Do("key Escape");
            Assert.True(Game.Shown("Close window"));
            g.Do("key Escape", "click Level1", "key Escape");
            // Escape in the presentation returns to the menu.
            Assert.Equal("menuprinc", g.player.Scene);
            g.Play();
            g.Do("key Escape");
            Assert.True(Game.Shown("Pause window"));
            // In the game, Escape opens the pause window and a second Escape closes it. After
            // Done, Escape goes back to the menu.
            g.Do("key Escape", "click Done", "key Escape");
            Assert.Equal("menuprinc", g.player.Scene);
        }

        [Fact]
        public void EscapeClosesTheInventoryAndTheInfoWindow()
        {
            using var g = Mobile();
            // Each Escape closes only the topmost window: first Info, then Inventory, and only
            // then does the close window open.
            g.Do("click Inventory", "click Item1", "click Info", "key Escape");
            Assert.False(Game.Shown("Info window"));
            g.Do("key Escape");
            Assert.False(Game.Shown("Inventory window"));
            g.Do("key Escape");
            Assert.True(Game.Shown("Close window"));
            g.Do("key Escape");
            g.Play();
            g.Do("click Inventory", "key Escape");
            Assert.False(Game.Shown("Inventory window"));
            // In the game, closing the inventory with Escape enables Done again.
            Assert.True(Game.Enabled("Done"));
            g.Do("key Escape");
            Assert.True(Game.Shown("Pause window"));
        }

        [Fact]
        public void ADragTurnsTheViewButNotTheJoystickFingerNorTheMouse()
        {
            using var g = Mobile();
            g.Play();
            Assert.True(Game.Shown("Joystick"));
            var cam = Camera.main.transform;
            g.Do("axis Mouse X 1", "axis Mouse X 0");
            // In mobile mode the mouse axis does not turn the camera.
            Assert.Equal(0, cam.eulerAngles.y);
            g.Do("touch 1 800 400 began", "touch 1 928 400 moved", "touch 1 928 400 ended");
            // A drag of 128 pixels with finger 1 turns the camera 18 degrees around y.
            Assert.Equal(18, cam.eulerAngles.y, 3);
            g.Do("touch 0 150 150 began", "touch 0 300 150 moved");
            // Finger 0 started in the joystick area, so moving it leaves the view unchanged.
            Assert.Equal(18, cam.eulerAngles.y, 3);
            g.Do("aim 1 0.5 0", "mouse 1.5", "touch 0 300 150 ended");
            Assert.Equal(2, Game.Above().Length);
        }

        [Fact]
        public void PauseStopsThePlayerAndResumeLetsItGoAgain()
        {
            using var g = Mobile();
            g.Play();
            var fpc = Game.Get("Player").GetComponent<FirstPersonController>();
            // The speeds are kept so the check after Resume can compare them with what was set
            // before pausing.
            float run = fpc.m_RunSpeed, jump = fpc.m_JumpSpeed;
            g.Do("click Pause");
            Assert.Equal(0, fpc.m_RunSpeed);
            Assert.Equal(0, fpc.m_JumpSpeed);
            g.Do("click Resume");
            Assert.Equal(run, fpc.m_RunSpeed);
            Assert.Equal(jump, fpc.m_JumpSpeed);
        }
    }
}
