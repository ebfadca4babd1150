// Stand-in for the Unity engine (UnityEngine): cameras, renderers, meshes, materials and sprites.
// Nothing is drawn; art is a named placeholder. Only the members the game's scripts call. Not Unity's code.
using System;

namespace UnityEngine
{
    /// <summary>Art placeholders: only a name.</summary>
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }
    public class Texture : Object { public Texture(string name) { this.name = name; } }
    public class Mesh : Object { public Mesh(string name) { this.name = name; } }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Renderer : Component
    {
        Material shared;
        bool instanced;
        public Material sharedMaterial { get => shared; set { shared = value; instanced = false; } }
        /// <summary>Reading it makes the renderer's own copy (under the same name).</summary>
        public Material material
        {
            get
            {
                if (!instanced && shared != null) { shared = new Material(shared); instanced = true; }
                return shared;
            }
            set { shared = value; instanced = false; }
        }
        /// <summary>The world box of the object's box collider (a unit cube without one).</summary>
        public Bounds bounds
        {
            get
            {
                var box = GetComponent<BoxCollider>();
                return box != null ? box.WorldBounds() : new Bounds(transform.position, transform.lossyScale);
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component { public Mesh mesh; }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The first enabled, active camera on an object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (var g in Engine.objects)
                {
                    var c = g.GetComponent<Camera>();
                    if (c != null && g.tag == "MainCamera" && c.isActiveAndEnabled) return c;
                }
                return null;
            }
        }

        public int pixelWidth => (int)(rect.width * Screen.width);
        public int pixelHeight => (int)(rect.height * Screen.height);

        /// <summary>A ray from the camera through a screen point, inside the camera's viewport rect.</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            float px = rect.x * Screen.width, py = rect.y * Screen.height;
            float w = rect.width * Screen.width, h = rect.height * Screen.height;
            float nx = (p.x - px) / w * 2 - 1, ny = (p.y - py) / h * 2 - 1;
            float t = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            var dir = transform.rotation * new Vector3(nx * t * w / h, ny * t, 1);
            dir.Normalize();
            return new Ray(transform.position, dir);
        }
    }
}
