// Stand-in for the game engine's physics (UnityEngine.Collider, BoxCollider, Physics, RaycastHit,
// LayerMask): raycasts against box colliders, and trigger enters when a collider starts to
// overlap a trigger collider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal bool Live => this && enabled && gameObject.activeInHierarchy;

        /// <summary>Distance along the ray to where it enters this box, or null when it misses.</summary>
        internal float? Intersect(Vector3 origin, Vector3 direction)
        {
            var o = transform.InverseTransformPoint(origin) - center;
            var d = transform.InverseTransformPoint(origin + direction) - center - o;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (MathF.Abs(ds[i]) < 1e-9f)
                {
                    if (MathF.Abs(os[i]) > hs[i]) return null;
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            return near <= far && near >= 0 ? near : null;
        }

        internal (Vector3 min, Vector3 max) Bounds()
        {
            var min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            var max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1)));
                min = new Vector3(MathF.Min(min.x, corner.x), MathF.Min(min.y, corner.y), MathF.Min(min.z, corner.z));
                max = new Vector3(MathF.Max(max.x, corner.x), MathF.Max(max.y, corner.y), MathF.Max(max.z, corner.z));
            }
            return (min, max);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int mask) => new LayerMask { value = mask };
    }

    public static class Physics
    {
        internal static readonly HashSet<(BoxCollider, BoxCollider)> overlaps = new HashSet<(BoxCollider, BoxCollider)>();

        private static IEnumerable<BoxCollider> Colliders => Engine.Components.OfType<BoxCollider>().Where(c => c.Live);

        /// <summary>The nearest box on the masked layers that the ray enters within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            direction = direction.normalized;
            foreach (var box in Colliders.Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                // Only BoxColliders take part here; Unity's Physics.Raycast tests colliders of
                // every shape.
                if (box.Intersect(origin, direction) is float t && t <= maxDistance && (hitInfo.collider == null || t < hitInfo.distance))
                    hitInfo = new RaycastHit { point = origin + direction * t, distance = t, collider = box };
            }
            return hitInfo.collider != null;
        }

        /// <summary>Sends OnTriggerEnter to both objects when a collider starts to overlap a trigger.</summary>
        internal static void StepTriggers()
        {
            var boxes = Colliders.Select(c => (box: c, bounds: c.Bounds())).ToList();
            foreach (var trigger in boxes.Where(b => b.box.isTrigger))
            {
                foreach (var other in boxes.Where(b => b.box.gameObject != trigger.box.gameObject))
                {
                    // Overlap is tested on world-space axis-aligned bounds of the eight corners,
                    // so a rotated box counts as touching across its whole bounding box; Unity
                    // tests the real shapes and also needs a Rigidbody on one of the two objects.
                    bool touching = trigger.bounds.min.x <= other.bounds.max.x && other.bounds.min.x <= trigger.bounds.max.x &&
                                    trigger.bounds.min.y <= other.bounds.max.y && other.bounds.min.y <= trigger.bounds.max.y &&
                                    trigger.bounds.min.z <= other.bounds.max.z && other.bounds.min.z <= trigger.bounds.max.z;
                    if (!touching)
                    {
                        overlaps.Remove((trigger.box, other.box));
                    }
                    else if (overlaps.Add((trigger.box, other.box)))
                    {
                        // Only OnTriggerEnter is sent; Unity also sends OnTriggerStay while the
                        // overlap lasts and OnTriggerExit when it ends.
                        trigger.box.gameObject.SendMessage("OnTriggerEnter", other.box);
                        other.box.gameObject.SendMessage("OnTriggerEnter", trigger.box);
                    }
                }
            }
        }
    }
}
