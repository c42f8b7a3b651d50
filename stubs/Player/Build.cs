// Helpers for the host's scene and prefab set-ups: objects with their components and field values, blank
// placeholder art, labels and buttons.
using System;
using UnityEngine;

namespace Player
{
    static class Build
    {
        public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
        {
            var g = new GameObject(name);
            if (parent != null) g.transform.parent = parent.transform;
            g.transform.localPosition = new Vector3(x, y, 0);
            return g;
        }

        public static T With<T>(this GameObject g, Action<T> init = null) where T : Component
        {
            var c = g.GetComponent<T>() ?? g.AddComponent<T>();
            init?.Invoke(c);
            return c;
        }

        public static GameObject Add<T>(this GameObject g, Action<T> init = null) where T : Component { g.With(init); return g; }

        public static UILabel Label(GameObject parent, string name, string text = "", float x = 0, float y = 0)
        {
            return Obj(name, parent, x, y).With<UILabel>(l => l.text = text);
        }

        /// <summary>A tappable object: a box collider, and a UIButtonMessage that sends function to target.</summary>
        public static GameObject Button(GameObject parent, string name, GameObject target, string function, string text = null, float x = 0, float y = 0, float w = 200, float h = 80)
        {
            var b = Obj(name, parent, x, y).Add<BoxCollider>(c => c.size = new Vector3(w, h, 1));
            if (function != null) b.Add<UIButtonMessage>(m => { m.target = target; m.functionName = function; });
            if (text != null) Label(b, "Label", text);
            return b;
        }

        public static Texture2D Art(string name) { return (Texture2D)Placeholder.Make(typeof(Texture2D), name); }

        public static GameObject Camera(string name = "Main Camera", float size = 360)
        {
            var g = Obj(name);
            g.tag = "MainCamera";
            g.With<Camera>(c => c.orthographicSize = size);
            return g;
        }
    }
}
