/*
 * Checks that DrawInEdit builds the same mesh from a segment's polygon collider both through
 * EditorDraw and through Draw: the four outline points become the vertices in order, and two
 * triangles use every corner.
 */
using UnityEngine;
using Xunit;

public class EditorTests
{
    [Fact]
    public void EditorRedrawRebuildsTheSegmentMeshFromItsCollider()
    {
        using (new Session())
        {
            // A four-point outline, so any triangulation of it gives two triangles, six indices,
            // which together use each index 0 to 3.
            var points = new[] { new Vector2(0, -3), new Vector2(1, -3), new Vector2(1, 0.5f), new Vector2(0, 0) };
            var segment = new GameObject("Segment", typeof(PolygonCollider2D), typeof(MeshFilter), typeof(MeshRenderer),
                typeof(PolygonFill), typeof(Segment), typeof(DrawInEdit));
            segment.GetComponent<PolygonCollider2D>().points = points;
            var draw = segment.GetComponent<DrawInEdit>();

            draw.EditorDraw();
            Mesh edited = segment.GetComponent<MeshFilter>().mesh;
            draw.Draw();
            Mesh drawn = segment.GetComponent<MeshFilter>().mesh;

            foreach (Mesh mesh in new[] { edited, drawn })
            {
                Assert.Equal(4, mesh.vertices.Length);
                for (int i = 0; i < 4; i++) Assert.Equal((Vector3)points[i], mesh.vertices[i]);
                Assert.Equal(6, mesh.triangles.Length);
                Assert.Equal(new[] { 0, 1, 2, 3 }, new System.Collections.Generic.SortedSet<int>(mesh.triangles));
            }
        }
    }
}
