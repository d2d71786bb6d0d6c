// Stand-in for the Unity engine: UnityEngine.Events (runtime listeners only; a copy made by Instantiate starts with none).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events;

public delegate void UnityAction();

[Serializable]
public class UnityEvent
{
    [NonSerialized] private List<UnityAction> calls = new List<UnityAction>();

    public void AddListener(UnityAction call) => calls.Add(call);

    /// <summary>Calls the listeners in the order they were added (on a snapshot).</summary>
    public void Invoke()
    {
        foreach (UnityAction call in calls.ToArray())
        {
            call();
        }
    }
}
