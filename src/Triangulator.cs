/*
 * Splits a simple polygon, given as ordered 2D points, into triangles by ear clipping and returns
 * their vertex indices in groups of three. The sign of the shoelace area from Area fixes a
 * counter-clockwise working order; Snip accepts a corner as an ear when it turns left and no other
 * remaining point lies inside it, and each ear's middle vertex is then removed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Triangulator
{
    private List<Vector2> m_points = new List<Vector2>();

    public Triangulator(Vector2[] points)
    {
        m_points = new List<Vector2>(points);
    }

    public int[] Triangulate()
    {
        // result
        List<int> indices = new List<int>();

        int n = m_points.Count;
        // Fewer than three points give an empty index array.
        if (n < 3)
            return indices.ToArray();

        int[] v = new int[n];
        // A negative area means clockwise input, so the index list is walked backwards to get
        // counter-clockwise order.
        if (Area() > 0)
        {
            for (int i = 0; i < n; i++)
                v[i] = i;
        }
        else
        {
            for (int i = 0; i < n; i++)
                v[i] = (n - 1) - i;
        }

        int nv = n;
        // Attempt budget: if 2 * nv corners in a row are not ears, the polygon is degenerate and
        // the triangles found so far are returned.
        int count = 2 * nv;

        for (int m = 0, v_ = nv - 1; nv > 2;)
        {
            // if not a triangle, move to next points
            // once triangle's found, split/take triangle away from the 
            // points, add indices!
            // continue until theres no triangle left in the set of points
            if ((count--) <= 0)
            {
                indices.Reverse();
                return indices.ToArray();
            }

            // u, v_ and w are three consecutive positions in v, wrapping to 0 past nv - 1.
            int u = v_;
            if (nv <= u)
                u = 0;
            v_ = u + 1;
            if (nv <= v_)
                v_ = 0;
            int w = v_ + 1;
            if (nv <= w)
                w = 0;

            // if its a triangle...
            // (if its not a triangle, move to next points):
            if (Snip(u, v_, w, nv, v))
            {
                int a, b, c, s, t;
                a = v[u];
                b = v[v_];
                c = v[w];

                // add triangle
                indices.Add(a);
                indices.Add(b);
                indices.Add(c);
                m++;

                // Shifts later entries down to drop the ear's middle vertex; a unit square gives
                // triangles (3,0,1) then (1,2,3), returned as 3,2,1,1,0,3.
                for (s = v_, t = v_ + 1; t < nv; s++, t++)
                {
                    v[s] = v[t];
                }
                nv--;

                count = 2 * nv;
            }
        }

        // Reversing the whole list reverses each triple too, flipping every triangle's winding.
        indices.Reverse();
        return indices.ToArray();
    }

    private float Area()
    {
        int n = m_points.Count;
        float A = 0.0f;
        for (int p = n - 1, q = 0; q < n; p = q++)
        {
            Vector2 pval = m_points[p];
            Vector2 qval = m_points[q];
            A += pval.x * qval.y - qval.x * pval.y;
        }
        return (A * 0.5f);
    }

    private bool Snip(int u, int v, int w, int n, int[] V)
    {
        int p;
        Vector2 A = m_points[V[u]];
        Vector2 B = m_points[V[v]];
        Vector2 C = m_points[V[w]];

        // A cross product that is not positive means a reflex or collinear corner, which cannot be
        // an ear.
        if (Mathf.Epsilon > (((B.x - A.x) * (C.y - A.y)) - ((B.y - A.y) * (C.x - A.x))))
            return false;

        for (p = 0; p < n; p++)
        {
            if ((p == u) || (p == v) || (p == w))
                continue;

            Vector2 P = m_points[V[p]];
            if (InsideTriangle(A, B, C, P))
                return false;
        }

        return true;
    }
    
    private bool InsideTriangle(Vector2 A, Vector2 B, Vector2 C, Vector2 P)
    {
        float ax, ay, bx, by, cx, cy, apx, apy, bpx, bpy, cpx, cpy;
        float cCROSSap, bCROSScp, aCROSSbp;

        ax = C.x - B.x; ay = C.y - B.y;
        bx = A.x - C.x; by = A.y - C.y;
        cx = B.x - A.x; cy = B.y - A.y;
        apx = P.x - A.x; apy = P.y - A.y;
        bpx = P.x - B.x; bpy = P.y - B.y;
        cpx = P.x - C.x; cpy = P.y - C.y;

        aCROSSbp = ax * bpy - ay * bpx;
        cCROSSap = cx * apy - cy * apx;
        bCROSScp = bx * cpy - by * cpx;

        // For a counter-clockwise triangle, P is inside or on an edge when it lies left of or on
        // all three edges.
        return ((aCROSSbp >= 0.0f) && (bCROSScp >= 0.0f) && (cCROSSap >= 0.0f));
    }
}
