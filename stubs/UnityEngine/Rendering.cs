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
    }

    public class Material : Object
    {
        [NonSerialized] private readonly Dictionary<int, float> props = new Dictionary<int, float>();
        internal Material() { }
        public void SetFloat(int id, float value) => props[id] = value;
        public float GetFloat(string name) => props.TryGetValue(Shader.PropertyToID(name), out var v) ? v : 0;
    }

    public sealed class MaterialPropertyBlock { }

    public class RenderTexture : Object
    {
        // Host/tests: true after Release.
        public bool IsReleased { get; private set; }
        /// <summary>
        /// The width, height and depth are ignored here, while Unity's RenderTexture keeps them as
        /// its size and depth buffer.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { }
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
        /// <summary>
        /// The submesh is ignored here, while Unity sets the triangles of that submesh only.
        /// </summary>
        public void SetTriangles(int[] triangles, int submesh, bool calculateBounds = true) => m_Triangles = triangles;
        public void RecalculateBounds() { }
        public void RecalculateNormals() { }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class LineRenderer : Renderer
    {
        private readonly Vector3[] m_Positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
    }

    public sealed class TrailRenderer : Renderer
    {
        public Color startColor { get; set; } = Color.white;
        public void Clear() { }
    }

    public sealed class ParticleSystem : Component { }

    public sealed class Animator : Behaviour
    {
        // Host/tests: the last trigger set.
        public string LastTrigger { get; private set; }
        public void SetTrigger(string name) => LastTrigger = name;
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
    }
}
