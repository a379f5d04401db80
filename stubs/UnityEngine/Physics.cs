// Stand-in for Unity's physics, plain: every enabled collider is an axis-aligned box in world space.
// A step moves rigidbodies by their velocity (with drag) and sends the trigger and collision
// messages; there is no collision response and no gravity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum PhysicMaterialCombine { Average, Minimum, Multiply, Maximum }

    public class PhysicMaterial : Object
    {
        public float dynamicFriction, staticFriction, bounciness;
        public PhysicMaterialCombine frictionCombine, bounceCombine;
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger;
        // A BoxCollider's box; for the other colliders the size the prefab gives them.
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public PhysicMaterial material;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_Parent)
                {
                    Rigidbody rb = t.m_GameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center), s = Vector3.Scale(size, transform.lossyScale);
            Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
            min = c - half;
            max = c + half;
        }
    }

    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        public bool isKinematic;
        public Vector3 velocity;

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                // Turns a force into a velocity change over a fixed 1/60 second whatever step
                // Simulate runs with, unlike Unity, which uses its fixed timestep; a force of 60
                // on mass 1 adds 1 to velocity.
                case ForceMode.Force: velocity += force / mass / 60; break;
                case ForceMode.Acceleration: velocity += force / 60; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
            }
        }
        /// <summary>
        /// The position is ignored, so no torque or spin results, unlike Unity; this is the same as
        /// AddForce with ForceMode.Force.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 d = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
            float distance = Vector3.Distance(transform.position, explosionPosition);
            if (explosionRadius > 0 && distance > explosionRadius) return;
            float falloff = explosionRadius > 0 ? 1 - distance / explosionRadius : 1;
            AddForce(d.normalized * explosionForce * falloff);
        }
    }

    // The other collider: its own object and transform.
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody => collider.attachedRigidbody;
        public Transform transform => collider.transform;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Rigidbody rigidbody => collider == null ? null : collider.attachedRigidbody;
        public Transform transform => collider == null ? null : rigidbody != null ? rigidbody.transform : collider.transform;
    }

    public static class Physics
    {
        struct Contact
        {
            public Collider a, b;
            public bool trigger;
        }

        static Dictionary<long, Contact> s_Contacts = new Dictionary<long, Contact>();

        static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (GameObject go in Engine.s_Objects)
            {
                if (go.m_Destroyed || !go.m_Live || !go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                    if (c is Collider col && col.enabled && !col.m_Destroyed) list.Add(col);
            }
            return list;
        }

        static bool Live(Collider c) => !Object.Dead(c) && c.enabled && c.gameObject.activeInHierarchy;

        internal static void Simulate(float dt)
        {
            foreach (GameObject go in Engine.s_Objects.ToArray())
            {
                if (go.m_Destroyed || !go.m_Live || !go.activeInHierarchy) continue;
                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (rb == null || rb.isKinematic) continue;
                go.transform.position += rb.velocity * dt;
                rb.velocity *= Math.Max(0, 1 - rb.drag * dt);
            }

            List<Collider> all = Colliders();
            var min = new Vector3[all.Count];
            var max = new Vector3[all.Count];
            var bodies = new Rigidbody[all.Count];
            for (int i = 0; i < all.Count; i++)
            {
                all[i].Bounds(out min[i], out max[i]);
                bodies[i] = all[i].attachedRigidbody;
            }
            var now = new Dictionary<long, Contact>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    if (bodies[i] == null && bodies[j] == null || bodies[i] == bodies[j]) continue;
                    if (!Overlap(min[i], max[i], min[j], max[j])) continue;
                    Collider a = all[i], b = all[j];
                    long key = Key(a, b);
                    var contact = new Contact { a = a, b = b, trigger = a.isTrigger || b.isTrigger };
                    now[key] = contact;
                    bool was = s_Contacts.ContainsKey(key);
                    if (contact.trigger) SendPair(a, b, was ? "OnTriggerStay" : "OnTriggerEnter");
                    else if (!was)
                    {
                        // Solid pairs get only OnCollisionEnter here; this step never sends
                        // OnCollisionStay or OnCollisionExit, unlike Unity, which sends both.
                        Deliver(a, "OnCollisionEnter", new Collision { collider = b });
                        if (Live(a) && Live(b)) Deliver(b, "OnCollisionEnter", new Collision { collider = a });
                    }
                }
            foreach (var pair in s_Contacts)
                if (!now.ContainsKey(pair.Key) && pair.Value.trigger) SendPair(pair.Value.a, pair.Value.b, "OnTriggerExit");
            s_Contacts = now;
        }

        static long Key(Collider a, Collider b) => ((long)Math.Min(a.m_Id, b.m_Id) << 32) | (uint)Math.Max(a.m_Id, b.m_Id);

        static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax) =>
            amin.x < bmax.x && amax.x > bmin.x && amin.y < bmax.y && amax.y > bmin.y && amin.z < bmax.z && amax.z > bmin.z;

        static void SendPair(Collider a, Collider b, string message)
        {
            if (Live(a) && Live(b)) Deliver(a, message, b);
            if (Live(a) && Live(b)) Deliver(b, message, a);
        }

        // To the collider's object, and to its Rigidbody's object where that is another.
        static void Deliver(Collider self, string message, object other)
        {
            Engine.SendToObject(self.gameObject, message, other);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) Engine.SendToObject(rb.gameObject, message, other);
        }

        internal static void Reset() { s_Contacts.Clear(); }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) =>
            Raycast(origin, direction, out hitInfo, float.PositiveInfinity);

        // The nearest solid collider in front of the origin; triggers and boxes holding the origin are passed over.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in Colliders())
            {
                if (c.isTrigger) continue;
                c.Bounds(out Vector3 min, out Vector3 max);
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                if (!Slab(origin.x, d.x, min.x, max.x, ref near, ref far) || !Slab(origin.y, d.y, min.y, max.y, ref near, ref far)
                    || !Slab(origin.z, d.z, min.z, max.z, ref near, ref far)) continue;
                if (near < 0 || near > far || near > best) continue;
                best = near;
                hitInfo = new RaycastHit { collider = c, distance = near, point = origin + d * near };
            }
            return hitInfo.collider != null;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return true;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var found = new List<Collider>();
            foreach (Collider c in Colliders())
            {
                c.Bounds(out Vector3 min, out Vector3 max);
                Vector3 p = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                if (Vector3.Distance(p, position) <= radius) found.Add(c);
            }
            return found.ToArray();
        }
    }
}
