// Stand-in for the Unity engine: camera, renderers, sprites, animator, audio and gizmos, kept as plain readable state.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine;

public class Camera : Behaviour
{
    public float[] layerCullDistances { get; set; } = new float[32];

    /// <summary>The first live, enabled camera on an object tagged "MainCamera".</summary>
    public static Camera main
    {
        get
        {
            foreach (Object o in Engine.FindLive(typeof(Camera)))
            {
                Camera c = (Camera)o;
                if (c.enabled && c.CompareTag("MainCamera"))
                {
                    return c;
                }
            }
            return null;
        }
    }
}

public class Renderer : Component
{
    public bool enabled { get; set; } = true;
    public int sortingOrder { get; set; }
}

public class MeshRenderer : Renderer
{
}

public class TextMesh : Component
{
    public string text { get; set; } = "";
    public Color color { get; set; } = Color.white;
}

public class Sprite : Object
{
    public Sprite()
    {
    }
}

/// <summary>Keeps parameters in dictionaries.</summary>
public class Animator : Behaviour
{
    private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
    private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    public void SetFloat(string name, float value) => floats[name] = value;
}

public sealed class AudioClip : Object
{
    public int samples { get; private set; }
    public int channels { get; private set; }
    public int frequency { get; private set; }

    /// <summary>Length in seconds: samples / frequency.</summary>
    public float length => frequency > 0 ? (float)samples / frequency : 0f;

    private AudioClip()
    {
    }

    /// <summary>
    /// The stream argument is ignored and the clip keeps no sample data, only its counts; a Unity
    /// clip holds sample data that GetData and SetData read and write.
    /// </summary>
    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
        new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
}

/// <summary>Play runs for the clip's length in game time (forever when looping); PlayOneShot runs alongside.</summary>
public class AudioSource : Behaviour
{
    public AudioClip clip { get; set; }
    public bool loop { get; set; }

    [NonSerialized] private bool playing;
    [NonSerialized] private double playEnd;
    [NonSerialized] private double pausedLeft = -1;
    [NonSerialized] private AudioClip pausedClip;
    [NonSerialized] private double oneShotEnd;

    public bool isPlaying =>
        (playing && (loop || Engine.time < playEnd)) || Engine.time < oneShotEnd;

    public void Play()
    {
        if (clip == null)
        {
            return;
        }
        double left = pausedLeft >= 0 && ReferenceEquals(pausedClip, clip) ? pausedLeft : clip.length;
        pausedLeft = -1;
        playing = true;
        playEnd = Engine.time + left;
    }

    public void Stop()
    {
        playing = false;
        pausedLeft = -1;
        oneShotEnd = 0;
    }

    public void Pause()
    {
        if (isPlaying)
        {
            pausedLeft = Math.Max(0, playEnd - Engine.time);
            pausedClip = clip;
        }
        playing = false;
        oneShotEnd = 0;
    }

    public void PlayOneShot(AudioClip oneShot)
    {
        if (oneShot != null)
        {
            oneShotEnd = Math.Max(oneShotEnd, Engine.time + oneShot.length);
        }
    }
}

/// <summary>Each call appends a line like "DrawLine (0.0, 0.0, 0.0) (1.0, 0.0, 0.0) RGBA(...)" to drawn.</summary>
public static class Gizmos
{
    public static Color color { get; set; } = Color.white;
    /// <summary>
    /// Nothing is rendered: each gizmo call only adds a text line to this list, which has no
    /// counterpart in Unity, where gizmos are drawn in the editor's Scene and Game views.
    /// </summary>
    public static List<string> drawn = new List<string>();

    private static void Add(string what, object a, object b) =>
        drawn.Add(what + " " + Format(a) + " " + Format(b) + " " + color);

    private static string Format(object o) => o is float f ? f.ToString(CultureInfo.InvariantCulture) : o.ToString();

    public static void DrawLine(Vector3 from, Vector3 to) => Add("DrawLine", from, to);
    public static void DrawSphere(Vector3 center, float radius) => Add("DrawSphere", center, radius);
    public static void DrawWireSphere(Vector3 center, float radius) => Add("DrawWireSphere", center, radius);
}
