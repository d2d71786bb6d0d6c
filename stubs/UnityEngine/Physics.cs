// Stand-in for the Unity engine: colliders as axis-aligned boxes, Rigidbody, raycasts, overlap tests, trigger/collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Collider : Component
{
    public bool enabled { get; set; } = true;
    public bool isTrigger { get; set; }

    /// <summary>The Rigidbody on this object or the nearest parent.</summary>
    public Rigidbody attachedRigidbody
    {
        get
        {
            for (Transform t = transform; t is not null; t = t.m_Parent)
            {
                if (t.m_GameObject.GetComponent(typeof(Rigidbody)) is Rigidbody rb)
                {
                    return rb;
                }
            }
            return null;
        }
    }

    /// <summary>World-space axis-aligned box.</summary>
    public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

    internal bool IsLive => enabled && !m_Destroyed && m_GameObject.IsLive;

    protected static float MaxAbs(Vector3 v) => Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z)));
}

public class SphereCollider : Collider
{
    /// <summary>
    /// Raycasts, overlap tests and contacts here all use the bounds box, so a sphere collider acts
    /// as the cube that holds it; Unity tests the real sphere.
    /// </summary>
    public float radius { get; set; } = 0.5f;
    public Vector3 center { get; set; }

    /// <summary>Centre at the transformed centre, extents = radius * the largest lossy scale in each axis.</summary>
    public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * (2f * radius * MaxAbs(transform.lossyScale)));
}

public class BoxCollider : Collider
{
    public Vector3 size { get; set; } = Vector3.one;
    public Vector3 center { get; set; }

    /// <summary>The box that holds the eight transformed corners.</summary>
    public override Bounds bounds
    {
        // A rotated box becomes the axis-aligned box around its eight corners, which can be larger
        // than the collider; Unity tests the oriented box itself.
        get
        {
            Vector3 e = size * 0.5f;
            Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                b.Encapsulate(transform.TransformPoint(corner));
            }
            return b;
        }
    }
}

public class Rigidbody : Component
{
    private Vector3 m_Velocity;
    private bool m_IsKinematic;

    public Vector3 velocity
    {
        get => m_Velocity;
        set => m_Velocity = value;
    }

    /// <summary>Turning kinematic on zeroes the velocity.</summary>
    public bool isKinematic
    {
        get => m_IsKinematic;
        set
        {
            m_IsKinematic = value;
            if (value)
            {
                m_Velocity = Vector3.zero;
            }
        }
    }

    public Vector3 position
    {
        get => transform.position;
        set => transform.position = value;
    }

    /// <summary>Sets the position at once.</summary>
    public void MovePosition(Vector3 p) => transform.position = p;
}

public class Collision
{
    public Collider collider { get; internal set; }
    public Rigidbody rigidbody => collider.attachedRigidbody;
    public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
    public Transform transform => gameObject.transform;
    public Vector3 relativeVelocity { get; internal set; }
}

public static class Physics
{
    public const int DefaultRaycastLayers = -5;
    public const int AllLayers = -1;

    /// <summary>Pairs touching at the last physics step; value: trigger pair.</summary>
    private static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

    internal static void ClearContacts() => contacts.Clear();

    private static List<Collider> LiveColliders()
    {
        List<Collider> list = new List<Collider>();
        foreach (GameObject go in Engine.LiveObjects())
        {
            foreach (Component c in go.m_Components)
            {
                if (c is Collider col && col.IsLive)
                {
                    list.Add(col);
                }
            }
        }
        return list;
    }

    /// <summary>One physics step: velocity integration (no gravity), then trigger/collision enter and exit.</summary>
    internal static void Simulate(float dt)
    {
        // Velocity is only added to position: there is no gravity, mass or drag, and overlapping
        // bodies are never pushed apart, whereas Unity applies gravity to Rigidbodies that use it
        // and resolves contacts.
        foreach (GameObject go in Engine.LiveObjects())
        {
            if (go.GetComponent(typeof(Rigidbody)) is Rigidbody rb && !rb.isKinematic)
            {
                go.transform.position += rb.velocity * dt;
            }
        }
        List<Collider> cols = LiveColliders();
        Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool>();
        for (int i = 0; i < cols.Count; i++)
        {
            for (int j = i + 1; j < cols.Count; j++)
            {
                Collider a = cols[i], b = cols[j];
                Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                if (a.gameObject == b.gameObject || (ra != null && ra == rb))
                {
                    continue;
                }
                bool trigger = a.isTrigger || b.isTrigger;
                // A trigger pair counts even with no Rigidbody, and a solid pair counts when
                // either side has any Rigidbody, kinematic or not; Unity's collision matrix needs
                // a Rigidbody for trigger messages and a non-kinematic one for collision messages.
                if ((trigger || ra != null || rb != null) && a.bounds.Intersects(b.bounds))
                {
                    now[(a, b)] = trigger;
                }
            }
        }
        Dictionary<(Collider, Collider), bool> before = contacts;
        contacts = now;
        // Only enter and exit are sent; OnTriggerStay and OnCollisionStay, which Unity sends on
        // every step while a pair keeps touching, are never sent here.
        foreach (KeyValuePair<(Collider, Collider), bool> p in now)
        {
            if (!before.ContainsKey(p.Key))
            {
                Touch(p.Key.Item1, p.Key.Item2, p.Value, true);
            }
        }
        foreach (KeyValuePair<(Collider, Collider), bool> p in before)
        {
            if (!now.ContainsKey(p.Key) && p.Key.Item1.IsLive && p.Key.Item2.IsLive)
            {
                Touch(p.Key.Item1, p.Key.Item2, p.Value, false);
            }
        }
    }

    private static void Touch(Collider a, Collider b, bool trigger, bool enter)
    {
        if (trigger)
        {
            string msg = enter ? "OnTriggerEnter" : "OnTriggerExit";
            SendTo(a, msg, b);
            SendTo(b, msg, a);
        }
        else
        {
            string msg = enter ? "OnCollisionEnter" : "OnCollisionExit";
            Vector3 va = a.attachedRigidbody != null ? a.attachedRigidbody.velocity : Vector3.zero;
            Vector3 vb = b.attachedRigidbody != null ? b.attachedRigidbody.velocity : Vector3.zero;
            SendTo(a, msg, new Collision { collider = b, relativeVelocity = vb - va });
            SendTo(b, msg, new Collision { collider = a, relativeVelocity = va - vb });
        }
    }

    /// <summary>To the collider's object, and to its Rigidbody's object when that is another one.</summary>
    private static void SendTo(Collider self, string message, object arg)
    {
        GameObject first = self.gameObject;
        Rigidbody rb = self.attachedRigidbody;
        foreach (GameObject go in rb != null && rb.gameObject != first ? new[] { first, rb.gameObject } : new[] { first })
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed)
                {
                    Engine.Send(mb, message, arg);
                }
            }
        }
    }

    // ---- Queries ----

    internal static bool Cast(Collider c, Ray ray, float maxDistance, out RaycastHit hit)
    {
        hit = default;
        if (!c.bounds.RayBox(ray, out float d, out Vector3 normal, out bool inside) || inside || d > maxDistance)
        {
            return false;
        }
        hit = new RaycastHit { point = ray.GetPoint(d), normal = normal, distance = d, collider = c };
        return true;
    }

    /// <summary>All hits along the ray, nearest first (triggers included, filtered by the object's layer bit).</summary>
    public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
    {
        List<RaycastHit> hits = new List<RaycastHit>();
        foreach (Collider c in LiveColliders())
        {
            if ((layerMask & (1 << c.gameObject.layer)) != 0 && Cast(c, ray, maxDistance, out RaycastHit h))
            {
                hits.Add(h);
            }
        }
        // Hits come back sorted nearest first here; Unity's RaycastAll does not promise any order.
        hits.Sort((x, y) => x.distance.CompareTo(y.distance));
        return hits.ToArray();
    }

    public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
        RaycastAll(new Ray(origin, direction), maxDistance, layerMask);

    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
    {
        RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
        hitInfo = hits.Length > 0 ? hits[0] : default;
        return hits.Length > 0;
    }

    public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
        Raycast(ray, out _, maxDistance, layerMask);

    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
        int layerMask = DefaultRaycastLayers) => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

    public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
        Raycast(new Ray(origin, direction), out _, maxDistance, layerMask);

    /// <summary>Colliders whose box is within radius of position (triggers included).</summary>
    public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
    {
        List<Collider> found = new List<Collider>();
        foreach (Collider c in LiveColliders())
        {
            if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.SqrDistance(position) <= radius * radius)
            {
                found.Add(c);
            }
        }
        return found.ToArray();
    }
}
