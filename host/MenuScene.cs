// The scene "menuPrinc", built in code as its scene file would hold it: the level list, the
// settings and close windows and the main-menu inventory, each button wired as the scene wires it.
using System;
using CalviTraPrinc;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class MenuScene
    {
        /// <summary>
        /// Levels sets both the level buttons here and the level sprites of EndScene. GameScene
        /// reuses ItemSlots and ToolSlots for the level's inventory.
        /// </summary>
        public const int Levels = 6, ItemSlots = 28, ToolSlots = 12, InfoCells = 12;

        public static void Build(string mode)
        {
            var canvas = Ui.Panel("Canvas", null).transform;
            var smp = Ui.Panel("SceneMgr", canvas).AddComponent<SceneMgrPrinc>();
            // The mode comes from Player's constructor ("pc" or "mobile").
            smp.mode = mode;
            smp.nNiveaux = Levels;
            smp.nEl = Data.Elements;
            smp.carMaxId = 2;
            smp.nGroupes = Data.Groups;
            smp.carMaxGroupes = 2;

            var levels = Ui.Panel("Levels", canvas);
            smp.scr = levels.AddComponent<ScrollRect>();
            smp.boutonsLevel = new GameObject[Levels];
            for (int i = 0; i < Levels; i++)
            {
                // The name is copied inside the loop so each button's lambda keeps its own. Button
                // Level1 sends "level1", and so on up to "level6".
                string f = "level" + (i + 1);
                var b = Ui.Button("Level" + (i + 1), levels.transform, () => smp.effectuerFonction(f));
                Ui.Text("Title", b.transform);
                Ui.Image("Stars", b.transform);
                smp.boutonsLevel[i] = b.gameObject;
            }
            // This is the same mapping as EndScene: i = 5 gives "stars0".
            smp.ImagesEtoiles = Ui.Sprites("stars", 6, i => "stars" + (i + 1) % 6);
            smp.imageBloque = new Sprite("locked");

            // SceneMgrPrinc and DortadorPrinc point at each other; both fields are set before any
            // button can call them.
            var bm = Ui.Panel("Dortador", canvas).AddComponent<DortadorPrinc>();
            bm.smp = smp;
            smp.bm = bm;
            var settings = Ui.Button("Settings", canvas, () => smp.effectuerFonction("parametres"));
            var inventory = Ui.Button("Inventory", canvas, () => { bm.montrerInv(); smp.effectuerFonction("inventaire"); });
            Ui.Button("Back", canvas, () => smp.effectuerFonction("retour"));
            // Back is not listed here, so it is the one menu button outside boutonsABloquer.
            smp.boutonsABloquer = new[] { settings.gameObject, inventory.gameObject };

            // The menu ignores the FOV slider it is given (the _), so here the slider gets no
            // listener.
            smp.fenParametres = SettingsWindow(canvas, () => smp.effectuerFonction("retour"), (_, w) =>
            {
                var radio = Ui.With<ElementRadio>("ElementRadio", w);
                radio.Item = Ui.Toggle("ItemToggle", radio.transform, _ => radio.selection("item")).gameObject;
                radio.Tool = Ui.Toggle("ToolToggle", radio.transform, _ => radio.selection("tool")).gameObject;
                radio.None = Ui.Toggle("NoneToggle", radio.transform, _ => radio.selection("none")).gameObject;
            });

            smp.fenClose = Ui.Panel("Close window", canvas);
            Ui.Text("Question", smp.fenClose.transform, "Quit the game?");
            Ui.Button("CloseYes", smp.fenClose.transform, () => smp.effectuerFonction("close"));
            Ui.Button("CloseNo", smp.fenClose.transform, () => smp.effectuerFonction("retour"));

            bm.nObjInv = ItemSlots;
            bm.nOutInv = ToolSlots;
            // With menu true, both unlock texts are created. The tip out is discarded, since it is
            // null in the menu.
            Inventory<ScriptBInvPrinc>(canvas, true, slot => slot.envDortador, bm.boutonItemsClique, bm.boutonToolsClique,
                () => { bm.montrerInfo(); smp.effectuerFonction("info"); }, () => { bm.cacherInv(); smp.effectuerFonction("retour"); },
                () => { bm.cacherInfo(); smp.effectuerFonction("retour"); }, out bm.inventaire, out bm.Miniatures, out bm.transparent,
                out bm.OngletTools, out bm.OngletItems, out bm.boutonItems, out bm.boutonTools, out bm.boutonInv, out bm.ImageRepItems,
                out bm.texteRepItems, out bm.texteDebloqueItems, out bm.boutonInfo, out bm.ImageRepTools, out bm.texteRepTools,
                out bm.texteDebloqueTools, out _, out bm.fenInfo, out bm.casesFenInfo, out smp.srInvCouverture);
        }

        /// <summary>The settings window of the menu and of a level; its children are read by index:
        /// sound, auto-jump, sensitivity, field of view, then what rest adds beside the FOV slider
        /// (item/tool/none).</summary>
        public static GameObject SettingsWindow(Transform canvas, Action back, Action<Slider, Transform> rest)
        {
            var w = Ui.Panel("Settings window", canvas);
            Ui.Toggle("SoundToggle", Ui.Panel("Sound", w.transform).transform);
            Ui.Toggle("AutoJumpToggle", Ui.Panel("AutoJump", w.transform).transform);
            Ui.Slider("SensitivitySlider", Ui.Panel("Sensitivity", w.transform).transform);
            // rest runs after the FieldOfView panel is added and before SettingsBack. Whatever it
            // adds lands between them, so adding a child earlier would shift the indices that are
            // read.
            rest(Ui.Slider("FovSlider", Ui.Panel("FieldOfView", w.transform).transform), w.transform);
            Ui.Button("SettingsBack", w.transform, back);
            return w;
        }

        /// <summary>The inventory window of the menu and of a level: item and tool tabs of slots T
        /// (onSlot gives what a slot calls) with their previews, the unlock texts in the menu, a
        /// level's first-opening tip, the info window and the cover; the outs are the Dortador's.</summary>
        public static void Inventory<T>(Transform canvas, bool menu, Func<T, Action> onSlot, Action items, Action tools, Action info, Action back, Action infoBack,
            out GameObject inventaire, out Sprite[] miniatures, out Sprite transparent, out Transform ongletTools, out Transform ongletItems,
            out Transform boutonItems, out Transform boutonTools, out GameObject[] boutonInv, out Image imageRepItems, out Text texteRepItems,
            out Text texteDebloqueItems, out Button boutonInfo, out Image imageRepTools, out Text texteRepTools, out Text texteDebloqueTools,
            out GameObject tipInv, out GameObject fenInfo, out Image[] casesFenInfo, out GameObject cover) where T : Component
        {
            inventaire = Ui.Panel("Inventory window", canvas);
            // There is one thumbnail per id, 43 in all: "thumb00" to "thumb42".
            miniatures = Ui.Sprites("thumb", Data.MaxId + 1, i => "thumb" + i.ToString("00"));
            transparent = new Sprite("transparent");
            var tabs = Ui.Panel("Tabs", inventaire.transform).transform;
            ongletTools = Ui.Panel("ToolsTab", tabs).transform;
            ongletItems = Ui.Panel("ItemsTab", tabs).transform;
            boutonItems = Ui.Button("ItemsButton", inventaire.transform, items).transform;
            boutonTools = Ui.Button("ToolsButton", inventaire.transform, tools).transform;
            // Item slots go under the items tab and tool slots under the tools tab: 28 and 12,
            // each wired through onSlot.
            boutonInv = Ui.Slots(ongletItems, ongletTools, ItemSlots, ToolSlots, onSlot);
            imageRepItems = Ui.Image("ItemPreview", ongletItems);
            texteRepItems = Ui.Text("ItemName", ongletItems);
            texteDebloqueItems = menu ? Ui.Text("ItemUnlock", ongletItems) : null;
            boutonInfo = Ui.Button("Info", ongletItems, info);
            imageRepTools = Ui.Image("ToolPreview", ongletTools);
            texteRepTools = Ui.Text("ToolName", ongletTools);
            texteDebloqueTools = menu ? Ui.Text("ToolUnlock", ongletTools) : null;
            Ui.Button("InventoryBack", inventaire.transform, back);
            // tipInv is null in the menu. In a level, the close lambda uses the local tip, because
            // a lambda cannot capture an out parameter.
            tipInv = null;
            if (!menu)
            {
                var tip = tipInv = Ui.Panel("Inventory tip", canvas, false);
                Ui.Text("Text", tip.transform, "Click an item: it goes into the selected slot of the bar.");
                Ui.Button("InventoryTipClose", tip.transform, () => tip.SetActive(false));
            }

            fenInfo = Ui.Panel("Info window", canvas, false);
            casesFenInfo = new Image[InfoCells];
            // The info window gets 12 cells, named "Cell0" to "Cell11".
            for (int i = 0; i < InfoCells; i++) casesFenInfo[i] = Ui.Image("Cell" + i, fenInfo.transform);
            Ui.Button("InfoBack", fenInfo.transform, infoBack);
            // The cover is created last and goes back to the caller through the final out.
            cover = Ui.Panel("InventoryCover", canvas, false);
        }
    }
}
