// Helpers that make the UI objects a scene file would hold: panels, buttons, texts, images,
// toggles and sliders, each a GameObject with a RectTransform.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Ui
    {
        public static GameObject Panel(string name, Transform parent, bool active = true)
        {
            var g = new GameObject(name, typeof(RectTransform));
            if (parent != null) g.transform.SetParent(parent, false);
            g.SetActive(active);
            return g;
        }

        public static T With<T>(string name, Transform parent) where T : Component =>
            Panel(name, parent).AddComponent<T>();

        public static Image Image(string name, Transform parent, string sprite = null)
        {
            var i = With<Image>(name, parent);
            if (sprite != null) i.sprite = new Sprite(sprite);
            return i;
        }

        public static Text Text(string name, Transform parent, string text = "")
        {
            var t = With<Text>(name, parent);
            t.text = text;
            return t;
        }

        /// <summary>A button with its image; the action is what the scene wires to onClick.</summary>
        public static Button Button(string name, Transform parent, Action onClick)
        {
            var i = Image(name, parent, "button");
            var b = i.gameObject.AddComponent<Button>();
            if (onClick != null) b.onClick.AddListener(onClick);
            return b;
        }

        public static Toggle Toggle(string name, Transform parent, Action<bool> onChange = null)
        {
            var t = Image(name, parent, "toggle").gameObject.AddComponent<Toggle>();
            if (onChange != null) t.onValueChanged.AddListener(onChange);
            return t;
        }

        public static Slider Slider(string name, Transform parent, Action<float> onChange = null)
        {
            var s = Image(name, parent, "slider").gameObject.AddComponent<Slider>();
            if (onChange != null) s.onValueChanged.AddListener(onChange);
            return s;
        }

        public static Sprite[] Sprites(string prefix, int n, Func<int, string> name = null)
        {
            var a = new Sprite[n];
            for (int i = 0; i < n; i++) a[i] = new Sprite(name != null ? name(i) : prefix + i);
            return a;
        }
    }
}
