// Starts the game: dotnet run --project host [-- pc|mobile] [--data DIR] [--persistent DIR]
// The bundled data (Assets/StreamingAssets) is copied once into the data folder, which the game
// then reads and writes as its streamingAssets. Commands come from standard input.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        /// <summary>
        /// Each argument is checked in turn: "--data" and "--persistent" take the next argument as
        /// their folder, and any other argument replaces the mode, so the last one wins; "mobile
        /// --data /tmp/d" gives mode "mobile" with data "/tmp/d".
        /// </summary>
        public static int Main(string[] args)
        {
            // Without arguments, both folders sit under a "building-game" folder in the system
            // temp folder.
            string home = Path.Combine(Path.GetTempPath(), "building-game");
            string mode = "pc", data = Path.Combine(home, "data"), persistent = Path.Combine(home, "persistent");
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data") data = args[++i];
                else if (args[i] == "--persistent") persistent = args[++i];
                else mode = args[i];
            }
            // The bundle is copied only when the data folder is missing, so what the game saved
            // there survives the next run, and an existing folder is never refreshed from the
            // bundle.
            if (!Directory.Exists(data)) CopyTree(Bundle(), data);
            var player = new Player(data, mode, persistent);
            // With redirected input, each command is printed back after "> ", so the output reads
            // as a transcript with the commands in it.
            bool echo = Console.IsInputRedirected;
            Console.WriteLine($"Started in mode {mode} on {Path.GetFullPath(data)}. Type 'help' for the commands.");
            string line;
            // The loop stops on "quit", at the end of input when ReadLine gives null, or once the
            // game has set Application.quitting.
            while (!Application.quitting && (line = Console.ReadLine()) != null)
            {
                if (echo) Console.WriteLine("> " + line);
                if (line.Trim() == "help") { Console.WriteLine(Help); continue; }
                if (line.Trim() == "quit") break;
                // Only argument, format and index errors from a command are printed, and the loop
                // goes on; any other exception leaves Main.
                try { Console.Write(player.Do(line)); }
                catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine(e.Message); }
            }
            return 0;
        }

        const string Help = @"click NAME          press the active button NAME
toggle NAME on|off  set a toggle
slider NAME VALUE   move a slider
hold NAME N|Ns      hold the active button NAME down for N frames or seconds (fly up/down)
key KEY             press a key for one frame (Escape)
player X Y Z        put the player there (world units, a cube is 1)
look PITCH YAW      turn the view (degrees; pitch down is positive)
aim X Y Z           turn the view to a world point
mouse [S]           press the left mouse button and hold it S seconds (a short click without S)
mouse down|up       press or release the left mouse button (hold it across waits)
axis NAME VALUE     hold an input axis (Horizontal, Vertical, Mouse X, Mouse Y, Mouse ScrollWheel) until set again
touch ID X Y PHASE  a finger on the screen: began, moved (then stationary), ended
camera SCRIPT       a small scene of a camera with MouseLook, SpectatorCamera, MouseOrbitImproved, CameraMove or TouchCamera
wait N | wait Ns    run N frames, or N seconds of frames
show [NAME]         what is on screen (or under NAME)
quit";

        /// <summary>Assets/StreamingAssets of the checkout, found from the working folder up.</summary>
        static string Bundle()
        {
            // The search starts at the folder of the built program and climbs parent by parent to
            // the root, returning the first Assets/StreamingAssets it meets.
            for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            {
                string p = Path.Combine(d.FullName, "Assets", "StreamingAssets");
                if (Directory.Exists(p)) return p;
            }
            throw new DirectoryNotFoundException("Assets/StreamingAssets");
        }

        public static void CopyTree(string from, string to)
        {
            // All subfolders are created first so that each file copy below has its folder; the
            // root is created after them too, which matters when the source has no subfolders.
            foreach (var dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(Path.Combine(to, Path.GetRelativePath(from, dir)));
            Directory.CreateDirectory(to);
            // Existing files in the target are overwritten, but files found only in the target are
            // left in place.
            foreach (var f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                File.Copy(f, Path.Combine(to, Path.GetRelativePath(from, f)), true);
        }
    }
}
