// Stand-in for the Unity engine (UnityEngine): objects, components, the transform hierarchy,
// messages and coroutines, only as far as the game's scripts call them. Not Unity's code.
// Engine (not a Unity type) is the frame loop that a host drives in place of the Unity player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        string objName;
        internal bool destroyed;

        public virtual string name { get => objName; set => objName = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>Marks the object; it goes at the end of the frame and then equals null.</summary>
        public static void Destroy(Object o)
        {
            if (!ReferenceEquals(o, null)) Engine.destroyQueue.Add(o);
        }

        /// <summary>
        /// The original is cast to GameObject, so passing a component throws InvalidCastException
        /// in this stub, whereas Unity clones the component's GameObject and returns the copied
        /// component.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Engine.Clone((GameObject)original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        internal Object ShallowCopy() => (Object)MemberwiseClone();
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && go.activeInHierarchy;
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal int resumeFrame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield now; each "yield return null" resumes it next frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            // Whatever the routine yields is ignored here, so a WaitForSeconds or any other yield
            // instruction also resumes it on the next frame, unlike Unity, which waits as the
            // instruction asks.
            if (routine.MoveNext())
            {
                c.resumeFrame = Time.frameCount + 1;
                Engine.coroutines.Add(c);
            }
            else c.done = true;
            return c;
        }

        public void StopCoroutine(Coroutine c)
        {
            if (c != null) c.done = true;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        internal Transform tr;
        public Transform transform => tr;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        /// <summary>A RectTransform among the types makes it a UI object.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            bool rect = types.Contains(typeof(RectTransform));
            tr = (Transform)Attach(rect ? typeof(RectTransform) : typeof(Transform));
            foreach (var t in types) if (t != typeof(RectTransform)) Attach(t);
            Engine.objects.Add(this);
        }

        internal GameObject(bool noTransform) { }

        Component Attach(Type t)
        {
            // Awake and OnEnable are never called in this stub, while Unity calls them at once
            // when a MonoBehaviour is added; here only Start comes, at the next Frame.
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            c.name = name;
            components.Add(c);
            return c;
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here, so OnEnable and OnDisable are not called, unlike Unity,
        /// which calls them on the object's scripts when activation changes.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component => (T)Attach(typeof(T));
        public Component AddComponent(Type t) => Attach(t);

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return default;
        }
        public Component GetComponent(string type)
        {
            foreach (var c in components) if (c.GetType().Name == type && !c.destroyed) return c;
            return null;
        }

        public void SendMessage(string methodName) => Engine.Send(this, methodName, null, false);
        public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, value, true);

        /// <summary>The first active object of the scene with that name.</summary>
        public static GameObject Find(string name)
        {
            foreach (var g in Engine.objects)
                if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.TransformPoint(localPos);
            set => localPos = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT == null ? localRot : parentT.rotation * localRot;
            set => localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentT;
            set => SetParent(value, true);
        }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 wp = position; Quaternion wr = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = wp; rotation = wr; }
        }

        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public void SetSiblingIndex(int i)
        {
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Insert(Math.Min(i, parentT.children.Count), this);
        }
        public int GetSiblingIndex() => parentT == null ? 0 : parentT.children.IndexOf(this);
        public void DetachChildren()
        {
            foreach (var c in children.ToList()) c.parent = null;
        }
        public void Rotate(float x, float y, float z) => localRot = localRot * Quaternion.Euler(x, y, z);

        internal void CopyLocal(Transform src)
        {
            localPos = src.localPos; localRot = src.localRot; localScl = src.localScl;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    /// <summary>The frame loop of this stand-in: what the Unity player does each frame.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        /// <summary>Exceptions thrown by scripts during frames, logged as Unity logs them.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        /// <summary>The scene asked for by SceneManager.LoadScene, built by the host at the end of the frame.</summary>
        public static string pendingScene;
        public static Action<string> sceneLoader;
        public static float frameTime = 1f / 30f;

        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Methods(Type t, string name)
        {
            if (methodCache.TryGetValue((t, name), out var m)) return m;
            var list = new List<MethodInfo>();
            for (var b = t; b != null && b != typeof(Component); b = b.BaseType)
                list.AddRange(b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name));
            return methodCache[(t, name)] = list.ToArray();
        }

        static void Invoke(MethodInfo m, object target, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        /// <summary>SendMessage: calls the method on every component at once; inactive objects get nothing.</summary>
        internal static void SendQuiet(GameObject g, string name, object value)
        {
            try { Send(g, name, value, true, false); }
            catch (Exception e) { LogException(e); }
        }

        internal static void Send(GameObject g, string name, object value, bool hasValue, bool requireReceiver = true)
        {
            if (!g.activeInHierarchy) return;
            bool received = false;
            foreach (var c in g.components.ToList())
            {
                MethodInfo best = null;
                foreach (var m in Methods(c.GetType(), name))
                {
                    var ps = m.GetParameters();
                    if (hasValue && ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) { best = m; break; }
                    if (ps.Length == 0 && best == null) best = m;
                }
                if (best == null) continue;
                received = true;
                Invoke(best, c, best.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!received && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        static void Call(MonoBehaviour b, string name)
        {
            foreach (var m in Methods(b.GetType(), name))
            {
                if (m.GetParameters().Length != 0) continue;
                try { Invoke(m, b, null); }
                catch (Exception e) { LogException(e); }
                return;
            }
        }

        public static void LogException(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        static bool Alive(MonoBehaviour b) => !b.destroyed && !b.go.destroyed && b.enabled && b.go.activeInHierarchy;

        /// <summary>One frame: Start where due, Update, coroutines, LateUpdate, triggers, destroys, scene change.</summary>
        public static void Frame()
        {
            // Each frame advances time by the fixed frameTime, 1/30 of a second by default, rather
            // than the real time that passed as in Unity; so "wait 30" moves Time.time forward by
            // one second however long it takes.
            Time.deltaTime = frameTime;
            Time.time += frameTime;
            Time.frameCount++;
            var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours)
                if (!b.started && Alive(b)) { b.started = true; Call(b, "Start"); }
            foreach (var b in behaviours)
                if (b.started && Alive(b)) Call(b, "Update");
            foreach (var c in coroutines.ToList())
            {
                if (c.done || c.resumeFrame > Time.frameCount) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
                try
                {
                    if (c.routine.MoveNext()) c.resumeFrame = Time.frameCount + 1;
                    else c.done = true;
                }
                catch (Exception e) { c.done = true; LogException(e); }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var b in behaviours)
                if (b.started && Alive(b)) Call(b, "LateUpdate");
            Physics.Triggers();
            FlushDestroyed();
            Input.EndFrame();
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                foreach (var g in objects.ToList()) Object.Destroy(g);
                FlushDestroyed();
                coroutines.Clear();
                sceneLoader?.Invoke(s);
            }
        }

        static void FlushDestroyed()
        {
            foreach (var o in destroyQueue.ToList())
            {
                if (o is GameObject g) DestroyTree(g);
                else if (o is Component c) { c.destroyed = true; c.go.components.Remove(c); }
                else o.destroyed = true;
            }
            destroyQueue.Clear();
        }

        static void DestroyTree(GameObject g)
        {
            foreach (var ch in g.transform.children.ToList()) DestroyTree(ch.gameObject);
            g.transform.parent?.children.Remove(g.transform);
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            objects.Remove(g);
        }

        /// <summary>Takes an object and its children out of the scene: a prefab, only instantiated.</summary>
        public static GameObject Prefab(GameObject g)
        {
            foreach (var ch in g.transform.children) Prefab(ch.gameObject);
            objects.Remove(g);
            return g;
        }

        /// <summary>Drops every object, coroutine and pending change: a fresh player.</summary>
        public static void Reset()
        {
            objects.Clear(); coroutines.Clear(); destroyQueue.Clear(); errors.Clear(); Physics.touching.Clear();
            pendingScene = null;
            Time.time = 0; Time.frameCount = 0;
            Input.EndFrame();
        }

        /// <summary>Instantiate: copies the object, its children and their components' field values.
        /// References inside the copied tree point at the copies.</summary>
        internal static GameObject Clone(GameObject src)
        {
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(src, null, map);
            clone.name = src.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            return clone;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            // Clone copies every field of each component, private and unserialized ones included,
            // and it shares lists and arrays that hold no reference into the copied tree with the
            // original; Unity copies only serialized fields and gives the clone its own copies of
            // them.
            var g = new GameObject(true) { name = src.name, layer = src.layer };
            g.SetActive(src.activeSelf);
            map[src] = g;
            foreach (var c in src.components)
            {
                var copy = (Component)c.ShallowCopy();
                copy.go = g;
                if (copy is MonoBehaviour mb) mb.started = false;
                g.components.Add(copy);
                map[c] = copy;
            }
            var t = (Transform)map[src.transform];
            g.tr = t;
            t.children = new List<Transform>();
            t.parentT = null;
            t.CopyLocal(src.transform);
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            objects.Add(g);
            foreach (var ch in src.transform.children) CloneTree(ch.gameObject, t, map);
            return g;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && !ReferenceEquals(o, null) && map.TryGetValue(o, out var n)) f.SetValue(c, n);
                    else if (v is Object[] arr && arr.Any(x => !ReferenceEquals(x, null) && map.ContainsKey(x)))
                    {
                        var copy = (Object[])arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (!ReferenceEquals(copy[i], null) && map.TryGetValue(copy[i], out var m)) copy[i] = m;
                        f.SetValue(c, copy);
                    }
                }
        }
    }
}
