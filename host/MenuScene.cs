// The scene "menuPrinc", built in code as its scene file would hold it: the level list, the
// settings and close windows and the main-menu inventory, each button wired as the scene wires it.
using CalviTraPrinc;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class MenuScene
    {
        public const int Levels = 6, ItemSlots = 28, ToolSlots = 12, InfoCells = 12;

        public static void Build(string mode)
        {
            var canvas = Ui.Panel("Canvas", null).transform;
            var smp = Ui.Panel("SceneMgr", canvas).AddComponent<SceneMgrPrinc>();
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
                string f = "level" + (i + 1);
                var b = Ui.Button("Level" + (i + 1), levels.transform, () => smp.effectuerFonction(f));
                Ui.Text("Title", b.transform);
                Ui.Image("Stars", b.transform);
                smp.boutonsLevel[i] = b.gameObject;
            }
            smp.ImagesEtoiles = Ui.Sprites("stars", 6, i => "stars" + (i + 1) % 6);
            smp.imageBloque = new Sprite("locked");

            var bm = Ui.Panel("Dortador", canvas).AddComponent<DortadorPrinc>();
            bm.smp = smp;
            smp.bm = bm;
            var settings = Ui.Button("Settings", canvas, () => smp.effectuerFonction("parametres"));
            var inventory = Ui.Button("Inventory", canvas, () => { bm.montrerInv(); smp.effectuerFonction("inventaire"); });
            Ui.Button("Back", canvas, () => smp.effectuerFonction("retour"));
            smp.boutonsABloquer = new[] { settings.gameObject, inventory.gameObject };

            smp.fenParametres = SettingsWindow(canvas, () => smp.effectuerFonction("retour"));

            smp.fenClose = Ui.Panel("Close window", canvas);
            Ui.Text("Question", smp.fenClose.transform, "Quit the game?");
            Ui.Button("CloseYes", smp.fenClose.transform, () => smp.effectuerFonction("close"));
            Ui.Button("CloseNo", smp.fenClose.transform, () => smp.effectuerFonction("retour"));

            BuildInventory(bm, smp, canvas);
        }

        /// <summary>The settings window; its children are read by index: sound, auto-jump,
        /// sensitivity, field of view, item/tool/none.</summary>
        public static GameObject SettingsWindow(Transform canvas, System.Action back)
        {
            var w = Ui.Panel("Settings window", canvas);
            Ui.Toggle("SoundToggle", Ui.Panel("Sound", w.transform).transform);
            Ui.Toggle("AutoJumpToggle", Ui.Panel("AutoJump", w.transform).transform);
            Ui.Slider("SensitivitySlider", Ui.Panel("Sensitivity", w.transform).transform);
            Ui.Slider("FovSlider", Ui.Panel("FieldOfView", w.transform).transform);
            var radio = Ui.With<ElementRadio>("ElementRadio", w.transform);
            radio.Item = Ui.Toggle("ItemToggle", radio.transform, _ => radio.selection("item")).gameObject;
            radio.Tool = Ui.Toggle("ToolToggle", radio.transform, _ => radio.selection("tool")).gameObject;
            radio.None = Ui.Toggle("NoneToggle", radio.transform, _ => radio.selection("none")).gameObject;
            Ui.Button("SettingsBack", w.transform, back);
            return w;
        }

        static void BuildInventory(DortadorPrinc bm, SceneMgrPrinc smp, Transform canvas)
        {
            var inv = Ui.Panel("Inventory window", canvas);
            bm.inventaire = inv;
            bm.nObjInv = ItemSlots;
            bm.nOutInv = ToolSlots;
            bm.Miniatures = Ui.Sprites("thumb", Data.MaxId + 1, i => "thumb" + i.ToString("00"));
            bm.transparent = new Sprite("transparent");
            var tabs = Ui.Panel("Tabs", inv.transform).transform;
            bm.OngletTools = Ui.Panel("ToolsTab", tabs).transform;
            bm.OngletItems = Ui.Panel("ItemsTab", tabs).transform;
            bm.boutonItems = Ui.Button("ItemsButton", inv.transform, bm.boutonItemsClique).transform;
            bm.boutonTools = Ui.Button("ToolsButton", inv.transform, bm.boutonToolsClique).transform;
            bm.boutonInv = Ui.Slots<ScriptBInvPrinc>(bm.OngletItems, bm.OngletTools, ItemSlots, ToolSlots, slot => slot.envDortador);
            bm.ImageRepItems = Ui.Image("ItemPreview", bm.OngletItems);
            bm.texteRepItems = Ui.Text("ItemName", bm.OngletItems);
            bm.texteDebloqueItems = Ui.Text("ItemUnlock", bm.OngletItems);
            bm.boutonInfo = Ui.Button("Info", bm.OngletItems, () => { bm.montrerInfo(); smp.effectuerFonction("info"); });
            bm.ImageRepTools = Ui.Image("ToolPreview", bm.OngletTools);
            bm.texteRepTools = Ui.Text("ToolName", bm.OngletTools);
            bm.texteDebloqueTools = Ui.Text("ToolUnlock", bm.OngletTools);
            Ui.Button("InventoryBack", inv.transform, () => { bm.cacherInv(); smp.effectuerFonction("retour"); });

            bm.fenInfo = Ui.Panel("Info window", canvas, false);
            bm.casesFenInfo = new Image[InfoCells];
            for (int i = 0; i < InfoCells; i++) bm.casesFenInfo[i] = Ui.Image("Cell" + i, bm.fenInfo.transform);
            Ui.Button("InfoBack", bm.fenInfo.transform, () => { bm.cacherInfo(); smp.effectuerFonction("retour"); });
            smp.srInvCouverture = Ui.Panel("InventoryCover", canvas, false);
        }
    }
}
