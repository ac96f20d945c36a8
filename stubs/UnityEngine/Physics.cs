// Stand-in for the Unity engine (not Unity): 2D box colliders and ray casts against their bounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        /// <summary>The world box around the transformed corners; no depth.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 lo = new Vector3(float.MaxValue, float.MaxValue), hi = new Vector3(float.MinValue, float.MinValue);
                foreach (var (sx, sy) in new[] { (-1, -1), (-1, 1), (1, -1), (1, 1) })
                {
                    Vector3 p = transform.TransformPoint(new Vector3(sx * size.x / 2, sy * size.y / 2));
                    lo = Vector3.Min(lo, p);
                    hi = Vector3.Max(hi, p);
                }
                Vector3 center = (lo + hi) * 0.5f;
                center.z = transform.position.z;
                return new Bounds(center, new Vector3(hi.x - lo.x, hi.y - lo.y, 0));
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public Transform transform => collider == null ? null : collider.transform;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static int NameToLayer(string name) => Array.IndexOf(PlayerLoop.Layers, name);
        public static int GetMask(params string[] names) => names.Select(NameToLayer).Where(i => i >= 0).Aggregate(0, (m, i) => m | 1 << i);
    }

    public static class Physics2D
    {
        /// <summary>The enabled colliders of active objects on the mask's layers that the segment meets, nearest first.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            Vector2 d = len == 0 ? Vector2.zero : direction * (1 / len);
            var hits = new List<RaycastHit2D>();
            foreach (GameObject g in PlayerLoop.AllObjects().Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0))
            {
                foreach (Collider2D c in g.components.OfType<Collider2D>().Where(c => c.enabled))
                {
                    // Only the collider's axis-aligned world bounds are tested, so a rotated box
                    // is also hit in the corners of its bounding box, unlike Unity, which tests
                    // the box's actual shape.
                    if (Enter(c.bounds, origin, d, distance) is float t) { hits.Add(new RaycastHit2D { collider = c, distance = t }); }
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
        static float? Enter(Bounds b, Vector2 o, Vector2 d, float distance)
        {
            float lo = 0, hi = distance;
            float[] os = { o.x, o.y }, ds = { d.x, d.y }, mins = { b.min.x, b.min.y }, maxs = { b.max.x, b.max.y };
            for (int i = 0; i < 2; i++)
            {
                if (ds[i] == 0)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) { return null; }
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                lo = Math.Max(lo, Math.Min(t1, t2));
                hi = Math.Min(hi, Math.Max(t1, t2));
            }
            return lo <= hi ? lo : null;
        }
    }
}
