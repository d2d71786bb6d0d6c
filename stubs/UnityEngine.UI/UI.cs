// Stand-in for the Unity engine: UnityEngine.UI widgets as plain state (Engine.Render prints them).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

public class Graphic : UIBehaviour
{
    public Color color { get; set; } = Color.white;
}

public class Text : Graphic
{
    public string text { get; set; } = "";
}

public class Image : Graphic
{
    private float m_FillAmount = 1f;

    public Sprite sprite { get; set; }

    /// <summary>0..1, default 1.</summary>
    public float fillAmount
    {
        get => m_FillAmount;
        set => m_FillAmount = Mathf.Clamp01(value);
    }
}

public class Selectable : UIBehaviour
{
    public bool interactable { get; set; } = true;
}

public class Button : Selectable
{
    [Serializable]
    public class ButtonClickedEvent : UnityEvent
    {
    }

    public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
}

/// <summary>value is clamped to 0..1.</summary>
public class Slider : Selectable
{
    private float m_Value;

    public float value
    {
        get => m_Value;
        set => m_Value = Mathf.Clamp01(value);
    }
}

/// <summary>value is clamped to 0..1.</summary>
public class Scrollbar : Selectable
{
    private float m_Value;

    public float value
    {
        get => m_Value;
        set => m_Value = Mathf.Clamp01(value);
    }
}

