// Plain stand-in for the Unity engine (headless): textures, sprites, materials, meshes and renderers as plain state.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Materials, meshes and renderers keep their state in plain dictionaries and arrays. The
    /// per-object accessors (MeshFilter.mesh, Renderer.material and materials) copy the shared
    /// object on first access and then set an owned flag. OnCloned clears that flag, so a cloned
    /// component makes its own copy again on its next access.
    /// </summary>
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are ignored here, so the texture holds no size or pixels; in Unity the
        /// new texture has that size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object { }

    /// <summary>Named colors, textures and texture offsets; mainTexture is "_MainTex".</summary>
    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        /// <summary>Host side: a blank material with a white "_Color".</summary>
        public Material() { colors["_Color"] = Color.white; }

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }

        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : default;
        public void SetColor(string name, Color value) => colors[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : default;
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;

        protected internal override void OnCloned()
        {
            colors = new Dictionary<string, Color>(colors);
            textures = new Dictionary<string, Texture>(textures);
            offsets = new Dictionary<string, Vector2>(offsets);
        }
    }

    /// <summary>uv is copied in and out, as Unity does.</summary>
    public class Mesh : Object
    {
        Vector2[] _uv = new Vector2[0];
        public Vector2[] uv { get => (Vector2[])_uv.Clone(); set => _uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        protected internal override void OnCloned() { _uv = (Vector2[])_uv.Clone(); }
        internal Mesh Copy() => new Mesh { name = name + " Instance", _uv = (Vector2[])_uv.Clone() };
    }

    /// <summary>mesh: the filter's own copy of the shared mesh, made on first access (an empty mesh if none).</summary>
    public class MeshFilter : Component
    {
        Mesh _mesh;
        bool owned;
        public Mesh sharedMesh { get => _mesh; set { _mesh = value; owned = false; } }
        public Mesh mesh
        {
            get
            {
                if (_mesh == null) { _mesh = new Mesh(); owned = true; }
                else if (!owned) { _mesh = _mesh.Copy(); owned = true; }
                return _mesh;
            }
            set { _mesh = value; owned = true; }
        }

        protected internal override void OnCloned() { base.OnCloned(); owned = false; }
    }

    /// <summary>material(s): the renderer's own copies of the shared materials, made on first access.</summary>
    public class Renderer : Component
    {
        bool _enabled = true;
        Material[] _materials = new Material[0];
        bool owned;

        public bool enabled { get => _enabled; set => _enabled = value; }

        public Material sharedMaterial
        {
            get => _materials.Length > 0 ? _materials[0] : null;
            set { if (_materials.Length == 0) _materials = new Material[1]; else _materials = (Material[])_materials.Clone(); _materials[0] = value; owned = false; }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])_materials.Clone();
            set { _materials = value == null ? new Material[0] : (Material[])value.Clone(); owned = false; }
        }

        public Material material
        {
            get
            {
                if (_materials.Length == 0) { _materials = new[] { new Material() }; owned = true; }
                return materials[0];
            }
            set { sharedMaterial = value; owned = true; }
        }

        public Material[] materials
        {
            get
            {
                if (!owned)
                {
                    var copy = new Material[_materials.Length];
                    for (int i = 0; i < copy.Length; i++)
                        copy[i] = _materials[i] == null ? null : new Material(_materials[i]) { name = _materials[i].name + " (Instance)" };
                    _materials = copy;
                    owned = true;
                }
                return (Material[])_materials.Clone();
            }
            set { sharedMaterials = value; owned = true; }
        }

        protected internal override void OnCloned() { base.OnCloned(); owned = false; }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }
}
