// A small scene of its own for each stand-alone camera script, as a scene would hold it: a camera
// carrying the script and, for the orbiting ones, a target box and a wall behind it.
using System;
using UnityEngine;

namespace Host
{
    public static class CameraScene
    {
        public static void Build(string script)
        {
            var type = typeof(MouseLook).Assembly.GetType(script, false, true)
                ?? throw new ArgumentException("no camera script named " + script);
            var target = new GameObject("Target", typeof(BoxCollider), typeof(MeshRenderer));
            var wall = new GameObject("Wall", typeof(BoxCollider), typeof(MeshRenderer));
            wall.transform.position = new Vector3(0, 0, -3);
            wall.GetComponent<BoxCollider>().size = new Vector3(4, 4, 0.2f);
            var cam = new GameObject("Camera", typeof(Camera)) { tag = "MainCamera" };
            cam.transform.position = new Vector3(0, 1, -5);
            var c = cam.AddComponent(type);
            var field = type.GetField("target");
            if (field != null) field.SetValue(c, target.transform);
            if (type == typeof(CameraMove)) ((CameraMove)c).pinchSpeed = 1;
        }
    }
}
