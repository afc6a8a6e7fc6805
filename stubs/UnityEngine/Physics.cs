// Stand-in for the Unity engine, written for this game: plain rigidbodies, axis-aligned box
// colliders with trigger messages, and raycasts. There is no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float drag;
        public float mass = 1f;
        internal Vector3? target;

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void MovePosition(Vector3 position) => target = position;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += mode == ForceMode.Impulse ? force / mass : force * Time.fixedDeltaTime / mass;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    /// <summary>2D colliders live on X and Y.</summary>
    public class Collider2D : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector3 offset;
        public Vector3 size = new Vector3(1, 1, 0);
    }

    public static class Physics
    {
        static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();

        internal static void Clear() => touching.Clear();

        static bool Live(Component c) => c && c.gameObject.activeInHierarchy && c.gameObject.inScene &&
            (c is Collider c3 ? c3.enabled : ((Collider2D)c).enabled);

        static (Vector3 min, Vector3 max) Box(Component c)
        {
            if (c is BoxCollider b) return (c.transform.position + b.center - b.size / 2, c.transform.position + b.center + b.size / 2);
            var b2 = (BoxCollider2D)c;
            var centre = c.transform.position + b2.offset;
            return (centre - b2.size / 2 - new Vector3(0, 0, 1e6f), centre + b2.size / 2 + new Vector3(0, 0, 1e6f));
        }

        static bool Overlap(Component a, Component b)
        {
            var (amin, amax) = Box(a);
            var (bmin, bmax) = Box(b);
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        static bool Trigger(Component c) => c is Collider c3 ? c3.isTrigger : ((Collider2D)c).isTrigger;

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (var rb in Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null).ToList())
            {
                if (rb.target.HasValue) rb.position = rb.target.Value;
                rb.target = null;
                if (rb.isKinematic) continue;
                // No gravity is added to velocity, unlike Unity, where a non-kinematic rigidbody
                // falls by default.
                rb.position += rb.velocity * dt;
                rb.velocity *= Math.Max(0f, 1f - rb.drag * dt);
            }

            var colliders = Engine.objects.SelectMany(g => g.components.Where(c => c is Collider || c is Collider2D)).Where(Live).ToList();
            var now = new HashSet<(Component, Component)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Component a = colliders[i], b = colliders[j];
                    // No Rigidbody is needed on either object, unlike Unity, which sends trigger
                    // messages only when at least one of the pair has one.
                    if ((Trigger(a) || Trigger(b)) && a.gameObject != b.gameObject && (a is Collider) == (b is Collider) && Overlap(a, b)) now.Add((a, b));
                }
            }
            // Only enter and exit are sent; there is no OnTriggerStay each step, unlike Unity.
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) Tell(pair, "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Tell(pair, "OnTriggerExit");
            touching = now;
        }

        static void Tell((Component a, Component b) pair, string message)
        {
            if (pair.a is Collider2D) message += "2D";
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                if (!self || !other) continue;
                foreach (var script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (script.enabled && self.gameObject.activeInHierarchy) Engine.Send(script, message, other);
                }
            }
        }

        static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = maxDistance;
            foreach (var c in Engine.objects.SelectMany(g => g.components.OfType<Collider>()).Where(Live).ToList())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var (min, max) = Box(c);
                float near = 0f, far = float.PositiveInfinity;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis), lo = Axis(min, axis), hi = Axis(max, axis);
                    if (Math.Abs(d) < 1e-8f)
                    {
                        miss = o < lo || o > hi;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                // A ray that starts inside a box gets near = 0 and hits it at its own origin,
                // unlike Unity, which does not report colliders the ray starts inside.
                if (!miss && near <= best)
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(near) };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
