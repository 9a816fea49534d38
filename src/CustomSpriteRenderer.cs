/*
 * Builds a mesh from the assigned sprite's own outline at wake-up and gives it to the sibling
 * MeshFilter, so the sprite draws through a MeshRenderer. Awake runs Init, which fetches both
 * components before InitMesh uses meshFilter, and OnDestroy frees that mesh.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class CustomSpriteRenderer : MonoBehaviour
{

    public Sprite      sprite;
    public Sprite      reflectionSprite;
    [Range(0.0f,1.0f)]
    public float       reflectionPower;

    [SerializeField, HideInInspector]
    public MeshFilter meshFilter;
    
    [SerializeField, HideInInspector]
    MeshRenderer               renderer;
    MaterialPropertyBlock mpb;

    const string MAIN_TEX_SHADER_NAME = "_MainTex";
    static readonly int MAIN_TEX_SHADER_ID = Shader.PropertyToID(MAIN_TEX_SHADER_NAME);

    const string REFLECTION_MAP_SHADER_NAME = "_ReflectionMap";
    static readonly int REFLECTION_MAP_SHADER_ID = Shader.PropertyToID(REFLECTION_MAP_SHADER_NAME);
    
    const string REFLECTION_POWER_SHADER_NAME = "_ReflectionPower";
    static readonly int REFLECTION_POWER_SHADER_ID = Shader.PropertyToID(REFLECTION_POWER_SHADER_NAME);

    void Awake()
    {
        Init(true);
    }

    void Init(bool useAtlasData)
    {
        renderer = GetComponent<MeshRenderer>();
        meshFilter = GetComponent<MeshFilter>();

        InitMesh();

    }

    void InitMesh()
    {
        var mesh = new Mesh();
        // The sprite must be set before Awake runs, since every step below reads it.
        mesh.name = sprite.name;
        var verts = new Vector3[sprite.vertices.Length];
        for (var i = 0; i < sprite.vertices.Length; i++)
        {
            // Sprite vertices are 2D, so z is fixed at 0 and the mesh lies flat in the local XY
            // plane.
            verts[i] = new Vector3(sprite.vertices[i].x, sprite.vertices[i].y, 0);
        }

        mesh.vertices = verts;

        mesh.triangles = new int[sprite.triangles.Length];
        var tris = new int[sprite.triangles.Length];
        for (var i = 0; i < sprite.triangles.Length; i++)
        {
            tris[i] = sprite.triangles[i];
        }

        // All triangles go into submesh 0, the one the renderer's first material draws.
        mesh.SetTriangles(tris, 0, true);
        // The UVs come from the same sprite as the vertices, so there is one UV for each vertex.
        mesh.uv = sprite.uv;

        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
        
        meshFilter.mesh = mesh;
    }

    void OnDestroy()
    {
        // The mesh made in InitMesh belongs to this renderer alone.
        Destroy(meshFilter.mesh);
    }
}
