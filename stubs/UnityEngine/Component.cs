// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour (coroutines, Invoke), ScriptableObject, yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Component : Object
{
    [NonSerialized] internal GameObject m_GameObject;

    public GameObject gameObject => m_GameObject;
    public Transform transform => m_GameObject?.transform;

    public override string name
    {
        get => m_GameObject is not null ? m_GameObject.name : base.name;
        set
        {
            if (m_GameObject is not null)
            {
                m_GameObject.name = value;
            }
        }
    }

    public string tag
    {
        get => m_GameObject.tag;
        set => m_GameObject.tag = value;
    }

    public bool CompareTag(string tag) => m_GameObject.CompareTag(tag);
    public T GetComponent<T>() => m_GameObject.GetComponent<T>();
    public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
    public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
    public Component[] GetComponents(Type type) => m_GameObject.GetComponents(type);
    public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>(false);
    public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
    public Component GetComponentInChildren(Type type, bool includeInactive = false) => m_GameObject.GetComponentInChildren(type, includeInactive);
    public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>(false);
    public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
}

/// <summary>
/// Unity's Behaviour also has isActiveAndEnabled; this stub does not.
/// </summary>
public class Behaviour : Component
{
    private bool m_Enabled = true;

    public bool enabled
    {
        get => m_Enabled;
        set
        {
            if (m_Enabled == value)
            {
                return;
            }
            m_Enabled = value;
            if (this is MonoBehaviour mb)
            {
                Engine.EnabledChanged(mb);
            }
        }
    }

}

/// <summary>
/// Unlike Unity's MonoBehaviour, this one has no StopAllCoroutines, InvokeRepeating or IsInvoking.
/// </summary>
public class MonoBehaviour : Behaviour
{
    [NonSerialized] internal bool m_Awoken;
    [NonSerialized] internal bool m_Started;
    [NonSerialized] internal bool m_Live;

    // ---- Coroutines ----

    /// <summary>Runs the routine at once up to its first yield; an inactive object logs an error instead.</summary>
    public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

    public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

    public Coroutine StartCoroutine(string methodName, object value)
    {
        MethodInfo m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
        if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
        {
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }
        if (!m_GameObject.IsLive)
        {
            return Engine.StartCoroutine(this, null, methodName);
        }
        IEnumerator routine = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
        return Engine.StartCoroutine(this, routine, methodName);
    }

    public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.m_Root == routine && routine != null);
    public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(this, c => c == routine);
    public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.m_MethodName == methodName);

    // ---- Invoke ----

    public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);
    public void CancelInvoke() => Engine.CancelInvoke(this, null);
    public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
}

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

    public static ScriptableObject CreateInstance(Type type)
    {
        ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
        Cloner.FillDefaults(so);
        Engine.Send(so, "Awake");
        Engine.Send(so, "OnEnable");
        return so;
    }
}

public class YieldInstruction
{
}

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float m_Seconds;

    public WaitForSeconds(float seconds)
    {
        m_Seconds = seconds;
    }
}

public sealed class WaitForEndOfFrame : YieldInstruction
{
}

public sealed class WaitForFixedUpdate : YieldInstruction
{
}

/// <summary>A running coroutine: a stack of iterators (nested IEnumerator yields) and what it waits for.</summary>
public sealed class Coroutine : YieldInstruction
{
    internal enum Wait { Frame, Seconds, EndOfFrame, Fixed, Routine, Async }

    internal MonoBehaviour m_Owner;
    internal IEnumerator m_Root;
    internal string m_MethodName;
    internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
    internal bool m_Done;
    internal Wait m_Wait;
    internal int m_Frame;
    internal double m_Until;
    internal Coroutine m_WaitFor;
    internal AsyncOperation m_Async;

    internal Coroutine()
    {
    }
}
