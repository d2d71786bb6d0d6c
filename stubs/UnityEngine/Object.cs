// Stand-in for the Unity engine: UnityEngine.Object (identity, null-on-destroy, Instantiate with serialized-field copy, Destroy, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

public class Object
{
    private static int nextId;
    [NonSerialized] private readonly int instanceId = ++nextId;
    [NonSerialized] private string m_Name = "";
    [NonSerialized] internal bool m_Destroyed;

    public virtual string name
    {
        get => m_Name;
        set => m_Name = value ?? "";
    }

    private static bool IsAlive(Object o) => !ReferenceEquals(o, null) && !o.m_Destroyed;

    public static bool operator ==(Object a, Object b)
    {
        bool aAlive = IsAlive(a), bAlive = IsAlive(b);
        if (!aAlive || !bAlive)
        {
            return aAlive == bAlive;
        }
        return ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => IsAlive(o);
    public override bool Equals(object other) => other is Object o ? this == o : other == null && !IsAlive(this);
    public override int GetHashCode() => instanceId;
    public override string ToString() => IsAlive(this) ? name + " (" + GetType().FullName + ")" : "null";

    // ---- Instantiate ----

    public static Object Instantiate(Object original) => Engine.Clone(original, null, false, default, default, true);
    public static Object Instantiate(Object original, Transform parent) => Engine.Clone(original, parent, false, default, default, false);
    public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) =>
        Engine.Clone(original, parent, false, default, default, instantiateInWorldSpace);
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
        Engine.Clone(original, null, true, position, rotation, true);
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) =>
        Engine.Clone(original, parent, true, position, rotation, true);
    public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
    public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
    public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
        (T)Instantiate((Object)original, parent, worldPositionStays);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
        (T)Instantiate((Object)original, position, rotation);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
        (T)Instantiate((Object)original, position, rotation, parent);

    // ---- Destroy ----

    /// <summary>Destroys at the end of the current frame, or t seconds (game time) from now.</summary>
    public static void Destroy(Object obj, float t = 0f)
    {
        if (ReferenceEquals(obj, null))
        {
            return;
        }
        Engine.ScheduleDestroy(obj, t);
    }

    /// <summary>Old name of Destroy.</summary>
    public static void DestroyObject(Object obj, float t = 0f) => Destroy(obj, t);

    public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
    /// <summary>
    /// allowDestroyingAssets is ignored, so anything is destroyed at once; Unity refuses to destroy
    /// an asset unless this argument is true.
    /// </summary>
    public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => Engine.DestroyNow(obj);

    // ---- Find ----

    public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

    public static Object FindObjectOfType(Type type)
    {
        foreach (Object o in Engine.FindLive(type))
        {
            return o;
        }
        return null;
    }

    public static T[] FindObjectsOfType<T>() where T : Object
    {
        List<T> found = new List<T>();
        foreach (Object o in Engine.FindLive(typeof(T)))
        {
            found.Add((T)o);
        }
        return found.ToArray();
    }

    public static Object[] FindObjectsOfType(Type type) => new List<Object>(Engine.FindLive(type)).ToArray();
}

/// <summary>Copies serialized fields the way Unity's serializer does for Instantiate.</summary>
internal static class Cloner
{
    private static readonly Assembly engineAssembly = typeof(Object).Assembly;

    /// <summary>Engine classes copy every writable field not marked [NonSerialized]; game classes copy
    /// public and [SerializeField] fields of serializable types.</summary>
    internal static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
    {
        for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
        {
            bool engine = t.Assembly == engineAssembly;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (engine ? NotSerialized(f) || f.IsLiteral || f.IsInitOnly : !Serialized(f) || !IsSerializable(f.FieldType))
                {
                    continue;
                }
                f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
            }
        }
    }

    /// <summary>
    /// What Unity's serializer gives a new component: null serialized strings, lists, arrays and [Serializable]
    /// classes of game types become "", empty, or a new instance (filled the same way).
    /// </summary>
    internal static void FillDefaults(object obj, int depth = 0)
    {
        for (Type t = obj.GetType(); t != null && t != typeof(object) && t.Assembly != engineAssembly && depth < 8; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                Type ft = f.FieldType;
                if (!Serialized(f) || !IsSerializable(ft) || typeof(Object).IsAssignableFrom(ft) || ft.IsValueType)
                {
                    continue;
                }
                object v = f.GetValue(obj);
                if (v == null)
                {
                    v = ft == typeof(string) ? "" : ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : New(ft);
                    f.SetValue(obj, v);
                }
                if (!(v is string) && !(v is IList))
                {
                    FillDefaults(v, depth + 1);
                }
            }
        }
    }

    private static bool Serialized(FieldInfo f) =>
        !NotSerialized(f) && !f.IsLiteral && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

#pragma warning disable SYSLIB0050 // [NonSerialized] is exactly what marks runtime-only state here
    private static bool NotSerialized(FieldInfo f) => (f.Attributes & FieldAttributes.NotSerialized) != 0;
#pragma warning restore SYSLIB0050

    private static object New(Type t)
    {
        try
        {
            return Activator.CreateInstance(t, true);
        }
        catch (MissingMethodException)
        {
            return RuntimeHelpers.GetUninitializedObject(t);
        }
    }

    internal static bool IsSerializable(Type t)
    {
        if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
        {
            return true;
        }
        if (t.IsArray)
        {
            return t.GetArrayRank() == 1 && !IsCollection(t.GetElementType()) && IsSerializable(t.GetElementType());
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            Type e = t.GetGenericArguments()[0];
            return !IsCollection(e) && IsSerializable(e);
        }
        if (t.Assembly == engineAssembly && t.IsValueType)
        {
            return true;
        }
        return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface &&
               !t.ContainsGenericParameters && !typeof(Delegate).IsAssignableFrom(t) &&
               (t.Namespace == null || !t.Namespace.StartsWith("System"));
    }

    private static bool IsCollection(Type t) =>
        t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));

    internal static object CopyValue(object v, Dictionary<object, object> map, int depth)
    {
        if (v == null)
        {
            return null;
        }
        if (v is Object uo)
        {
            if (!uo)
            {
                return null;
            }
            return map.TryGetValue(uo, out object mapped) ? mapped : uo;
        }
        Type t = v.GetType();
        // Past a depth of 10 a value is returned as it is, so the clone shares it with the
        // original; Unity's serializer stops at its depth limit of 10 and does not share the
        // object.
        if (t.IsPrimitive || t.IsEnum || v is string || typeof(Delegate).IsAssignableFrom(t) || depth > 10)
        {
            return v;
        }
        if (t.IsArray)
        {
            Array a = (Array)v;
            Array n = Array.CreateInstance(t.GetElementType(), a.Length);
            for (int i = 0; i < a.Length; i++)
            {
                n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
            }
            return n;
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            IList n = (IList)Activator.CreateInstance(t);
            foreach (object item in (IList)v)
            {
                n.Add(CopyValue(item, map, depth + 1));
            }
            return n;
        }
        if (t.IsValueType)
        {
            if (t.Assembly == engineAssembly)
            {
                return v;
            }
            object boxed = RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, boxed, map, depth + 1);
            return boxed;
        }
        if (IsSerializable(t))
        {
            object n = New(t);
            CopyFields(v, n, map, depth + 1);
            return n;
        }
        return v;
    }
}
