// Plain stand-in for the Unity engine's API: rendering types keep the values set on them, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1;
            return id;
        }
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        [NonSerialized] private readonly Dictionary<int, object> props = new Dictionary<int, object>();
        public Shader shader;
        private Material() { }
        public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
        public Material(Material source) { shader = source.shader; name = source.name; foreach (var p in source.props) props[p.Key] = p.Value; }
        T Get<T>(int id) => props.TryGetValue(id, out var v) && v is T t ? t : default;
        public void SetFloat(int id, float value) => props[id] = value;
        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public float GetFloat(int id) => Get<float>(id);
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public void SetColor(int id, Color value) => props[id] = value;
        public void SetColor(string name, Color value) => SetColor(Shader.PropertyToID(name), value);
        public Color GetColor(int id) => Get<Color>(id);
        public Color GetColor(string name) => GetColor(Shader.PropertyToID(name));
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
    }

    public sealed class MaterialPropertyBlock
    {
        private readonly Dictionary<int, object> props = new Dictionary<int, object>();
        public void SetFloat(int id, float value) => props[id] = value;
        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public float GetFloat(int id) => props.TryGetValue(id, out var v) && v is float f ? f : 0;
        public void SetColor(string name, Color value) => props[Shader.PropertyToID(name)] = value;
        public void Clear() => props.Clear();
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class RenderTexture : Texture
    {
        // Host/tests: true after Release until created again.
        public bool IsReleased { get; private set; }
        private RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public bool Create() { IsReleased = false; return true; }
        public void Release() => IsReleased = true;
    }

    public sealed class Sprite : Object
    {
        public Vector2[] vertices { get; set; } = new Vector2[0];
        public ushort[] triangles { get; set; } = new ushort[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        // Placeholder art: a unit quad with a name.
        public static Sprite Create(string name) => new Sprite
        {
            name = name,
            vertices = new[] { new Vector2(-0.5f, -0.5f), new Vector2(-0.5f, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(0.5f, -0.5f) },
            triangles = new ushort[] { 0, 1, 2, 2, 3, 0 },
            uv = new[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) },
        };
    }

    public sealed class Mesh : Object
    {
        private int[] m_Triangles = new int[0];
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector2[] uv2 { get; set; } = new Vector2[0];
        public int[] triangles { get => m_Triangles; set => m_Triangles = value ?? new int[0]; }
        public int vertexCount => vertices.Length;
        public void SetTriangles(int[] triangles, int submesh, bool calculateBounds = true) => m_Triangles = triangles;
        public void RecalculateBounds() { }
        public void RecalculateNormals() { }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] m_Positions = new Vector3[2];
        public int positionCount { get => m_Positions.Length; set => Array.Resize(ref m_Positions, value); }
        public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
        public Vector3 GetPosition(int index) => m_Positions[index];
    }

    public sealed class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5;
        public Color startColor { get; set; } = Color.white;
        public void Clear() { }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Clear() { }
    }

    public sealed class Animator : Behaviour
    {
        [NonSerialized] private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        // Host/tests: the last trigger set.
        public string LastTrigger { get; private set; }
        public void SetTrigger(string name) { LastTrigger = name; parameters[name] = true; }
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0;
    }

    public sealed class Camera : Behaviour
    {
        public static Camera main => FindObjectOfType<Camera>();
        public float orthographicSize { get; set; } = 5;
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
        public Vector3 WorldToScreenPoint(Vector3 p) => p;
    }

    public sealed class CanvasRenderer : Component
    {
        private Material[] m_Materials = new Material[0];
        public int materialCount { get => m_Materials.Length; set => Array.Resize(ref m_Materials, value); }
        public void SetMaterial(Material material, int index) => m_Materials[index] = material;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }
}
