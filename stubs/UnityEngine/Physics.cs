// Stand-in for the Unity engine (not Unity's code): colliders and rays. Only enabled BoxColliders on
// active scene objects are hit, as axis-aligned boxes (world position, world scale); nothing else collides.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

        // Nearest box the ray enters within maxDistance. Like Unity, a box the ray starts inside is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            if (dir.x == 0 && dir.y == 0 && dir.z == 0) return false;
            float best = float.PositiveInfinity;
            foreach (GameObject go in World.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is not BoxCollider box || !box.enabled) continue;
                    Vector3 center = go.transform.position, scale = go.transform.lossyScale;
                    Vector3 half = new Vector3(Math.Abs(scale.x) / 2, Math.Abs(scale.y) / 2, Math.Abs(scale.z) / 2);
                    if (Enter(origin, dir, center - half, center + half, out float t) && t <= maxDistance && t < best)
                    {
                        best = t;
                        hitInfo.collider = box;
                    }
                }
            }
            return hitInfo.collider is not null;
        }

        // Slab test: distance at which the ray enters the box; false if it misses or starts inside.
        static bool Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float tEnter)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            tEnter = 0;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (ds[i] == 0)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) return false;
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                near = Math.Max(near, t1);
                far = Math.Min(far, t2);
            }
            if (near > far || far < 0 || near < 0) return false;
            tEnter = near;
            return true;
        }
    }
}
