// Stand-in for Unity's Physics (Unity is not here): no gravity, every collider is an axis-aligned
// box; queries over those boxes, and a step that walks agents, moves bodies and reports contacts.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine.AI;

namespace UnityEngine
{
    /// <summary>
    /// Takes no layer mask, unlike Unity's overloads of OverlapSphere, OverlapBox and Raycast, so
    /// every live collider can be returned, trigger or not.
    /// </summary>
    public static class Physics
    {
        // Pairs that overlapped at the end of the last step (to tell Enter from Exit).
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>(new PairComparer());

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var found = new List<Collider>();
            foreach (var c in Live())
            {
                c.GetBox(out Vector3 min, out Vector3 max);
                Vector3 near = Vector3.Max(min, Vector3.Min(max, position));
                if ((near - position).sqrMagnitude < radius * radius)
                    found.Add(c);
            }
            return found.ToArray();
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents)
        {
            var found = new List<Collider>();
            foreach (var c in Live())
            {
                c.GetBox(out Vector3 min, out Vector3 max);
                if (Overlap(min, max, center - halfExtents, center + halfExtents))
                    found.Add(c);
            }
            return found.ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            Vector3 o = ray.origin, d = ray.direction.normalized;
            if (d == Vector3.zero)
                return false;
            float best = float.PositiveInfinity;
            foreach (var c in Live())
            {
                c.GetBox(out Vector3 min, out Vector3 max);
                if (o.x >= min.x && o.x <= max.x && o.y >= min.y && o.y <= max.y && o.z >= min.z && o.z <= max.z)
                    continue;
                float enter = 0f, exit = float.PositiveInfinity;
                if (!Slab(o.x, d.x, min.x, max.x, ref enter, ref exit) || !Slab(o.y, d.y, min.y, max.y, ref enter, ref exit)
                    || !Slab(o.z, d.z, min.z, max.z, ref enter, ref exit) || enter >= best)
                    continue;
                best = enter;
                hitInfo = new RaycastHit { point = o + d * enter, collider = c, distance = enter };
            }
            return hitInfo.collider != null;
        }

        // Narrows [enter, exit] to where the ray is between lo and hi on one axis.
        static bool Slab(float o, float d, float lo, float hi, ref float enter, ref float exit)
        {
            if (d == 0f)
                return o >= lo && o <= hi;
            float a = (lo - o) / d, b = (hi - o) / d;
            if (a > b) (a, b) = (b, a);
            enter = Math.Max(enter, a);
            exit = Math.Min(exit, b);
            return enter <= exit;
        }

        /// <summary>
        /// Contacts are only reported here. Unlike Unity, solid bodies that overlap are never
        /// pushed apart. Only the Enter messages and OnTriggerExit are sent, never OnCollisionExit,
        /// OnCollisionStay or OnTriggerStay.
        /// </summary>
        internal static void Simulate(float dt)
        {
            foreach (var agent in Object.FindObjectsOfType<NavMeshAgent>())
                if (agent.isActiveAndEnabled)
                    agent.Walk(dt);
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
                if (!body.isKinematic)
                {
                    body.velocity *= Mathf.Clamp01(1f - body.drag * dt);
                    body.transform.position += body.velocity * dt;
                }

            var live = Live();
            var now = new HashSet<(Collider, Collider)>(new PairComparer());
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (!(a.HasBody() || b.HasBody()) || Related(a, b) || !Touch(a, b))
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || !Usable(a) || !Usable(b))
                        continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a, "OnTriggerEnter", b);
                        Send(b, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Send(a, "OnCollisionEnter", new Collision(b));
                        Send(b, "OnCollisionEnter", new Collision(a));
                    }
                }
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && Usable(a) && Usable(b))
                {
                    Send(a, "OnTriggerExit", b);
                    Send(b, "OnTriggerExit", a);
                }
            // Pairs whose colliders were destroyed, switched off or made inactive are dropped quietly.
            touching.Clear();
            touching.UnionWith(now);
        }

        internal static List<Collider> Live()
        {
            var list = new List<Collider>();
            foreach (var c in Object.FindObjectsOfType<Collider>())
                if (Usable(c))
                    list.Add(c);
            return list;
        }

        static bool Usable(Collider c) => c && c.enabled && c.gameObject.activeInHierarchy;

        static void Send(Collider to, string message, object arg)
        {
            if (Usable(to))
                to.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        internal static bool Touch(Collider a, Collider b)
        {
            a.GetBox(out Vector3 amin, out Vector3 amax);
            b.GetBox(out Vector3 bmin, out Vector3 bmax);
            return Overlap(amin, amax, bmin, bmax);
        }

        static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax) =>
            amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;

        // Same object, or one object below the other.
        internal static bool Related(Collider a, Collider b) =>
            Below(a.transform, b.transform) || Below(b.transform, a.transform);

        static bool Below(Transform t, Transform root)
        {
            for (; t != null; t = t.parent)
                if (ReferenceEquals(t, root))
                    return true;
            return false;
        }

        class PairComparer : IEqualityComparer<(Collider, Collider)>
        {
            public bool Equals((Collider, Collider) x, (Collider, Collider) y) =>
                ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2)
                || ReferenceEquals(x.Item1, y.Item2) && ReferenceEquals(x.Item2, y.Item1);

            public int GetHashCode((Collider, Collider) p) =>
                RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2);
        }
    }

    /// <summary>
    /// Has no normal, unlike Unity's RaycastHit.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    /// <summary>
    /// Holds only the other collider, while Unity's Collision also gives contact points and
    /// relative velocity.
    /// </summary>
    public class Collision
    {
        internal Collision(Collider other) { collider = other; }
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public class ControllerColliderHit
    {
        internal ControllerColliderHit(Collider collider, Vector3 point)
        {
            this.collider = collider;
            this.point = point;
        }
        public Collider collider { get; }
        public Vector3 point { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }
}
