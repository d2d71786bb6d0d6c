// Stand-in for the Unity engine: Transform (hierarchy, local/world pose) and RectTransform.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum Space
{
    World,
    Self
}

public class Transform : Component
{
    [NonSerialized] internal Transform m_Parent;
    [NonSerialized] internal List<Transform> m_Children = new List<Transform>();
    internal Vector3 m_LocalPosition = Vector3.zero;
    internal Quaternion m_LocalRotation = Quaternion.identity;
    internal Vector3 m_LocalScale = Vector3.one;

    internal Transform()
    {
    }

    public Vector3 localPosition
    {
        get => m_LocalPosition;
        set => m_LocalPosition = value;
    }

    public Quaternion localRotation
    {
        get => m_LocalRotation;
        set => m_LocalRotation = Quaternion.Normalize(value);
    }

    public Vector3 localScale
    {
        get => m_LocalScale;
        set => m_LocalScale = value;
    }

    public Vector3 position
    {
        get => m_Parent is null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
        set => m_LocalPosition = m_Parent is null ? value : m_Parent.InverseTransformPoint(value);
    }

    public Quaternion rotation
    {
        get => m_Parent is null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
        set => localRotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
    }

    public Vector3 lossyScale => m_Parent is null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

    public Vector3 eulerAngles
    {
        get => rotation.eulerAngles;
        set => rotation = Quaternion.Euler(value);
    }

    public Vector3 localEulerAngles
    {
        get => m_LocalRotation.eulerAngles;
        set => localRotation = Quaternion.Euler(value);
    }

    public Vector3 forward
    {
        get => rotation * Vector3.forward;
        set => rotation = Quaternion.LookRotation(value);
    }

    public Vector3 right => rotation * Vector3.right;
    public Vector3 up => rotation * Vector3.up;

    public Vector3 TransformPoint(Vector3 p)
    {
        Vector3 local = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
        return m_Parent is null ? local : m_Parent.TransformPoint(local);
    }

    public Vector3 InverseTransformPoint(Vector3 p)
    {
        Vector3 local = m_Parent is null ? p : m_Parent.InverseTransformPoint(p);
        Vector3 v = Quaternion.Inverse(m_LocalRotation) * (local - m_LocalPosition);
        return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
    }

    private static float Div(float a, float b) => b == 0f ? 0f : a / b;

    public Vector3 TransformDirection(Vector3 d) => rotation * d;

    // ---- Hierarchy ----

    public Transform parent
    {
        get => m_Parent;
        set => SetParent(value, true);
    }

    public Transform root
    {
        get
        {
            Transform t = this;
            while (t.m_Parent is not null)
            {
                t = t.m_Parent;
            }
            return t;
        }
    }

    public int childCount => m_Children.Count;

    public void SetParent(Transform p) => SetParent(p, true);

    /// <summary>Moves under p; with worldPositionStays the world pose is kept, otherwise the local one.</summary>
    public void SetParent(Transform p, bool worldPositionStays)
    {
        for (Transform t = p; t is not null; t = t.m_Parent)
        {
            if (ReferenceEquals(t, this))
            {
                Debug.LogError("Can't make '" + name + "' a child of itself or of its own children");
                return;
            }
        }
        if (ReferenceEquals(p, m_Parent))
        {
            return;
        }
        Vector3 wp = position, ws = lossyScale;
        Quaternion wr = rotation;
        bool wasActive = m_GameObject.activeInHierarchy;
        m_Parent?.m_Children.RemoveAll(t => ReferenceEquals(t, this));
        m_Parent = p;
        p?.m_Children.Add(this);
        if (worldPositionStays)
        {
            position = wp;
            rotation = wr;
            if (p is not null)
            {
                Vector3 ps = p.lossyScale;
                m_LocalScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            else
            {
                m_LocalScale = ws;
            }
        }
        Engine.ActiveChanged(m_GameObject, wasActive);
    }

    public Transform GetChild(int index)
    {
        if (index < 0 || index >= m_Children.Count)
        {
            throw new UnityException("Transform child out of bounds");
        }
        return m_Children[index];
    }

    /// <summary>Finds a child by name, or a descendant by a path like "Panel/Text".</summary>
    public Transform Find(string n)
    {
        Transform t = this;
        foreach (string part in n.Split('/'))
        {
            Transform next = null;
            foreach (Transform c in t.m_Children)
            {
                if (c.name == part)
                {
                    next = c;
                    break;
                }
            }
            if (next == null)
            {
                return null;
            }
            t = next;
        }
        return t;
    }

    public Transform FindChild(string n) => Find(n);

    public void DetachChildren()
    {
        foreach (Transform c in m_Children.ToArray())
        {
            c.SetParent(null, true);
        }
    }

    // ---- Movement ----

    public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
    public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
    public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);

    public void LookAt(Vector3 worldPosition, Vector3 worldUp)
    {
        Vector3 d = worldPosition - position;
        if (d.sqrMagnitude > 1e-12f)
        {
            rotation = Quaternion.LookRotation(d, worldUp);
        }
    }

    public void Translate(Vector3 translation) => Translate(translation, Space.Self);

    public void Translate(Vector3 translation, Space relativeTo) =>
        position += relativeTo == Space.Self ? TransformDirection(translation) : translation;

    public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);

    /// <summary>AddComponent&lt;RectTransform&gt;: a RectTransform takes this Transform's place, pose, parent and children.</summary>
    internal RectTransform ReplaceWithRect()
    {
        RectTransform r = new RectTransform();
        r.m_GameObject = m_GameObject;
        r.m_LocalPosition = m_LocalPosition;
        r.m_LocalRotation = m_LocalRotation;
        r.m_LocalScale = m_LocalScale;
        r.m_Parent = m_Parent;
        if (m_Parent is not null)
        {
            m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = r;
        }
        r.m_Children = m_Children;
        foreach (Transform c in m_Children)
        {
            c.m_Parent = r;
        }
        m_Children = new List<Transform>();
        m_Parent = null;
        m_GameObject.m_Components[0] = r;
        m_Destroyed = true;
        return r;
    }
}

public sealed class RectTransform : Transform
{
    public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

    internal RectTransform()
    {
    }
}

public class UnityException : Exception
{
    public UnityException(string message) : base(message)
    {
    }
}
