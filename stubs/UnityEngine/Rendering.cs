// Stand-in for Unity's rendering types (renderers, materials, sprites, cameras): data holders only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { floats.TryGetValue(name, out float v); return v; }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { colors.TryGetValue(name, out Color v); return v; }
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        [NonSerialized] Material[] mats;
        public Material[] materials { get { return mats ??= new[] { new Material() }; } set { mats = value; } }
        public Material material { get { return materials[0]; } set { materials[0] = value; } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    var cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }
        /// <summary>
        /// Returns the position unchanged, while Unity converts it from screen space through the
        /// camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}
