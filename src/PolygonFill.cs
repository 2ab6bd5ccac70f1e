/*
 * Builds a flat mesh for its MeshFilter from the points of the PolygonCollider2D on the same
 * object, triangulated with Triangulator. Awake caches the collider, filter and renderer and
 * creates one mesh that Draw clears and refills on every call, so Draw must not run before Awake.
 * EditorDraw does the same work with fresh lookups and a new mesh each time, using the collider
 * points as UVs.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class PolygonFill : MonoBehaviour
{
    private MeshRenderer meshRend;

    private Mesh mesh;

    public float TopUV;
    public float BottomUV;

    PolygonCollider2D pc2;

    MeshFilter mf;
    MeshRenderer mr;

    void Awake()
    {
        pc2 = gameObject.GetComponent<PolygonCollider2D>();
        mf = GetComponent<MeshFilter>();
        mr = GetComponent<MeshRenderer>();
        mesh = new Mesh();
    }

    void Start()
    {
        Draw();
        meshRend = GetComponent<MeshRenderer>();
    }

    void Update()
    {
        
    }

    public void ForceMaterial(Material m)
    {
        mr.sharedMaterial = m;
    }

    public void Draw()
    {
        int totalPointCount = 0;

        totalPointCount = pc2.GetTotalPointCount();

        // Clearing first keeps the old triangle list from indexing past a shorter new vertex
        // array.
        mesh.Clear();

        Vector2[] points = pc2.points;
        Vector3[] vert = new Vector3[totalPointCount];
        // Fixed UVs for a four-corner polygon: the first two vertices get V = TopUV, the last two
        // BottomUV, with U 0 then 1.
        Vector2[] uvs = new Vector2[]
        {
            new Vector2(0, TopUV), new Vector2(1, TopUV), 
            new Vector2(0, BottomUV), new Vector2(1, BottomUV)
        };

        for (int i = 0; i < totalPointCount; i++)
        {
            Vector2 point = points[i];
            // Collider points are local, so each becomes a vertex at z 0 with the same index the
            // triangulator returns.
            vert[i] = new Vector3(point.x, point.y, 0);
        }

        Triangulator Tr = new Triangulator(points);
        int[] indices = Tr.Triangulate();

        mesh.vertices = vert;
        mesh.triangles = indices;
        mesh.uv = uvs;
        mf.mesh = mesh;
    }

    public void EditorDraw()
    {
        int totalPointCount = 0;
        PolygonCollider2D polyCol = gameObject.GetComponent<PolygonCollider2D>();

        totalPointCount = polyCol.GetTotalPointCount();

        MeshFilter mf = GetComponent<MeshFilter>();
        Mesh mesh = new Mesh();

        Vector2[] points = polyCol.points;
        Vector3[] vert = new Vector3[totalPointCount];
        Vector2[] uvs = points;

        for (int i = 0; i < totalPointCount; i++)
        {
            Vector2 point = points[i];
            vert[i] = new Vector3(point.x, point.y, 0);
        }
        
        Triangulator Tr = new Triangulator(points);
        int[] indices = Tr.Triangulate();

        mesh.vertices = vert;
        mesh.triangles = indices;
        mesh.uv = uvs;
        mf.mesh = mesh;

        MeshRenderer mr = GetComponent<MeshRenderer>();
    }
}
