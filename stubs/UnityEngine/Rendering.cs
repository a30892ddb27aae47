// Stand-in for UnityEngine's rendering types (Unity is not available here): nothing is drawn; textures,
// materials, renderers, particle systems, animators and cameras hold their state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Keeps the bytes; a PNG's size is read from its header. Always true.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            }
            return true;
        }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;

        public Material() { }
        public Material(Material source) { name = source.name; mainTexture = source.mainTexture; color = source.color; }
    }

    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        bool instanced;

        public bool enabled { get; set; } = true;

        /// <summary>This renderer's own copies of its materials (made on first use, as Unity does).</summary>
        public Material[] materials
        {
            get { Instance(); return (Material[])shared.Clone(); }
            set { shared = (Material[])value.Clone(); instanced = true; }
        }

        public Material material
        {
            get { Instance(); return shared.Length > 0 ? shared[0] : null; }
            set { shared = new[] { value }; instanced = true; }
        }

        void Instance()
        {
            if (instanced) return;
            instanced = true;
            for (int i = 0; i < shared.Length; i++)
                if (shared[i] != null) shared[i] = new Material(shared[i]) { name = shared[i].name + " (Instance)" };
        }

        internal override void OnCloned() { instanced = false; }
    }

    public class MeshRenderer : Renderer { }

    /// <summary>A renderer effect: nothing is drawn here.</summary>
    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) { parameters[name] = value; }

        internal override void OnCloned()
        {
            parameters = new Dictionary<string, object>(parameters);
        }
    }

    /// <summary>Screen mapping (not a projection): screen = (x * 10 + width / 2, y * 10 + height / 2, z).</summary>
    public class Camera : Behaviour
    {
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public float orthographicSize { get; set; } = 5f;

        /// <summary>The first active, enabled camera on an object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x * 10f + Screen.width / 2f, position.y * 10f + Screen.height / 2f, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3((position.x - Screen.width / 2f) / 10f, (position.y - Screen.height / 2f) / 10f, position.z);
        }
    }
}
