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
    /// <summary>
    /// Builds the game scene in one pass. References are handed from object to object as each is
    /// created, so an object must exist before the field that points at it is set.
    /// </summary>
    public static class GameScene
    {
        /// <summary>
        /// The bar's counts are used for the number of slots that Ui.Slots builds, for
        /// dortador.nObjBarre and nOutilBarre, and for every slot's nObjBarre. Changing a constant
        /// keeps all three in step.
        /// </summary>
        public const int BarItems = 4, BarTools = 2;
        /// <summary>Where the player stands at the start: in front of the 4x4 floor, facing it.</summary>
        public static readonly Vector3 Start = new Vector3(1.5f, 1.4f, -2.5f);

        public static void Build()
        {
            var player = new GameObject("Player", typeof(FirstPersonController), typeof(CharacterController));
            // With the camera's local offset of 0.6 set below, the eye starts at a height of 1.4 +
            // 0.6 = 2.0.
            player.transform.position = Start;
            var fpc = player.GetComponent<FirstPersonController>();
            var cam = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
            // SetParent with false keeps the local values, so the localPosition set next is
            // measured from the player. Player.Do "player" moves Camera.main.transform.parent, so
            // this camera must stay a direct child of the player.
            cam.transform.SetParent(player.transform, false);
            cam.transform.localPosition = new Vector3(0, 0.6f, 0);
            var princCam = cam.GetComponent<Camera>();
            // The gun camera is a child of the main camera with an identity local transform, so it
            // follows every turn of the view.
            var camGun = new GameObject("Gun Camera", typeof(Camera)).GetComponent<Camera>();
            camGun.transform.SetParent(cam.transform, false);
            var camBox = new GameObject("Camera box", typeof(BoxCollider), typeof(camBoxColl));
            camBox.transform.SetParent(cam.transform, false);
            camBox.GetComponent<BoxCollider>().isTrigger = true;
            camBox.GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);

            // The model camera has no parent and does not move with the player; ModeleCam reaches
            // the player's view only through princCam.
            var modelCam = new GameObject("Model Camera", typeof(Camera), typeof(ModeleCam));
            modelCam.GetComponent<ModeleCam>().princCam = princCam;
            modelCam.GetComponent<ModeleCam>().DiffModHaut = 20;

            var compMan = new GameObject("CompManager").AddComponent<CompManager>();
            // This must run before Prefabs, which reads the Mats fields of compMan by reflection.
            // If those fields were still null, the `is Material[]` test would fail and every
            // element would keep its blank "matNN" material.
            Materials(compMan);
            var map = new GameObject("Map").AddComponent<Jeu.Map>();
            // Each call to StairMeshes builds new meshes and materials, so stairs and stairsModel
            // never share mesh or material objects.
            var stairs = new GameObject("Stairs").AddComponent<smanag.stairsMgr>();
            (stairs.forme1, stairs.forme2, stairs.forme3, stairs.matsf1, stairs.matsf2, stairs.matsf3, stairs.ids) = StairMeshes();
            var stairsModel = new GameObject("Stairs model").AddComponent<smanag.stairMgrMod>();
            (stairsModel.forme1, stairsModel.forme2, stairsModel.forme3, stairsModel.matsf1, stairsModel.matsf2, stairsModel.matsf3, stairsModel.ids) = StairMeshes();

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
            // The background is 200 wide and centred at x = 640, so its left edge is at 640 − 100
            // = 540. The progress image starts there with a width of 0.
            cons.fondBarre = Ui.Image("ProgressBack", canvas, "progressBack");
            cons.fondBarre.transform.position = new Vector3(640, 100, 0);
            cons.fondBarre.rectTransform.sizeDelta = new Vector2(200, 20);
            cons.Barre = Ui.Image("Progress", canvas, "progress");
            cons.Barre.transform.position = new Vector3(540, 100, 0);
            cons.Barre.rectTransform.sizeDelta = new Vector2(0, 20);

            // Placeur gets every manager it works with through these fields; none of them are
            // looked up at run time here.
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
            // With raycastTarget off, the crosshair in the centre of the screen does not catch the
            // clicks that Player.Mouse sends to the screen centre.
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
            // One delegate serves both the HUD Inventory button and the inventory window's back
            // button (see the Inventory call below). It calls dortador.actDesactInv before the
            // scene manager's "inventaire", in that order.
            Action toggleInventory = () => { dortador.actDesactInv(); smg.effectuerFonction("inventaire"); };
            var inventory = Ui.Button("Inventory", boutons, toggleInventory);
            var done = Ui.Button("Done", boutons, () => smg.effectuerFonction("done"));
            // Fly is created with no action. Its listener is added once flyManager exists, because
            // the handler is a method of that component.
            var fly = Ui.Button("Fly", canvas, null);
            var fmanag = fly.gameObject.AddComponent<flyManager>();
            fly.onClick.AddListener(fmanag.appui);
            fmanag.cameraFP = fpc;
            fmanag.colliderMgr = player;
            fmanag.vitesseFly = 1;
            fmanag.upBut = Ui.Button("FlyUp", canvas, fmanag.upAppui).gameObject;
            fmanag.downBut = Ui.Button("FlyDown", canvas, fmanag.downAppui).gameObject;
            // smg.fmanag holds the Fly GameObject that carries the component, not the component
            // itself.
            smg.fmanag = fly.gameObject;
            // See follows the same pattern as Fly: the button first, then the component, then the
            // component's method as its listener.
            var see = Ui.Button("See", canvas, null);
            var seeHide = see.gameObject.AddComponent<See>();
            see.onClick.AddListener(seeHide.SeeHide);
            var bar = Ui.Panel("Bar", canvas);
            smg.barreBas = (RectTransform)bar.transform;
            bar.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 288.2f);
            dortador.barre = bar;
            dortador.nObjBarre = BarItems;
            dortador.nOutilBarre = BarTools;
            // Item and tool slots both go under the bar. Each slot's action joins two delegates,
            // so a click runs prevenirDortador and then prevenirConst. The cast to Action lets +
            // combine the two method groups.
            dortador.boutonBar = Ui.Slots<ScriptBouton>(bar.transform, bar.transform, BarItems, BarTools, slot => (Action)slot.prevenirDortador + slot.prevenirConst, "Slot");
            foreach (var slot in dortador.boutonBar) slot.GetComponent<ScriptBouton>().nObjBarre = BarItems;
            var screens = new[] { smg.downScr, smg.upScr, smg.leftScr, smg.rightScr };
            smg.boutonsABloquer = new[] { pause.gameObject, inventory.gameObject, done.gameObject, fly.gameObject, see.gameObject }.Concat(screens).ToArray();
            // This list differs from boutonsABloquer above only by leaving out Inventory and See.
            smg.boutonsABloquerInv = new[] { pause.gameObject, done.gameObject, fly.gameObject }.Concat(screens).ToArray();
            // See works on the "Boutons" panel and the bar as whole objects. Fly, its up and down
            // buttons, and See itself are under the canvas and are not in that list.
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
                // The values are copied for each pass because the lambda would otherwise capture
                // the shared loop variable i. It would then read it as 3 after the loop and index
                // past the end of configs.
                string conf = configs[i];
                var e = envir[i];
                t.onValueChanged.AddListener(_ => e.Coche(conf));
            }
            // A second loop is needed because envir[(i + 1) % 3] does not exist yet during the
            // first. For i = 0 the two others are 1 and 2, for i = 1 they are 2 and 0, and for i =
            // 2 they are 0 and 1.
            for (int i = 0; i < 3; i++)
            {
                envir[i].t1 = envir[(i + 1) % 3].GetComponent<Toggle>();
                envir[i].t2 = envir[(i + 2) % 3].GetComponent<Toggle>();
            }
            // The in-game settings: as in the menu, with ShowEl on "Element" at child 4.
            smg.fenParametres = MenuScene.SettingsWindow(canvas, () => smg.effectuerFonction("retour"), (fov, w) =>
            {
                // SliderFOV gets both the player's camera and the model camera, and every change
                // of the FOV slider calls changeFOVCam.
                var sliderFov = fov.gameObject.AddComponent<SliderFOV>();
                sliderFov.mcam = princCam;
                sliderFov.modeleCam = modelCam.GetComponent<Camera>();
                fov.onValueChanged.AddListener(_ => sliderFov.changeFOVCam());
                var show = Ui.With<ShowEl>("Element", w);
                show.Item = Ui.Toggle("ItemToggle", show.transform, _ => show.ElClick("objet"));
                show.Tool = Ui.Toggle("ToolToggle", show.transform, _ => show.ElClick("outil"));
                // Unlike the menu's ElementRadio, which sends "item", "tool" and "none", ShowEl
                // receives "objet", "outil" and an empty string.
                show.None = Ui.Toggle("NoneToggle", show.transform, _ => show.ElClick(""));
            });
            // The level's Dortador and scene manager share one settings window.
            dortador.fenParametres = smg.fenParametres;

            smg.fenTips = Ui.Panel("Tips window", canvas, false);
            var tips = smg.fenTips.AddComponent<TipMgr>();
            tips.tip1 = Ui.Panel("Tip1", smg.fenTips.transform);
            Ui.Text("Text", tips.tip1.transform, "Short click: place the item. Hold: use the tool.");
            // The buttons of both tips call TipMgr's own methods, not the scene manager.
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
            // JoyRotBlocker on the joystick is given the swiper panel and the Constructeur object.
            var blocker = joystick.gameObject.AddComponent<JoyRotBlocker>();
            blocker.swp = smg.swiperMobile;
            blocker.construct = cons.gameObject;
            smg.joystickBut = joystick.gameObject;

            // The level's inventory uses the menu's counts, 28 item slots and 12 tool slots, so
            // both inventories have the same layout.
            dortador.nObjInv = MenuScene.ItemSlots;
            dortador.nOutInv = MenuScene.ToolSlots;
            // With menu false, no unlock texts are created and their outs are discarded. The
            // level's first-opening tip goes to dortador.TipInv, and back is the same
            // toggleInventory the HUD uses.
            MenuScene.Inventory<ScriptBinv>(canvas, false, slot => slot.envDortador, dortador.boutonItemsClique, dortador.boutonToolsClique,
                () => { dortador.montrerInfo(); smg.effectuerFonction("info"); }, toggleInventory, () => { dortador.cacherInfo(); smg.effectuerFonction("retour"); },
                out dortador.inventaire, out dortador.Miniatures, out dortador.transparent, out dortador.OngletTools, out dortador.OngletItems,
                out dortador.boutonItems, out dortador.boutonTools, out dortador.boutonInv, out dortador.ImageRepItems, out dortador.texteRepItems, out _,
                out dortador.boutonInfo, out dortador.ImageRepTools, out dortador.texteRepTools, out _, out dortador.TipInv, out dortador.fenInfo,
                out dortador.casesFenInfo, out smg.srInvCouverture);
        }

        /// <summary>One prefab per element id that can stand in the level, a 1x1x1 box; one model
        /// per id to hold under the gun camera.</summary>
        static void Prefabs(Constructeur cons, CompManager compMan)
        {
            // The arrays are sized MaxId + 1 = 43, so ids 0 to 42 index them directly.
            cons.ObjetsJeu = new GameObject[Data.MaxId + 1];
            cons.ElementCam = new GameObject[Data.MaxId + 1];
            cons.posFin = new Vector3[Data.MaxId + 1];
            for (int id = 0; id <= Data.MaxId; id++)
            {
                // The "00" format gives ids two digits: 5 becomes "05" and 20 stays "20". This
                // matches both the "Mats" + name fields of CompManager and the thumbnail names.
                string name = id.ToString("00");
                // Every id gets the same posFin, (0.4, −1.2, 0.8). This is the held model's start
                // position moved 0.8 lower in y.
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
                    // The door and the stairs replace the "meshNN" mesh given to every element
                    // with a mesh of their own. Their material stays as chosen above.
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
                // Only after its components and fields are set is the element stored as id's
                // prefab.
                cons.ObjetsJeu[id] = Engine.Prefab(g);
            }
        }

        /// <summary>Blank materials for every id CompManager serves, named id and index (28: see StairMaterial).</summary>
        static void Materials(CompManager c)
        {
            // The reflection finds every public field whose name starts with "Mats". Substring(4)
            // strips that prefix, so "Mats05" gives the id "05".
            foreach (var f in typeof(CompManager).GetFields().Where(f => f.Name.StartsWith("Mats")))
            {
                string id = f.Name.Substring(4);
                // Every id gets 27 materials, the count id 28 needs for three shapes of nine.
                // Others are named id_index, for example "05_0" to "05_26".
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
            // For example, i = 0 gives "28", i = 4 gives "28c4", i = 9 gives "28v2", i = 13 gives
            // "28v2c4" and i = 26 gives "28v3c8".
            string shape = i < 9 ? "28" : i < 18 ? "28v2" : "28v3";
            return i % 9 == 0 ? shape : shape + "c" + i % 9;
        }

        /// <summary>The meshes, materials and ids of stairsMgr or stairMgrMod: forme1-3, matsf1-3, ids.</summary>
        static (Mesh, Mesh, Mesh, Material[], Material[], Material[], string[]) StairMeshes() =>
            (new Mesh("stairs"), new Mesh("stairsCorner"), new Mesh("stairsInnerCorner"), new[] { new Material("stairs") },
             new[] { new Material("stairsCorner") }, new[] { new Material("stairsInnerCorner") }, new[] { "28" });
    }
}
