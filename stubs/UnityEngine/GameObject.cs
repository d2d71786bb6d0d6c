// Stand-in for the Unity engine: GameObject (components, activation, tags, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// Each object keeps a list of components, with a Transform added first in the constructor before
/// the object is registered with Engine. Activity and prefab status are found by walking up the
/// parent chain. The lookup methods scan that list, and the Children forms also recurse depth first
/// through child transforms.
/// </summary>
public sealed class GameObject : Object
{
    [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
    [NonSerialized] internal bool m_ActiveSelf = true;
    [NonSerialized] internal bool m_Prefab;
    private string m_Tag = "Untagged";

    public GameObject() : this("New Game Object")
    {
    }

    public GameObject(string name)
    {
        this.name = name;
        Transform t = new Transform();
        t.m_GameObject = this;
        m_Components.Add(t);
        Engine.Register(this);
    }

    public GameObject(string name, params Type[] components) : this(name)
    {
        foreach (Type type in components)
        {
            AddComponent(type);
        }
    }

    public Transform transform => (Transform)m_Components[0];
    public GameObject gameObject => this;
    public int layer { get; set; }
    public bool activeSelf => m_ActiveSelf;

    public string tag
    {
        get => m_Tag;
        set => m_Tag = value ?? "Untagged";
    }

    public bool activeInHierarchy
    {
        get
        {
            for (Transform t = transform; t is not null; t = t.m_Parent)
            {
                if (!t.m_GameObject.m_ActiveSelf)
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>True for a prefab (or a part of one): it takes no part in the loop.</summary>
    internal bool IsPrefab
    {
        get
        {
            for (Transform t = transform; t is not null; t = t.m_Parent)
            {
                if (t.m_GameObject.m_Prefab)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>Live: not destroyed, not a prefab, active in the hierarchy.</summary>
    internal bool IsLive => !m_Destroyed && activeInHierarchy && !IsPrefab;

    public void SetActive(bool value)
    {
        if (m_ActiveSelf == value)
        {
            return;
        }
        bool was = activeInHierarchy;
        m_ActiveSelf = value;
        Engine.ActiveChanged(this, was);
    }

    /// <summary>
    /// Compares the strings exactly as given, so any tag that doesn't match simply gives false.
    /// Unity instead logs an error when the tag is not defined.
    /// </summary>
    public bool CompareTag(string tag) => m_Tag == tag;

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type componentType)
    {
        if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
        {
            Debug.LogError("AddComponent: '" + componentType + "' is not a concrete Component type");
            return null;
        }
        foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
        {
            foreach (Type need in new[] { req.m_Type0, req.m_Type1 })
            {
                if (need != null && GetComponent(need) == null)
                {
                    AddComponent(need);
                }
            }
        }
        if (typeof(Transform).IsAssignableFrom(componentType))
        {
            return componentType == typeof(RectTransform) && !(transform is RectTransform) ? transform.ReplaceWithRect() : transform;
        }
        Component c = (Component)Activator.CreateInstance(componentType, true);
        c.m_GameObject = this;
        Cloner.FillDefaults(c);
        m_Components.Add(c);
        if (c is MonoBehaviour mb && IsLive)
        {
            Engine.Wake(mb);
        }
        return c;
    }

    public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

    public Component GetComponent(Type type)
    {
        foreach (Component c in m_Components)
        {
            if (!c.m_Destroyed && type.IsInstanceOfType(c))
            {
                return c;
            }
        }
        return null;
    }

    public T[] GetComponents<T>()
    {
        List<T> list = new List<T>();
        Collect(this, typeof(T), false, true, list);
        return list.ToArray();
    }

    public Component[] GetComponents(Type type)
    {
        List<Component> list = new List<Component>();
        Collect(this, type, false, true, list);
        return list.ToArray();
    }

    public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

    public T GetComponentInChildren<T>(bool includeInactive)
    {
        T[] all = GetComponentsInChildren<T>(includeInactive);
        return all.Length > 0 ? all[0] : default;
    }

    public Component GetComponentInChildren(Type type, bool includeInactive = false)
    {
        List<Component> list = new List<Component>();
        Collect(this, type, true, includeInactive, list);
        return list.Count > 0 ? list[0] : null;
    }

    public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

    public T[] GetComponentsInChildren<T>(bool includeInactive)
    {
        List<T> list = new List<T>();
        Collect(this, typeof(T), true, includeInactive, list);
        return list.ToArray();
    }

    private static void Collect<T>(GameObject go, Type type, bool recurse, bool includeInactive, List<T> into)
    {
        if (!includeInactive && !go.activeInHierarchy)
        {
            return;
        }
        foreach (Component c in go.m_Components)
        {
            if (!c.m_Destroyed && type.IsInstanceOfType(c))
            {
                into.Add((T)(object)c);
            }
        }
        if (recurse)
        {
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                Collect(child.m_GameObject, type, true, includeInactive, into);
            }
        }
    }

    /// <summary>Finds an active object by name, or by a path like "Canvas/Panel/Button".</summary>
    public static GameObject Find(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        string path = name.TrimStart('/');
        string first = path.Split('/')[0];
        foreach (GameObject go in Engine.LiveObjects())
        {
            if (go.name != first || (name.StartsWith("/") && go.transform.m_Parent is not null))
            {
                continue;
            }
            if (first.Length == path.Length)
            {
                return go;
            }
            Transform t = go.transform.Find(path.Substring(first.Length + 1));
            if (t != null && t.gameObject.activeInHierarchy)
            {
                return t.gameObject;
            }
        }
        return null;
    }
}
