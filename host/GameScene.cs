// The scene "Game", built in code as its scene file would hold it: the player and its cameras,
// Constructeur with one prefab per element id, CompManager, Map, stairs managers, Dortador with the
// bar and the inventory, the loader (Placeur), and the HUD, pause, settings and tips windows.
using System;
using System.Linq;
using CalviTra;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

namespace Host
{
    public static class GameScene
    {
        public const int BarItems = 4, BarTools = 2;
        /// <summary>Where the player stands at the start: in front of the 4x4 floor, facing it.</summary>
        public static readonly Vector3 Start = new Vector3(1.5f, 1.4f, -2.5f);

        public static void Build()
        {
            var player = new GameObject("Player", typeof(FirstPersonController), typeof(CharacterController));
            player.transform.position = Start;
            var fpc = player.GetComponent<FirstPersonController>();
            var cam = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
            cam.transform.SetParent(player.transform, false);
            cam.transform.localPosition = new Vector3(0, 0.6f, 0);
            var princCam = cam.GetComponent<Camera>();
            var camGun = new GameObject("Gun Camera", typeof(Camera)).GetComponent<Camera>();
            camGun.transform.SetParent(cam.transform, false);
            var camBox = new GameObject("Camera box", typeof(BoxCollider), typeof(camBoxColl));
            camBox.transform.SetParent(cam.transform, false);
            camBox.GetComponent<BoxCollider>().isTrigger = true;
            camBox.GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);

            var modelCam = new GameObject("Model Camera", typeof(Camera), typeof(ModeleCam));
            modelCam.GetComponent<ModeleCam>().princCam = princCam;
            modelCam.GetComponent<ModeleCam>().DiffModHaut = 20;

            var compMan = new GameObject("CompManager").AddComponent<CompManager>();
            Materials(compMan);
            var map = new GameObject("Map").AddComponent<Jeu.Map>();
            var stairs = new GameObject("Stairs").AddComponent<smanag.stairsMgr>();
            StairMeshes(stairs);
            var stairsModel = new GameObject("Stairs model").AddComponent<smanag.stairMgrMod>();
            StairMeshes(stairsModel);

            var canvas = Ui.Panel("Canvas", null).transform;
            var smg = Ui.Panel("SceneMgr", canvas).AddComponent<SceneMgrGame>();
            var cons = new GameObject("Constructeur").AddComponent<Constructeur>();
            var constMod = new GameObject("ConstructMod").AddComponent<ConstructMod>();
            constMod.cameraModel = modelCam.GetComponent<Camera>();
            constMod.smg = smg;
            cons.constMod = constMod;
            cons.cameraJoueur = princCam;
            cons.camGun = camGun;
            cons.compMan = compMan;
            cons.T_COURT = 0.3f;
            cons.T_LONG = 0.5f;
            cons.dureeSwitchElement = 0.4f;
            Prefabs(cons, compMan);
            cons.fondBarre = Ui.Image("ProgressBack", canvas, "progressBack");
            cons.fondBarre.transform.position = new Vector3(640, 100, 0);
            cons.fondBarre.rectTransform.sizeDelta = new Vector2(200, 20);
            cons.Barre = Ui.Image("Progress", canvas, "progress");
            cons.Barre.transform.position = new Vector3(540, 100, 0);
            cons.Barre.rectTransform.sizeDelta = new Vector2(0, 20);

            var dortador = Ui.Panel("Dortador", canvas).AddComponent<Dortador>();
            var placeur = new GameObject("Placeur").AddComponent<Placeur>();
            placeur.constructeur = cons;
            placeur.map = map;
            placeur.stairs = stairs;
            placeur.dortador = dortador;
            placeur.stairsModele = stairsModel;
            placeur.modeleCam = modelCam.GetComponent<ModeleCam>();
            placeur.sceneMgr = smg;

            // The HUD: the buttons that See hides in the box "Boutons"; Fly, which carries the fly
            // manager that camBoxColl finds by name, and its up and down buttons stay shown.
            var boutons = Ui.Panel("Boutons", canvas).transform;
            smg.princCam = princCam;
            smg.modeleCam = modelCam.GetComponent<Camera>();
            smg.constructeur = cons.gameObject;
            smg.constMod = constMod;
            smg.pourcentageEcrGD_longueur = 30;
            smg.crossHair = Ui.Image("Crosshair", canvas, "crosshair").gameObject;
            smg.crossHair.GetComponent<Image>().raycastTarget = false;
            smg.downScr = Ui.Button("DownScreen", boutons, () => smg.effectuerFonction("downScreen")).gameObject;
            smg.upScr = Ui.Button("UpScreen", boutons, () => smg.effectuerFonction("upScreen")).gameObject;
            smg.leftScr = Ui.Button("LeftScreen", boutons, () => smg.effectuerFonction("leftScreen")).gameObject;
            smg.rightScr = Ui.Button("RightScreen", boutons, () => smg.effectuerFonction("rightScreen")).gameObject;
            smg.barreSepH = Ui.Image("SeparatorH", canvas, "separator").gameObject;
            smg.barreSepHD = Ui.Image("SeparatorHR", canvas, "separator").gameObject;
            smg.barreSepVD = Ui.Image("SeparatorVR", canvas, "separator").gameObject;
            smg.barreSepHG = Ui.Image("SeparatorHL", canvas, "separator").gameObject;
            smg.barreSepVG = Ui.Image("SeparatorVL", canvas, "separator").gameObject;
            var pause = Ui.Button("Pause", boutons, () => smg.effectuerFonction("pause"));
            var inventory = Ui.Button("Inventory", boutons, () => { dortador.actDesactInv(); smg.effectuerFonction("inventaire"); });
            var done = Ui.Button("Done", boutons, () => smg.effectuerFonction("done"));
            var fly = Ui.Button("Fly", canvas, null);
            var fmanag = fly.gameObject.AddComponent<flyManager>();
            fly.onClick.AddListener(fmanag.appui);
            fmanag.cameraFP = fpc;
            fmanag.colliderMgr = player;
            fmanag.vitesseFly = 1;
            fmanag.upBut = Ui.Button("FlyUp", canvas, fmanag.upAppui).gameObject;
            fmanag.downBut = Ui.Button("FlyDown", canvas, fmanag.downAppui).gameObject;
            smg.fmanag = fly.gameObject;
            var see = Ui.Button("See", canvas, null);
            var seeHide = see.gameObject.AddComponent<See>();
            see.onClick.AddListener(seeHide.SeeHide);
            var bar = Ui.Panel("Bar", canvas);
            smg.barreBas = (RectTransform)bar.transform;
            bar.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 288.2f);
            dortador.barre = bar;
            dortador.nObjBarre = BarItems;
            dortador.nOutilBarre = BarTools;
            dortador.boutonBar = new GameObject[BarItems + BarTools];
            for (int i = 0; i < BarItems + BarTools; i++)
            {
                var slot = Ui.Image("Slot" + i, bar.transform, "slot").gameObject.AddComponent<ScriptBouton>();
                slot.nObjBarre = BarItems;
                var b = slot.gameObject.AddComponent<Button>();
                b.onClick.AddListener(slot.prevenirDortador);
                b.onClick.AddListener(slot.prevenirConst);
                Ui.Image("Background", slot.transform, "slotBackground");
                Ui.Image("Icon", slot.transform);
                dortador.boutonBar[i] = slot.gameObject;
            }
            var screens = new[] { smg.downScr, smg.upScr, smg.leftScr, smg.rightScr };
            smg.boutonsABloquer = Concat(new[] { pause.gameObject, inventory.gameObject, done.gameObject, fly.gameObject, see.gameObject }, screens);
            smg.boutonsABloquerInv = Concat(new[] { pause.gameObject, done.gameObject, fly.gameObject }, screens);
            seeHide.boutons = new[] { boutons.gameObject, bar };

            smg.fenPause = Ui.Panel("Pause window", canvas);
            var resume = Ui.Button("Resume", smg.fenPause.transform, () => smg.effectuerFonction("retour"));
            var settings = Ui.Button("PauseSettings", smg.fenPause.transform, () => smg.effectuerFonction("parametres"));
            smg.boutonsABloquerParams = new[] { resume.gameObject, settings.gameObject };
            // The screen set-up: where the model is shown, one of three.
            var envir = new ScriptBEnviron[3];
            string[] configs = { "milieu", "left", "right" };
            for (int i = 0; i < 3; i++)
            {
                var t = Ui.Toggle("Screen" + configs[i], smg.fenPause.transform);
                envir[i] = t.gameObject.AddComponent<ScriptBEnviron>();
                string conf = configs[i];
                var e = envir[i];
                t.onValueChanged.AddListener(_ => e.Coche(conf));
            }
            for (int i = 0; i < 3; i++)
            {
                envir[i].t1 = envir[(i + 1) % 3].GetComponent<Toggle>();
                envir[i].t2 = envir[(i + 2) % 3].GetComponent<Toggle>();
            }
            smg.fenParametres = SettingsWindow(canvas, smg, princCam, modelCam.GetComponent<Camera>());
            dortador.fenParametres = smg.fenParametres;

            smg.fenTips = Ui.Panel("Tips window", canvas, false);
            var tips = smg.fenTips.AddComponent<TipMgr>();
            tips.tip1 = Ui.Panel("Tip1", smg.fenTips.transform);
            Ui.Text("Text", tips.tip1.transform, "Short click: place the item. Hold: use the tool.");
            Ui.Button("Tip1Next", tips.tip1.transform, tips.tip1Appui);
            tips.tip2 = Ui.Panel("Tip2", smg.fenTips.transform, false);
            Ui.Text("Text", tips.tip2.transform, "Build the model, then press Done.");
            Ui.Button("Tip2Close", tips.tip2.transform, tips.tip2Appui);

            smg.swiperMobile = Ui.Panel("Swiper", canvas, false);
            smg.swiperMobile.AddComponent<swiper>().cam = cam;
            smg.controlleurMobile = Ui.Panel("Mobile controls", canvas, false);
            var joystick = Ui.Image("Joystick", smg.controlleurMobile.transform, "joystick");
            joystick.rectTransform.anchoredPosition = new Vector2(150, 150);
            joystick.rectTransform.sizeDelta = new Vector2(200, 200);
            joystick.gameObject.AddComponent<UnityStandardAssets.CrossPlatformInput.Joystick>();
            var blocker = joystick.gameObject.AddComponent<JoyRotBlocker>();
            blocker.swp = smg.swiperMobile;
            blocker.construct = cons.gameObject;
            smg.joystickBut = joystick.gameObject;

            Inventory(dortador, smg, canvas);
        }

        static GameObject[] Concat(GameObject[] a, GameObject[] b)
        {
            var r = new GameObject[a.Length + b.Length];
            a.CopyTo(r, 0);
            b.CopyTo(r, a.Length);
            return r;
        }

        /// <summary>The in-game settings: as in the menu, with ShowEl on "Element" at child 4.</summary>
        static GameObject SettingsWindow(Transform canvas, SceneMgrGame smg, Camera princCam, Camera modelCam)
        {
            var w = Ui.Panel("Settings window", canvas);
            Ui.Toggle("SoundToggle", Ui.Panel("Sound", w.transform).transform);
            Ui.Toggle("AutoJumpToggle", Ui.Panel("AutoJump", w.transform).transform);
            Ui.Slider("SensitivitySlider", Ui.Panel("Sensitivity", w.transform).transform);
            var fov = Ui.Slider("FovSlider", Ui.Panel("FieldOfView", w.transform).transform);
            var sliderFov = fov.gameObject.AddComponent<SliderFOV>();
            sliderFov.mcam = princCam;
            sliderFov.modeleCam = modelCam;
            fov.onValueChanged.AddListener(_ => sliderFov.changeFOVCam());
            var show = Ui.With<ShowEl>("Element", w.transform);
            show.Item = Ui.Toggle("ItemToggle", show.transform, _ => show.ElClick("objet"));
            show.Tool = Ui.Toggle("ToolToggle", show.transform, _ => show.ElClick("outil"));
            show.None = Ui.Toggle("NoneToggle", show.transform, _ => show.ElClick(""));
            Ui.Button("SettingsBack", w.transform, () => smg.effectuerFonction("retour"));
            return w;
        }

        static void Inventory(Dortador d, SceneMgrGame smg, Transform canvas)
        {
            var inv = Ui.Panel("Inventory window", canvas);
            d.inventaire = inv;
            d.nObjInv = MenuScene.ItemSlots;
            d.nOutInv = MenuScene.ToolSlots;
            d.Miniatures = Ui.Sprites("thumb", Data.MaxId + 1, i => "thumb" + i.ToString("00"));
            d.transparent = new Sprite("transparent");
            var tabs = Ui.Panel("Tabs", inv.transform).transform;
            d.OngletTools = Ui.Panel("ToolsTab", tabs).transform;
            d.OngletItems = Ui.Panel("ItemsTab", tabs).transform;
            d.boutonItems = Ui.Button("ItemsButton", inv.transform, d.boutonItemsClique).transform;
            d.boutonTools = Ui.Button("ToolsButton", inv.transform, d.boutonToolsClique).transform;
            d.boutonInv = Ui.Slots<ScriptBinv>(d.OngletItems, d.OngletTools, d.nObjInv, d.nOutInv, slot => slot.envDortador);
            d.ImageRepItems = Ui.Image("ItemPreview", d.OngletItems);
            d.texteRepItems = Ui.Text("ItemName", d.OngletItems);
            d.boutonInfo = Ui.Button("Info", d.OngletItems, () => { d.montrerInfo(); smg.effectuerFonction("info"); });
            d.ImageRepTools = Ui.Image("ToolPreview", d.OngletTools);
            d.texteRepTools = Ui.Text("ToolName", d.OngletTools);
            Ui.Button("InventoryBack", inv.transform, () => { d.actDesactInv(); smg.effectuerFonction("inventaire"); });
            d.TipInv = Ui.Panel("Inventory tip", canvas, false);
            Ui.Text("Text", d.TipInv.transform, "Click an item: it goes into the selected slot of the bar.");
            Ui.Button("InventoryTipClose", d.TipInv.transform, () => d.TipInv.SetActive(false));

            d.fenInfo = Ui.Panel("Info window", canvas, false);
            d.casesFenInfo = new Image[MenuScene.InfoCells];
            for (int i = 0; i < MenuScene.InfoCells; i++) d.casesFenInfo[i] = Ui.Image("Cell" + i, d.fenInfo.transform);
            Ui.Button("InfoBack", d.fenInfo.transform, () => { d.cacherInfo(); smg.effectuerFonction("retour"); });
            smg.srInvCouverture = Ui.Panel("InventoryCover", canvas, false);
        }

        /// <summary>One prefab per element id that can stand in the level, a 1x1x1 box; one model
        /// per id to hold under the gun camera.</summary>
        static void Prefabs(Constructeur cons, CompManager compMan)
        {
            cons.ObjetsJeu = new GameObject[Data.MaxId + 1];
            cons.ElementCam = new GameObject[Data.MaxId + 1];
            cons.posFin = new Vector3[Data.MaxId + 1];
            for (int id = 0; id <= Data.MaxId; id++)
            {
                string name = id.ToString("00");
                cons.posFin[id] = new Vector3(0.4f, -1.2f, 0.8f);
                var hand = new GameObject("Held" + name, typeof(MeshRenderer));
                hand.transform.position = new Vector3(0.4f, -0.4f, 0.8f);
                hand.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
                cons.ElementCam[id] = Engine.Prefab(hand);
                var g = new GameObject("Element" + name, typeof(MeshFilter), typeof(MeshRenderer), typeof(BoxCollider), typeof(ObjBasicScript));
                g.GetComponent<MeshFilter>().mesh = new Mesh("mesh" + name);
                g.GetComponent<MeshRenderer>().sharedMaterial = new Material("mat" + name);
                // An id that CompManager serves starts on its entry 0, the material of the first
                // colour or texture that a placement writes into map.txt.
                if (typeof(CompManager).GetField("Mats" + name)?.GetValue(compMan) is Material[] mats)
                    g.GetComponent<MeshRenderer>().sharedMaterial = mats[0];
                if (id == 20)
                {
                    // The door (special 1): porteSpec swings it a quarter turn in a second on a
                    // click; it starts yellow, its first colour.
                    var door = g.AddComponent<porteSpec>();
                    door.vitesseRot = 90;
                    door.degreRot = 90;
                    door.jaune = new Texture("doorYellow");
                    door.marron = new Texture("doorBrown");
                    g.GetComponent<MeshFilter>().mesh = new Mesh("door");
                }
                else if (id == 28)
                {
                    // The stairs (special 2): stairSpec reshapes them with stairsMgr's meshes and
                    // takes its material from CompManager's "28" entries by the current name, so
                    // a new piece starts on entry 0, "28" (straight, base colour).
                    g.AddComponent<stairSpec>();
                    g.GetComponent<MeshFilter>().mesh = new Mesh("stairs");
                }
                cons.ObjetsJeu[id] = Engine.Prefab(g);
            }
        }

        /// <summary>Blank materials for every id CompManager serves, named id and index (28: see StairMaterial).</summary>
        static void Materials(CompManager c)
        {
            foreach (var f in typeof(CompManager).GetFields().Where(f => f.Name.StartsWith("Mats")))
            {
                string id = f.Name.Substring(4);
                var mats = new Material[27];
                for (int i = 0; i < mats.Length; i++) mats[i] = new Material(id == "28" ? StairMaterial(i) : id + "_" + i);
                f.SetValue(c, mats);
            }
        }

        /// <summary>The names of id 28's materials, which the code reads back: nine per shape
        /// (straight 0-8, corner 9-17, inner corner 18-26), the shape by the name's start ("28",
        /// "28v2", "28v3": Constructeur tests the third and fourth characters) and the colour slot
        /// by its last digit (stairSpec.maj), slot 0 being the bare shape name.</summary>
        static string StairMaterial(int i)
        {
            string shape = i < 9 ? "28" : i < 18 ? "28v2" : "28v3";
            return i % 9 == 0 ? shape : shape + "c" + i % 9;
        }

        /// <summary>The meshes and materials of stairsMgr or stairMgrMod (their fields have the same names).</summary>
        static void StairMeshes(MonoBehaviour s)
        {
            string[] shapes = { "stairs", "stairsCorner", "stairsInnerCorner" };
            for (int i = 0; i < 3; i++)
            {
                s.GetType().GetField("forme" + (i + 1)).SetValue(s, new Mesh(shapes[i]));
                s.GetType().GetField("matsf" + (i + 1)).SetValue(s, new[] { new Material(shapes[i]) });
            }
            s.GetType().GetField("ids").SetValue(s, new[] { "28" });
        }
    }
}
