// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events): images, texts,
// buttons, toggles, sliders, only the members the game's scripts and the host use. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action a) => listeners.Add(a);
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();
        public void AddListener(Action<T> a) => listeners.Add(a);
        public void Invoke(T v) { foreach (var l in listeners.ToArray()) l(v); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic { public Sprite sprite; }

    public class Text : Graphic { public string text = ""; }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable
    {
        public readonly UnityEvent onClick = new UnityEvent();
    }

    /// <summary>Setting isOn to a new value raises onValueChanged, as in Unity.</summary>
    public class Toggle : Selectable
    {
        bool on;
        public readonly UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public bool isOn
        {
            get => on;
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }

    /// <summary>The value stays between minValue and maxValue; a change raises onValueChanged.</summary>
    public class Slider : Selectable
    {
        float val, min, max = 1;
        public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();
        public float minValue { get => min; set { min = value; this.value = val; } }
        public float maxValue { get => max; set { max = value; this.value = val; } }
        public float value
        {
            get => val;
            set
            {
                float v = Math.Clamp(value, min, Math.Max(min, max));
                if (v == val) return;
                val = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : MonoBehaviour { }
}
