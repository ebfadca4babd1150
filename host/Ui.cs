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

        /// <summary>Inventory or bar slots, items then tools: a button carrying the slot script T, with a
        /// background (child 0) and an icon (child 1); onClick gives what the button calls. Named
        /// name + index when a name is given (the bar), else Item and Tool + index in their tab.</summary>
        public static GameObject[] Slots<T>(Transform items, Transform tools, int nItems, int nTools, Func<T, Action> onClick, string name = null) where T : Component
        {
            var slots = new GameObject[nItems + nTools];
            for (int i = 0; i < slots.Length; i++)
            {
                bool item = i < nItems;
                var image = Image(name != null ? name + i : item ? "Item" + i : "Tool" + (i - nItems), item ? items : tools, "slot");
                var slot = image.gameObject.AddComponent<T>();
                image.gameObject.AddComponent<Button>().onClick.AddListener(onClick(slot));
                Image("Background", slot.transform, "slotBackground");
                Image("Icon", slot.transform);
                slots[i] = slot.gameObject;
            }
            return slots;
        }

        public static Sprite[] Sprites(string prefix, int n, Func<int, string> name = null)
        {
            var a = new Sprite[n];
            for (int i = 0; i < n; i++) a[i] = new Sprite(name != null ? name(i) : prefix + i);
            return a;
        }
    }
}
