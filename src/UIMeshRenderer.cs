/*
 * Draws a mesh asset as a UI graphic. On each rebuild it copies the mesh's vertices, both UV sets
 * and its triangles into the canvas vertex buffer.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UIMeshRenderer : Graphic
{
    [SerializeField]
    private Mesh mesh;

    protected override void UpdateMaterial()
    {
        if (IsActive())
        {
            canvasRenderer.materialCount = 1;
            canvasRenderer.SetMaterial(materialForRendering, 0);            
        }
    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();

        var verts = new List<UIVertex>();

        // The uniform scale uses the larger side, which keeps proportions: a mesh spanning −0.5 to
        // 0.5 in a 200×100 rect spans 200 units both ways, extending past the shorter side.
        Vector2 scale = Vector2.one * Mathf.Max(rectTransform.rect.width, rectTransform.rect.height);

        for (int i = 0; i < mesh.vertexCount; i++)
        {
            var vert = new UIVertex();
            vert.position = new Vector2(mesh.vertices[i].x * scale.x, mesh.vertices[i].y * scale.y);
            vert.uv0 = mesh.uv[i];
            // The mesh needs a second UV set with one entry per vertex for this indexing to
            // succeed.
            vert.uv1 = mesh.uv2[i];
            vh.AddVert(vert);            
        }

        for (int i = 0; i < mesh.triangles.Length; i += 3)
        {
            vh.AddTriangle(mesh.triangles[i], mesh.triangles[i + 1], mesh.triangles[i + 2]);
        }
    }
}
