// Stand-in for the Unity engine: inspector and component attributes.
using System;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute
{
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class HideInInspector : Attribute
{
}

/// <summary>
/// Unity derives this attribute, like Tooltip, Space and Range, from PropertyAttribute; this stub
/// derives all four from Attribute directly.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class HeaderAttribute : Attribute
{
    public readonly string header;

    public HeaderAttribute(string header)
    {
        this.header = header;
    }
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class TooltipAttribute : Attribute
{
    public readonly string tooltip;

    public TooltipAttribute(string tooltip)
    {
        this.tooltip = tooltip;
    }
}

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public sealed class SpaceAttribute : Attribute
{
    public readonly float height;

    public SpaceAttribute(float height = 8f)
    {
        this.height = height;
    }
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class RangeAttribute : Attribute
{
    public readonly float min;
    public readonly float max;

    public RangeAttribute(float min, float max)
    {
        this.min = min;
        this.max = max;
    }
}

/// <summary>AddComponent adds the named components first when missing (inherited by subclasses).</summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
public sealed class RequireComponent : Attribute
{
    public Type m_Type0;
    public Type m_Type1;

    public RequireComponent(Type requiredComponent)
    {
        m_Type0 = requiredComponent;
    }

    public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent)
    {
        m_Type1 = requiredComponent2;
    }
}

/// <summary>
/// Unity's attribute carries fileName, menuName and order members; this stub has none of them.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class CreateAssetMenuAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public sealed class ContextMenu : Attribute
{
    public readonly string menuItem;

    public ContextMenu(string itemName)
    {
        menuItem = itemName;
    }
}
