/*
 * The tests drive level 1's in-game controls and read the results. These are the split and corner
 * views of the model camera, the pause, settings, inventory and hand windows, flying, and the
 * first-game tips. Layouts are checked through camera rects and the crosshair position on the
 * stub's 1280 x 720 screen. Lighting is checked through Lit, and saved choices through
 * parametres.txt and others.txt. Several cases leave the level and play it again, to show which
 * choices last and which are reset.
 */
using System.IO;
using System.Linq;
using sydenor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The Game scene's windows, views and modes (level 1 of the shipped data).</summary>
    public class GameWindowTests
    {
        /// <summary>
        /// Cam looks through Engine.objects rather than Game.Get. This lets the settings test read
        /// the model camera's field of view while Shown reports the camera absent.
        /// </summary>
        static Camera Cam(string name) => Engine.objects.First(o => o.name == name).GetComponent<Camera>();
        static Rect RectOf(string name) => Cam(name).rect;
        /// <summary>
        /// Lit keeps the pieces whose shared material alpha is below 1. It splits them by world y
        /// at 10, so model pieces, built 20 higher, are kept apart from the level's pieces.
        /// </summary>
        static string[] Lit(bool model) => Engine.objects.Where(o => o.GetComponent<ObjBasicScript>() != null
                && o.GetComponent<Renderer>().sharedMaterial.color.a < 1 && o.transform.position.y >= 10 == model)
            .Select(o => o.GetComponent<ObjBasicScript>().getId() + " " + o.transform.position).ToArray();

        [Fact]
        public void SplitScreenShowsTheModelBuiltAboveAndLightsTheBlockAimedAt()
        {
            using var g = new Game();
            g.Play();
            Assert.Equal(new[] { "00 11,11,3", "00 3,11,11", "00 3,11,3", "03 3,19,3" }, Game.Above(model: true));
            Assert.False(Game.Shown("Model Camera"));
            // Split screen puts the model camera in the top half and the main camera in the bottom
            // half. The crosshair moves to the centre of the bottom half: 1280 / 2 = 640 and 720 /
            // 4 = 180.
            g.Do("aim 0 1 0", "click DownScreen", "wait 2");
            Assert.Equal(new Rect(0, 0.5f, 1, 0.5f), RectOf("Model Camera"));
            Assert.Equal(new Rect(0, 0, 1, 0.5f), RectOf("Main Camera"));
            Assert.Equal(new Vector3(640, 180, 0), Game.Get("Crosshair").transform.position);
            Assert.True(Game.Shown("SeparatorH"));
            // Aiming at the level cube at (0,1,0) lights its copy 20 higher at (0,21,0). Aiming at
            // 1 1 0 lights nothing.
            Assert.Equal(new[] { "00 (0.00, 21.00, 0.00)" }, Lit(model: true));
            g.Do("aim 1 1 0", "wait 2");
            Assert.Empty(Lit(model: true));
            g.Do("aim 2 0.5 2", "wait 2");
            Assert.Equal(new[] { "00 (2.00, 20.00, 2.00)" }, Lit(model: true));
            // Away at the sky and back: the same block is lit again in both views.
            g.Do("look -80 0", "wait 2", "aim 2 0.5 2", "wait 2");
            Assert.Equal(new[] { "00 (2.00, 0.00, 2.00)" }, Lit(model: false));
            Assert.Equal(new[] { "00 (2.00, 20.00, 2.00)" }, Lit(model: true));
            // UpScreen removes the model camera, gives the main camera the whole screen and puts
            // the crosshair back at 640, 360.
            g.Do("click UpScreen");
            Assert.False(Game.Shown("Model Camera"));
            Assert.Equal(new Rect(0, 0, 1, 1), RectOf("Main Camera"));
            Assert.Equal(new Vector3(640, 360, 0), Game.Get("Crosshair").transform.position);
        }

        [Fact]
        public void TheScreenSetUpChosenWithTheTogglesIsTheOneTheLayoutsRead()
        {
            using var g = new Game();
            g.Play();
            // Turning Screenleft on sets the configuration to "left" and turns Screenmilieu off.
            g.Do("click DownScreen", "click Pause", "toggle Screenleft on");
            Assert.Equal("left", SceneMgr.getEcranCnf());
            Assert.False(Game.Get("Screenmilieu").GetComponent<Toggle>().isOn);
            // Chosen "left", the right button splits the screen instead of opening a corner.
            g.Do("click Resume", "click RightScreen");
            Assert.Equal(new Rect(0, 0.5f, 1, 0.5f), RectOf("Model Camera"));
            // A second RightScreen moves the model camera from the split to the top-right corner,
            // leaving the main camera full. LeftScreen works the same way with the top-left
            // corner.
            g.Do("click RightScreen", "aim 2 0.5 2", "wait 2");
            Assert.Equal(new Rect(0.7f, 0.7f, 0.3f, 0.3f), RectOf("Model Camera"));
            Assert.Equal(new Rect(0, 0, 1, 1), RectOf("Main Camera"));
            Assert.Equal(new[] { "00 (2.00, 20.00, 2.00)" }, Lit(model: true));
            g.Do("click LeftScreen");
            Assert.Equal(new Rect(0, 0.5f, 1, 0.5f), RectOf("Model Camera"));
            g.Do("click LeftScreen", "aim 0 1 0", "wait 2");
            Assert.Equal(new Rect(0, 0.7f, 0.3f, 0.3f), RectOf("Model Camera"));
            Assert.Equal(new[] { "00 (0.00, 21.00, 0.00)" }, Lit(model: true));
        }

        [Fact]
        public void PauseLocksTheButtonsAndTheClicksUntilResumed()
        {
            using var g = new Game();
            g.Play();
            // While paused, Done is disabled and the mouse places nothing, so the count stays at
            // 2. After Resume the same mouse input places the cube.
            g.Do("click Pause");
            Assert.True(Game.Shown("Pause window"));
            Assert.False(Game.Enabled("Done"));
            g.Do("aim 1 0.5 0", "mouse");
            Assert.Equal(2, Game.Above().Length);
            g.Do("click Resume", "mouse");
            Assert.False(Game.Shown("Pause window"));
            Assert.True(Game.Enabled("Done"));
            Assert.Equal(3, Game.Above().Length);
        }

        [Fact]
        public void SettingsChangedInGameAreAppliedAndSaved()
        {
            using var g = new Game();
            g.Play();
            // With auto jump on, the step offset is 0.8. Turning it off gives 0.6 with a 45 degree
            // slope limit, once SettingsBack is clicked.
            Assert.Equal(0.8f, Game.Get("Player").GetComponent<CharacterController>().stepOffset);
            g.Do("click Pause", "click PauseSettings", "toggle AutoJumpToggle off", "slider FovSlider 50");
            // The field of view slider applies to both cameras at once, before the settings are
            // saved.
            Assert.Equal(50, Cam("Main Camera").fieldOfView);
            Assert.Equal(50, Cam("Model Camera").fieldOfView);
            g.Do("click SettingsBack");
            Assert.Equal(0.6f, Game.Get("Player").GetComponent<CharacterController>().stepOffset);
            Assert.Equal(45, Game.Get("Player").GetComponent<CharacterController>().slopeLimit);
            Assert.Equal(new[] { "1", "0", "50", "50", "1" }, g.Lines("parametres.txt"));
            Assert.True(Game.Shown("Pause window"));
        }

        [Fact]
        public void InTheSplitLayoutTheFieldOfViewSliderWorksInCompensatedUnits()
        {
            using var g = new Game();
            g.Play();
            // 1280 x 720: the fit at 16:9 gives 32.56 to 85.33 around 69.5; the split view's
            // proportion is 1280 / 360 = 3.556, where it gives 26.64 to 71.63.
            g.Do("click DownScreen");
            // The main camera shows 69.5 turned into the split's range: 69.5 / 32.56 * 26.64 is
            // about 56.86.
            Assert.Equal(69.5f / 32.56f * 26.64f, Cam("Main Camera").fieldOfView, 2);
            g.Do("click Pause", "click PauseSettings");
            var slider = Game.Get("FovSlider").GetComponent<Slider>();
            Assert.Equal(26.64f, slider.minValue, 2);
            Assert.Equal(71.63f, slider.maxValue, 2);
            g.Do("slider FovSlider 30", "click SettingsBack");
            // The file stores the value converted back: 30 / 26.64 * 32.56 is about 36.67.
            Assert.Equal(30 / 26.64f * 32.56f, float.Parse(g.Lines("parametres.txt")[3]), 2);
        }

        [Fact]
        public void TheStoredScreenSetUpFollowsTheScreen()
        {
            using var g = new Game();
            g.Play();
            // The split is not kept into the next play: the configuration reads "fullscreen"
            // again.
            g.Do("click DownScreen", "click Done", "click MainMenu");
            g.Play();
            Assert.Equal("fullscreen", SceneMgr.getEcranCnf());
            g.Do("click Pause", "click PauseSettings", "click SettingsBack");
            // Opening and closing the settings without a split stores 69.5 unchanged.
            Assert.Equal("69.5", g.Lines("parametres.txt")[3]);
            g.Do("toggle Screenleft on");
            Assert.Equal("left", SceneMgr.getEcranCnf());
            // Choosing "left" moves the model camera into the top-left corner at once, with no
            // button pressed.
            Assert.Equal(new Rect(0, 0.7f, 0.3f, 0.3f), RectOf("Model Camera"));
            g.Do("click PauseSettings", "click SettingsBack");
            Assert.Equal("69.5", g.Lines("parametres.txt")[3]);
        }

        [Fact]
        public void TheSavedHandChoiceIsHeldAtTheStart()
        {
            // With this parametres.txt the hand holds Held01 from the start.
            using var g = new Game(d => d.Write("parametres.txt", "1", "1", "50", "pas encore", "0"));
            g.Play();
            Assert.Equal("Held01(Clone)", Game.Get("Gun Camera").transform.GetChild(0).name);
            g.Do("click Pause", "click PauseSettings", "toggle NoneToggle on", "click SettingsBack", "click Resume", "click Done", "click MainMenu");
            g.Play();
            // NoneToggle, saved and then played again, leaves the Gun Camera with no child, so the
            // hand choice carries across plays.
            Assert.Equal(0, Game.Get("Gun Camera").transform.childCount);
        }

        [Fact]
        public void QuickPicksDuringTheSwitchEndOnTheLastPick()
        {
            using var g = new Game();
            g.Play();
            // Another pick while the item comes in sends it back down straight below the hand.
            g.Do("click Slot1", "wait 5", "click Slot0", "wait 2");
            var held = Game.Get("Gun Camera").transform.GetChild(0);
            Assert.Equal("Held03(Clone)", held.name);
            // The item comes to rest at local x 0.4 and z 0.8 under the Gun Camera.
            Assert.Equal(0.4f, held.localPosition.x, 3);
            Assert.Equal(0.8f, held.localPosition.z, 3);
            // Several picks made during one switch end on the last one, Slot0's Held00.
            g.Do("wait 30", "click Slot1", "click Slot2", "wait 3", "click Slot0", "wait 30");
            Assert.Equal("Held00(Clone)", Game.Get("Gun Camera").transform.GetChild(0).name);
        }

        [Fact]
        public void TheHandShowsTheItemTheToolOrNothingAndARefusedSwitchDisablesTheToggle()
        {
            using var g = new Game();
            g.Play();
            // Held returns an empty string when the Gun Camera has no child.
            string Held() => Game.Get("Gun Camera").transform.childCount == 0 ? "" : Game.Get("Gun Camera").transform.GetChild(0).name;
            Assert.Equal("Held00(Clone)", Held());
            g.Do("click Pause", "click PauseSettings", "toggle ToolToggle on");
            // ToolToggle shows Held01 in the hand and turns ItemToggle off.
            Assert.Equal("Held01(Clone)", Held());
            Assert.False(Game.Get("ItemToggle").GetComponent<Toggle>().isOn);
            g.Do("toggle NoneToggle on");
            Assert.Equal("", Held());
            g.Do("toggle ItemToggle on", "click SettingsBack", "click Resume", "click Slot1", "click Pause", "click PauseSettings", "toggle ToolToggle on");
            // With the crate picked from Slot1, turning ToolToggle on is refused and the toggle is
            // disabled.
            Assert.False(Game.Get("ToolToggle").GetComponent<Toggle>().enabled);
        }

        [Fact]
        public void TheInventoryOpensWithItsTipOncePutsAnItemInTheBarAndCloses()
        {
            using var g = new Game();
            g.Play();
            g.Do("click Inventory");
            Assert.True(Game.Shown("Inventory window"));
            Assert.True(Game.Shown("Inventory tip"));
            // The first opening writes "invOuvertDeja" to index 3 of others.txt.
            Assert.Equal("invOuvertDeja", g.Lines("others.txt")[3]);
            Assert.False(Game.Enabled("Done"));
            g.Do("click Item1");
            // Picking Item1 puts the crate's thumbnail in the selected Slot0 and shows its name.
            Assert.Equal("thumb03", Game.Get("Slot0").transform.GetChild(1).GetComponent<Image>().sprite.name);
            Assert.Equal("Crate", Game.Text("ItemName"));
            g.Do("click ToolsButton");
            // ToolsButton moves ToolsTab to sibling index 1.
            Assert.Equal(1, Game.Get("ToolsTab").transform.GetSiblingIndex());
            g.Do("click Item1", "click Info");
            Assert.True(Game.Shown("Info window"));
            g.Do("click InfoBack", "click InventoryBack");
            Assert.False(Game.Shown("Inventory window"));
            Assert.True(Game.Enabled("Done"));
            // Closing the inventory enables Done again and sets SceneMgr's menu back to "game".
            Assert.Equal("game", SceneMgr.getMenu());
        }

        [Fact]
        public void FlyingMovesUpAndDownAndStopsAtABlock()
        {
            using var g = new Game();
            g.Play();
            Assert.False(Game.Shown("FlyUp"));
            g.Do("click Fly");
            Assert.True(Game.Shown("FlyUp"));
            // Flying shows the fly buttons and turns the controller into a trigger.
            Assert.True(Game.Get("Player").GetComponent<CharacterController>().isTrigger);
            g.Do("player 1 -2.6 1", "hold FlyUp 1s");
            // One second of FlyUp from y -2.6 ends at -1.6, and half a second of FlyDown lowers
            // the camera by 0.5. After the two extra seconds up, the camera stops at -0.63 rather
            // than rising further.
            Assert.Equal(-1.6f, Game.Get("Player").transform.position.y, 1);
            g.Do("hold FlyUp 2s");
            Assert.Equal(-0.63f, Cam("Main Camera").transform.position.y, 1);
            g.Do("hold FlyDown 0.5s");
            Assert.Equal(-1.13f, Cam("Main Camera").transform.position.y, 1);
            // A second click on Fly hides the fly buttons and makes the controller solid again.
            g.Do("click Fly");
            Assert.False(Game.Shown("FlyUp"));
            Assert.False(Game.Get("Player").GetComponent<CharacterController>().isTrigger);
        }

        [Fact]
        public void WithTheButtonsHiddenBySeeFlyingDownStillStopsAtABlock()
        {
            using var g = new Game();
            g.Play();
            g.Do("click Fly", "player 0.2 2.6 0", "click See", "hold FlyDown 60");
            // Starting at y 2.6 above the cube at (0,1,0), holding FlyDown ends at 1.03 rather
            // than going on down, even with the buttons hidden by See.
            Assert.Equal(1.03f, Game.Get("Player").transform.position.y, 2);
        }

        [Fact]
        public void TheFirstGameShowsTheTipsAndSeeHidesTheButtons()
        {
            using var g = new Game();
            g.Play();
            // The first game opens with Tip1; Tip1Next leads to Tip2, and Tip2Close hides it.
            Assert.True(Game.Shown("Tip1"));
            g.Do("click Tip1Next");
            Assert.True(Game.Shown("Tip2"));
            g.Do("click Tip2Close");
            Assert.False(Game.Shown("Tip2"));
            // See hides Done and the bar.
            g.Do("click See");
            Assert.False(Game.Shown("Done"));
            Assert.False(Game.Shown("Bar"));
            g.Do("click See");
            Assert.True(Game.Shown("Done"));
            // See pressed again brings Done back, but not UpScreen, because the screen was never
            // split.
            Assert.False(Game.Shown("UpScreen"));
        }
    }
}
