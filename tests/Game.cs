// Starts the game as the host does, on a fresh copy of the bundled data in a temporary folder.
using System;
using System.IO;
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
        public Player player;

        /// <summary>edit may change the copied data before the game starts.</summary>
        public Game(Action<Game> edit = null, string mode = "pc")
        {
            Program.CopyTree(Path.Combine(Root(), "Assets", "StreamingAssets"), dir);
            edit?.Invoke(this);
            Debug.quiet = true;
            Restart(mode);
        }

        /// <summary>A new launch: SceneMgr lives as long as the process, as in Unity, so each launch makes its own.</summary>
        public void Restart(string mode = "pc")
        {
            Application.streamingAssetsPath = dir;
            new SceneMgr(mode, Data.Elements, Data.Groups, 2, 2, MenuScene.Levels);
            player = new Player(dir, mode);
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

        public static GameObject Get(string name) => Player.Find(name);
        public static bool Shown(string name) => Player.Find(name) != null;
        public static string Text(string name) => Get(name).GetComponent<Text>().text;
        public static string Sprite(string name) => Get(name).GetComponent<Image>().sprite?.name;
        public static bool Enabled(string name) => Get(name).GetComponent<Selectable>().interactable;

        public void Dispose()
        {
            Assert.Empty(Engine.errors);
            Directory.Delete(dir, true);
        }
    }
}
