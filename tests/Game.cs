// Starts the game as the host does, on a fresh copy of the bundled data in a temporary folder.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using sydenor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class Game : IDisposable
    {
        public readonly string dir = Path.Combine(Path.GetTempPath(), "bg-test-" + Guid.NewGuid().ToString("N"));
        /// <summary>The phone's storage in mode "mobile".</summary>
        public string Phone => dir + "-phone";
        public Player player;

        /// <summary>edit may change the copied data before the game starts.</summary>
        public Game(Action<Game> edit = null, string mode = "pc")
        {
            Program.CopyTree(Path.Combine(Root(), "Assets", "StreamingAssets"), dir);
            edit?.Invoke(this);
            Debug.quiet = true;
            Restart(mode);
        }

        /// <summary>A new launch of the game. SceneMgr's statics live as long as the process, as in
        /// Unity, so its "already created" mark is cleared as a new process would have it.</summary>
        public void Restart(string mode = "pc")
        {
            typeof(SceneMgr).GetField("smCree", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            player = new Player(dir, mode, Phone);
        }

        static string Root()
        {
            var d = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(d.FullName, "Assets"))) d = d.Parent;
            return d.FullName;
        }

        public string Res(string file) => Path.Combine(dir, "Ressources", file);
        public string[] Lines(string file) => File.ReadAllLines(Res(file));
        public void Write(string file, params string[] lines) => File.WriteAllLines(Res(file), lines);

        public void Do(params string[] commands)
        {
            foreach (var c in commands) Assert.Equal("", player.Do(c));
        }

        public static GameObject Get(string name) => GameObject.Find(name);
        public static bool Shown(string name) => Get(name) != null;
        public static string Text(string name) => Get(name).GetComponent<Text>().text;
        public static string Sprite(string name) => Get(name).GetComponent<Image>().sprite?.name;
        public static bool Enabled(string name) => Get(name).GetComponent<Selectable>().interactable;

        /// <summary>Opens level n from the menu and plays it until the loader is done.</summary>
        public void Play(int level = 1)
        {
            Do("click Level" + level);
            Do(Shown("Play") ? "click Play" : "click Continue", "wait 2");
            Assert.Equal("game", player.Scene);
        }

        /// <summary>The elements of the level (or of the model, built 20 higher) in the scene, as "id x,y,z".</summary>
        public static string[] Blocks(bool model = false) => Engine.objects.Select(o => o.GetComponent<ObjBasicScript>())
            .Where(o => o != null && o.getPosInt() != null && o.transform.position.y >= 10 == model)
            .Select(o => o.getId() + " " + o.getPosInt().getX() + "," + o.getPosInt().getY() + "," + o.getPosInt().getZ())
            .OrderBy(s => s).ToArray();

        /// <summary>The elements above the floor (layer 0).</summary>
        public static string[] Above(bool model = false) => Blocks(model).Where(b => b.Split(' ', ',')[2] != "3").ToArray();

        /// <summary>Rewrites the cube and object lines of a level's map file (its size and bar stay).</summary>
        public void Map(string file, string cubes, string objects = "", string layers = "0,00-x;F")
        {
            var lines = File.ReadAllLines(Res(file));
            lines[8] = layers;
            lines[12] = cubes;
            lines[16] = objects;
            File.WriteAllText(Res(file), string.Join("\r\n", lines) + "\r\n");
        }

        /// <summary>Every level available in save.txt.</summary>
        public void UnlockAll() => File.WriteAllLines(Res("save.txt"), Lines("save.txt").Select(l => l.Replace("B,", "D,")));

        public void Dispose()
        {
            Assert.Empty(Engine.errors);
            Directory.Delete(dir, true);
            if (Directory.Exists(Phone)) Directory.Delete(Phone, true);
            File.Delete(Phone + "created.txt");
        }
    }
}
