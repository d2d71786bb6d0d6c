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
    public int fontSize { get; set; } = 14;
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

/// <summary>value is clamped to minValue..maxValue (default 0..1); a change calls onValueChanged.</summary>
public class Slider : Selectable
{
    [Serializable]
    public class SliderEvent : UnityEvent<float>
    {
    }

    private float m_Value;
    private float m_MinValue;
    private float m_MaxValue = 1f;

    public SliderEvent onValueChanged { get; set; } = new SliderEvent();

    public float minValue
    {
        get => m_MinValue;
        set
        {
            m_MinValue = value;
            this.value = m_Value;
        }
    }

    public float maxValue
    {
        get => m_MaxValue;
        set
        {
            m_MaxValue = value;
            this.value = m_Value;
        }
    }

    public float value
    {
        get => m_Value;
        set
        {
            float v = Mathf.Clamp(value, Math.Min(m_MinValue, m_MaxValue), Math.Max(m_MinValue, m_MaxValue));
            if (v != m_Value)
            {
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}

/// <summary>value and size in 0..1; a change of value calls onValueChanged.</summary>
public class Scrollbar : Selectable
{
    [Serializable]
    public class ScrollEvent : UnityEvent<float>
    {
    }

    private float m_Value;
    private float m_Size = 0.2f;

    public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

    public float value
    {
        get => m_Value;
        set
        {
            float v = Mathf.Clamp01(value);
            if (v != m_Value)
            {
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public float size
    {
        get => m_Size;
        set => m_Size = Mathf.Clamp01(value);
    }
}
