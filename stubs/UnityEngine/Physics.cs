// Plain stand-in of the Unity engine: the engine is a host program and is not rebuilt; it renders nothing.
using System.Collections.Generic;
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point, normal; public float distance; public Collider collider; public Vector2 textureCoord;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        internal virtual Bounds LocalBounds() { return new Bounds(); }
        public Bounds bounds { get { return World(transform, LocalBounds()); } }
        internal static Bounds World(Transform t, Bounds b)
        {
            Matrix4x4 m = t.localToWorldMatrix; Vector3 mn = b.min, mx = b.max; Bounds w = new Bounds(m.MultiplyPoint(mn), Vector3.zero);
            for (int i = 0; i < 8; i++) w.Encapsulate(m.MultiplyPoint(new Vector3((i & 1) == 0 ? mn.x : mx.x, (i & 2) == 0 ? mn.y : mx.y, (i & 4) == 0 ? mn.z : mx.z)));
            return w;
        }
        public bool Raycast(Ray r, out RaycastHit hit, float max)
        {
            hit = new RaycastHit(); float d;
            // Hits are tested against the axis-aligned world bounds, and the normal is the
            // reversed ray direction, unlike Unity, which tests the collider's true shape and
            // gives the surface normal.
            if (!enabled || !bounds.IntersectRay(r, out d) || d > max) return false;
            hit.distance = d; hit.point = r.GetPoint(d); hit.normal = -r.direction; hit.collider = this;
            Bounds lb = LocalBounds(); Vector3 lp = transform.InverseTransformPoint(hit.point);
            hit.textureCoord = new Vector2(lb.size.x > 0 ? (lp.x - lb.min.x) / lb.size.x : 0f, lb.size.y > 0 ? (lp.y - lb.min.y) / lb.size.y : 0f); return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Bounds LocalBounds() { return new Bounds(center, size); }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        internal override Bounds LocalBounds()
        {
            Mesh m = sharedMesh; if (m == null) { MeshFilter f = GetComponent<MeshFilter>(); if (f != null) m = f.sharedMesh; }
            return m != null ? m.bounds : new Bounds();
        }
    }

    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray r, float max = float.PositiveInfinity, int mask = -1)
        {
            List<RaycastHit> l = new List<RaycastHit>();
            foreach (GameObject g in Engine.objects.ToArray())
            {
                if (!g.activeInHierarchy || (mask & (1 << g.layer)) == 0) continue;
                foreach (Collider c in g.GetComponents<Collider>()) { RaycastHit h; if (c.Raycast(r, out h, max)) l.Add(h); }
            }
            // Hits come back sorted nearest first, unlike Unity's RaycastAll, whose order is not
            // defined.
            l.Sort((a, b) => a.distance.CompareTo(b.distance));
            return l.ToArray();
        }
        public static bool Raycast(Ray r, out RaycastHit hit, float max = float.PositiveInfinity, int mask = -1)
        {
            RaycastHit[] a = RaycastAll(r, max, mask); hit = a.Length > 0 ? a[0] : new RaycastHit(); return a.Length > 0;
        }
        public static bool Raycast(Ray r, float max = float.PositiveInfinity, int mask = -1) { RaycastHit h; return Raycast(r, out h, max, mask); }
    }
}
