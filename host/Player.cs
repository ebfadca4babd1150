// What the Unity player does for this game: it sets the data folders, builds the scene that is
// asked for, runs the frame loop and carries out typed commands (clicks, keys, waits, show).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>The values of the shipped data that a scene file holds (element and group counts).</summary>
    public static class Data
    {
        /// <summary>
        /// MaxId sizes every per-id array as 43. Elements and Groups are handed to the menu's scene
        /// manager.
        /// </summary>
        public const int Elements = 39, MaxId = 42, Groups = 2;
    }

    public class Player
    {
        public readonly string mode;

        /// <summary>Starts the game on the data in streamingAssets, in mode "pc" or "mobile".</summary>
        public Player(string streamingAssets, string mode = "pc", string persistent = null)
        {
            this.mode = mode;
            // The invariant culture makes the numbers that Show prints and Do parses use "." on
            // every machine.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Engine.Reset();
            Application.quitting = false;
            Application.streamingAssetsPath = Path.GetFullPath(streamingAssets);
            if (persistent != null) Application.persistentDataPath = Path.GetFullPath(persistent);
            // The loader is hooked before the first Build, so every later scene change is routed
            // through Build and updates Scene and built. One frame then starts the menu.
            Engine.sceneLoader = Build;
            Build("menuprinc");
            Engine.Frame();
        }

        public string Scene { get; private set; }

        /// <summary>
        /// Build sets built and Step clears it, so built tells whether the last frame loaded a
        /// scene.
        /// </summary>
        bool built;

        /// <summary>One frame, and one more when the frame loaded a scene, so that the new scene has started.</summary>
        public void Step()
        {
            // For example, if a click loads "game" during the first frame, a second frame runs so
            // the new scene's objects have started before the next command.
            built = false;
            Engine.Frame();
            if (built) Engine.Frame();
        }

        void Build(string scene)
        {
            built = true;
            Scene = scene;
            switch (scene)
            {
                case "menuprinc": MenuScene.Build(mode); break;
                case "presentation": PresentationScene.Build(); break;
                case "end": EndScene.Build(); break;
                case "game": GameScene.Build(); break;
                default:
                    // "camera " is seven characters, so "camera MouseLook" builds CameraScene with
                    // "MouseLook".
                    if (scene.StartsWith("camera ")) CameraScene.Build(scene.Substring(7));
                    else Debug.LogError("No scene named " + scene);
                    break;
            }
        }

        GameObject Need(string name) => GameObject.Find(name) ?? throw new ArgumentException("nothing active named " + name);

        /// <summary>Carries out one command line; returns what it shows.</summary>
        public string Do(string line)
        {
            // Splitting into at most two keeps the argument whole, so "axis Mouse X 0.5" gives
            // "axis" and "Mouse X 0.5". A blank line or one starting with "#" returns "" and runs
            // no frame.
            var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return "";
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "click":
                    var b = Need(arg).GetComponent<Button>() ?? throw new ArgumentException(arg + " is not a button");
                    // A button that cannot be pressed returns a message instead of throwing, and
                    // no frame runs.
                    if (!b.interactable) return arg + " is not interactable\n";
                    b.onClick.Invoke();
                    Step();
                    return "";
                case "toggle":
                    var parts = arg.Split(' ');
                    var toggle = Need(parts[0]).GetComponent<Toggle>();
                    if (!toggle.interactable || !toggle.enabled) return parts[0] + " is not interactable\n";
                    // "toggle X" and "toggle X on" switch the toggle on; any other second word
                    // switches it off.
                    toggle.isOn = parts.Length < 2 || parts[1] == "on";
                    Step();
                    return "";
                case "slider":
                    var sp = arg.Split(' ');
                    Need(sp[0]).GetComponent<Slider>().value = float.Parse(sp[1], CultureInfo.InvariantCulture);
                    Step();
                    return "";
                case "key":
                    Input.keysDown.Add(Enum.Parse<KeyCode>(arg, true));
                    Step();
                    return "";
                case "hold":
                    var hp = arg.Split(' ');
                    var held = Need(hp[0]).GetComponent<Button>();
                    // Each frame clicks once: "hold FlyUp 10" gives ten clicks, each followed by a
                    // Step. A duration such as "1.5s" is turned into frames by Frames.
                    for (int i = 0; i < Frames(hp[1]); i++) { held.onClick.Invoke(); Step(); }
                    return "";
                case "axis":
                    // The axis name may contain spaces, so only the last space splits it from the
                    // value: "Mouse X 0.5" gives "Mouse X" and 0.5.
                    int cut = arg.LastIndexOf(' ');
                    Input.axes[arg.Substring(0, cut)] = float.Parse(arg.Substring(cut + 1), CultureInfo.InvariantCulture);
                    Step();
                    return "";
                case "touch":
                    Touch(arg.Split(' '));
                    Step();
                    return "";
                case "camera":
                    // The scene is not built here. It is left pending for Engine, so the Step
                    // loads it through Build as "camera " + arg.
                    Engine.pendingScene = "camera " + arg;
                    Step();
                    return "";
                case "wait":
                    Wait(arg);
                    return "";
                case "show":
                    return Show(arg);
                case "player":
                    // This moves the main camera's parent, which in "game" is the Player object.
                    // It needs a camera that has a parent.
                    Camera.main.transform.parent.position = Vector(arg);
                    Step();
                    return "";
                case "look":
                    // "look 30 90" becomes (30, 90, 0): pitch 30, yaw 90. The appended " 0" gives
                    // Vector its third number.
                    var angles = Vector(arg + " 0");
                    Look(angles.x, angles.y);
                    Step();
                    return "";
                case "aim":
                    Aim(Vector(arg));
                    Step();
                    return "";
                case "mouse":
                    if (arg == "down" || arg == "up")
                    {
                        // "mouse down" and "mouse up" press or release at the screen centre with a
                        // single frame each, so a press can stay held across other commands.
                        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
                        Input.SetMouseButton(0, arg == "down");
                        Step();
                    }
                    else Mouse(arg == "" ? 0 : float.Parse(arg, CultureInfo.InvariantCulture));
                    return "";
                default:
                    throw new ArgumentException("unknown command " + words[0]);
            }
        }

        static Vector3 Vector(string arg)
        {
            // At least three numbers are needed; any after the third are ignored.
            var v = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(v[0], v[1], v[2]);
        }

        /// <summary>Turns the player to the yaw and its camera to the pitch (degrees, down positive).</summary>
        public static void Look(float pitch, float yaw)
        {
            var cam = Camera.main.transform;
            // Yaw turns the player about y and pitch tilts only the camera; a positive pitch looks
            // down.
            cam.parent.rotation = Quaternion.Euler(0, yaw, 0);
            cam.localRotation = Quaternion.Euler(pitch, 0, 0);
        }

        /// <summary>Turns the player and its camera so that the screen centre looks at the point.</summary>
        public static void Aim(Vector3 target)
        {
            var d = target - Camera.main.transform.position;
            // For example, d = (0, −1, 1) gives yaw = atan2(0, 1) = 0 and pitch = −atan2(−1, 1) =
            // 45 degrees, looking down.
            float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
            float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
            Look(pitch, yaw);
        }

        /// <summary>Presses the left mouse button, holds it for the seconds given (one frame at least), releases it.</summary>
        public void Mouse(float seconds)
        {
            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            Input.SetMouseButton(0, true);
            Step();
            // The first pressed frame has already run, so the loop adds frames − 1 more. The
            // button is held for max(1, frames) frames, and two frames follow the release.
            int frames = (int)Math.Ceiling(seconds / Engine.frameTime);
            for (int i = 1; i < frames; i++) Step();
            Input.SetMouseButton(0, false);
            Step();
            Step();
        }

        /// <summary>"touch ID X Y PHASE": a finger on the screen for this frame (began, moved, ended);
        /// Unity also gives the first touch as the mouse position.</summary>
        static void Touch(string[] a)
        {
            int id = int.Parse(a[0]);
            var pos = new Vector2(float.Parse(a[1], CultureInfo.InvariantCulture), float.Parse(a[2], CultureInfo.InvariantCulture));
            var phase = Enum.Parse<TouchPhase>(a[3], true);
            // A finger already down is replaced in place, and its delta is measured from its last
            // position. A new finger is appended with a zero delta.
            int i = Input.touches.FindIndex(t => t.fingerId == id);
            var touch = new Touch { fingerId = id, position = pos, phase = phase, deltaPosition = i < 0 ? new Vector2(0, 0) : pos - Input.touches[i].position };
            if (i < 0) Input.touches.Add(touch); else Input.touches[i] = touch;
            // The mouse follows the first touch in the list, not finger id 0.
            Input.mousePosition = Input.touches[0].position;
        }

        /// <summary>"wait 10" runs ten frames, "wait 1.5s" runs frames for a second and a half.</summary>
        public void Wait(string arg)
        {
            int n = Frames(arg);
            // The loop stops early once Application.quitting is set.
            for (int i = 0; i < n && !Application.quitting; i++) Step();
        }

        /// <summary>
        /// "1.5s" gives ceil(1.5 / frameTime) frames, "10" gives 10, and an empty argument gives 1.
        /// </summary>
        static int Frames(string arg) => arg.EndsWith("s")
            ? (int)Math.Ceiling(float.Parse(arg.TrimEnd('s'), CultureInfo.InvariantCulture) / Engine.frameTime)
            : int.Parse(arg == "" ? "1" : arg);

        /// <summary>The active objects of the scene (or under one object) with their texts, sprites and button states.</summary>
        public string Show(string under = "")
        {
            var sb = new StringBuilder();
            sb.AppendLine("scene " + Scene);
            // The roots are copied with ToList before the walk, so the walk does not run over
            // Engine.objects as it is listed.
            var roots = under == "" ? Engine.objects.Where(g => g.transform.parent == null) : new[] { Need(under) };
            foreach (var g in roots.ToList()) ShowTree(g, 0, sb);
            return sb.ToString();
        }

        static void ShowTree(GameObject g, int depth, StringBuilder sb)
        {
            // An inactive object is skipped together with its whole subtree.
            if (!g.activeSelf) return;
            sb.Append(new string(' ', depth * 2)).Append(g.name);
            var sel = g.GetComponent<Selectable>();
            if (sel != null && (!sel.interactable || !sel.enabled)) sb.Append(" [disabled]");
            if (g.GetComponent<Toggle>() is Toggle t) sb.Append(t.isOn ? " [on]" : " [off]");
            if (g.GetComponent<Slider>() is Slider s) sb.Append(FormattableString.Invariant($" [{s.value} in {s.minValue}..{s.maxValue}]"));
            if (g.GetComponent<Text>() is Text tx && tx.enabled && tx.text != "") sb.Append(" \"" + tx.text + "\"");
            if (g.GetComponent<Image>() is Image im && im.enabled)
            {
                // The sprites named "button" and "slot" are left out of the output.
                if (im.sprite != null && im.sprite.name != "button" && im.sprite.name != "slot") sb.Append(" <" + im.sprite.name + ">");
                // The colour is printed only when its red, green or blue is not 1; alpha alone
                // does not print it.
                if (im.color.r != 1 || im.color.g != 1 || im.color.b != 1) sb.Append(" " + im.color);
            }
            // A UI object shows its position only when it is off its local origin. Any other
            // object shows it only when it has a renderer or a collider.
            if (g.transform is RectTransform ? g.transform.localPosition != Vector3.zero : g.GetComponent<Renderer>() != null || g.GetComponent<Collider>() != null)
                sb.Append(" at " + g.transform.localPosition);
            if (g.GetComponent<Camera>() is Camera cam)
                sb.Append(FormattableString.Invariant($" [fov {cam.fieldOfView:0.##} rect {cam.rect}] at {g.transform.position} turned {g.transform.eulerAngles}"));
            if (g.GetComponent<ObjBasicScript>() is ObjBasicScript o && o.getPosInt() != null)
            {
                var p = o.getPosInt();
                var mat = g.GetComponent<Renderer>()?.sharedMaterial;
                // When the material is null, mat?.color.a < 1 compares null and is false, so
                // "(lit)" is added only for a material whose alpha is below 1.
                sb.Append($" [{o.getId()} {p.getX()},{p.getY()},{p.getZ()}{o.getNomRot()}] {mat?.name}{(mat?.color.a < 1 ? " (lit)" : "")}");
                // Turned elements (doors, stairs) show their angles; stairs their shape.
                if (g.transform.eulerAngles != Vector3.zero) sb.Append(" rot " + g.transform.eulerAngles);
                if (g.GetComponent<stairSpec>() != null) sb.Append(" mesh " + g.GetComponent<MeshFilter>().mesh?.name);
            }
            sb.AppendLine();
            // Each level of depth adds two spaces of indent.
            for (int i = 0; i < g.transform.childCount; i++) ShowTree(g.transform.GetChild(i).gameObject, depth + 1, sb);
        }
    }
}
