// Stand-in for Unity's physics: box colliders as axis-aligned boxes in world space, trigger messages
// each frame before Update, raycasts against the same boxes, and gravity for bodies that aren't kinematic.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        internal bool live => enabled && !destroyed && gameObject.activeInHierarchy;
        internal abstract (Vector3 min, Vector3 max) Bounds();

        internal Rigidbody body
        {
            get
            {
                for (var t = transform; t; t = t.parent) if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box's eight corners are turned into world space and wrapped in an axis-aligned box,
        /// so a rotated box covers a larger region than Unity's oriented box collider.
        /// </summary>
        internal override (Vector3 min, Vector3 max) Bounds()
        {
            Vector3 min = Vector3.one * float.MaxValue, max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f);
                var p = transform.TransformPoint(center + Vector3.Scale(size, corner));
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
            return (min, max);
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        internal Vector3 velocity;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<T> Live<T>() => Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();

        internal static void Simulate(float dt)
        {
            foreach (var body in Live<Rigidbody>().Where(b => !b.isKinematic && b.useGravity))
            {
                body.velocity.y -= 9.81f * dt;
                body.transform.position += body.velocity * dt;
            }
            var boxes = Live<Collider>().Where(c => c.enabled).Select(c => (c, bounds: c.Bounds(), body: c.body)).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var (a, b) = (boxes[i], boxes[j]);
                    // Every overlapping pair with a Rigidbody above either collider gets trigger
                    // messages, since no collider here is solid; Unity sends OnTrigger messages
                    // only when one of the two is a trigger.
                    if (!(a.body || b.body) || !Overlap(a.bounds, b.bounds)) continue;
                    now.Add((a.c, b.c));
                    Send(a.c, b.c, touching.Contains((a.c, b.c)) ? "OnTriggerStay" : "OnTriggerEnter");
                }
            foreach (var (a, b) in touching) if (!now.Contains((a, b))) Send(a, b, "OnTriggerExit");
            touching = now;
        }

        // Both objects get the message, while both colliders are still enabled on active objects.
        static void Send(Collider a, Collider b, string message)
        {
            foreach (var (to, other) in new[] { (a, b), (b, a) })
                foreach (var c in to.gameObject.components.ToArray())
                    if (a.live && b.live && c.awoken) Host.Call(c, message, other);
        }

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;

        // The nearest box along the ray, skipping any box that holds the origin.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float best = maxDistance;
            foreach (var c in Live<Collider>().Where(c => c.enabled))
            {
                var (min, max) = c.Bounds();
                float near = 0, far = best;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(direction[i]) < 1e-6f)
                    {
                        if (origin[i] < min[i] || origin[i] > max[i]) near = float.MaxValue;
                        continue;
                    }
                    float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                bool inside = Overlap((origin, origin), (min, max));
                if (near <= far && !inside)
                {
                    best = near;
                    hitInfo.transform = c.transform;
                }
            }
            return hitInfo.transform;
        }
    }
}
