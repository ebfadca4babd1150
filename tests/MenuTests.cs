/*
 * Drives the main menu scene through button, toggle and slider actions and checks its state.
 * save.txt gives each level button its name, its star sprite and whether it is locked. The
 * settings window writes parametres.txt when Back is clicked, and those values are shown again
 * after a restart. Back opens a close window from which the application can quit, and the
 * inventory window has item and tool tabs plus an info window.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void MenuListsLevelsWithNamesStarsAndLocks()
        {
            // After the two header lines, each save.txt line is one level. The first field D
            // leaves the button enabled and B locks it; the second field picks the star sprite, so
            // 4 gives stars4.
            using var g = new Game(d => d.Write("save.txt", "0", "6", "D,4,3,N,Simple Chair", "D,0,3,S,Bricks",
                "B,0,3,S,Colours", "B,0,3,S,Doors", "B,0,3,S,Stairs", "B,0,3,S,Everything"));
            // Child 0 of a level button carries the name Text and child 1 carries the star Image.
            var level1 = Game.Get("Level1").transform;
            Assert.Equal("Simple Chair", level1.GetChild(0).GetComponent<Text>().text);
            Assert.Equal("stars4", level1.GetChild(1).GetComponent<Image>().sprite.name);
            Assert.Equal("stars0", Game.Get("Level2").transform.GetChild(1).GetComponent<Image>().sprite.name);
            Assert.True(Game.Enabled("Level2"));
            Assert.False(Game.Enabled("Level3"));
            // A locked level shows the locked sprite in place of its own.
            Assert.Equal("locked", Game.Sprite("Level3"));
        }

        [Fact]
        public void SettingsAreSavedOnBackAndShownAtTheNextStart()
        {
            using var g = new Game();
            g.Do("click Settings", "toggle SoundToggle off", "toggle AutoJumpToggle off",
                "slider SensitivitySlider 20", "slider FovSlider 70", "toggle NoneToggle on");
            // The Settings button stays disabled while its window is open and is enabled again by
            // SettingsBack.
            Assert.False(Game.Enabled("Settings"));
            g.Do("click SettingsBack");
            Assert.False(Game.Shown("Settings window"));
            Assert.True(Game.Enabled("Settings"));
            // parametres.txt is written only on Back. Its lines are sound and auto-jump as 0 for
            // off, then sensitivity, field of view, and 2 for the NoneToggle choice.
            Assert.Equal(new[] { "0", "0", "20", "70", "2" }, g.Lines("parametres.txt"));

            g.Restart();
            g.Do("click Settings");
            Assert.False(Game.Get("SoundToggle").GetComponent<Toggle>().isOn);
            Assert.Equal(20, Game.Get("SensitivitySlider").GetComponent<Slider>().value);
            Assert.Equal(70, Game.Get("FovSlider").GetComponent<Slider>().value);
            Assert.True(Game.Get("NoneToggle").GetComponent<Toggle>().isOn);
            // NoneToggle and ItemToggle are read from the one saved choice, so only NoneToggle
            // comes back on.
            Assert.False(Game.Get("ItemToggle").GetComponent<Toggle>().isOn);
        }

        [Fact]
        public void BackOpensTheCloseWindowWhichQuitsOrCloses()
        {
            using var g = new Game();
            g.Do("click Back");
            Assert.True(Game.Shown("Close window"));
            // The level buttons are disabled while the close window is open.
            Assert.False(Game.Enabled("Level1"));
            g.Do("click Back");
            Assert.False(Game.Shown("Close window"));
            Assert.True(Game.Enabled("Level1"));
            g.Do("click Back", "click CloseYes");
            // CloseYes ends the application, which the test sees through Application.quitting.
            Assert.True(Application.quitting);
        }

        [Fact]
        public void InventoryTabsSlotsLockedItemsAndInfo()
        {
            using var g = new Game();
            g.Do("click Inventory");
            // Child 1 of each item slot holds its thumbnail.
            Assert.Equal(new[] { "thumb00", "thumb03", "thumb07" },
                Enumerable.Range(0, 3).Select(i => Game.Get("Item" + i).transform.GetChild(1).GetComponent<Image>().sprite.name));
            g.Do("click Item1");
            Assert.Equal("Crate", Game.Text("ItemName"));
            // The crate has an empty unlock text, whereas the brick block names the level that
            // unlocks it.
            Assert.Equal("", Game.Text("ItemUnlock"));
            g.Do("click Item2");
            Assert.Equal("Brick block", Game.Text("ItemName"));
            Assert.Equal("AVAILABLE AT LEVEL 2", Game.Text("ItemUnlock"));
            g.Do("click ToolsButton");
            // Choosing the tools tab moves ToolsTab to sibling index 1.
            Assert.Equal(1, Game.Get("ToolsTab").transform.GetSiblingIndex());
            g.Do("click Tool0");
            Assert.Equal("Remove", Game.Text("ToolName"));
            g.Do("click Info");
            Assert.True(Game.Shown("Info window"));
            Assert.Equal("thumb01", Game.Sprite("Cell0"));
            Assert.Equal("thumb02", Game.Sprite("Cell1"));
            g.Do("click InfoBack", "click InventoryBack");
            Assert.False(Game.Shown("Info window"));
            Assert.False(Game.Shown("Inventory window"));
            // Closing both windows enables Settings again.
            Assert.True(Game.Enabled("Settings"));
        }
    }
}
