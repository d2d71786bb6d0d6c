// Stand-in for the Unity engine: Time, Input, Debug, Application, PlayerPrefs and AsyncOperation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine;

public static class Time
{
    /// <summary>Scaled seconds of the current frame: Engine.frameTime * timeScale.</summary>
    public static float deltaTime { get; internal set; }
    public static float unscaledDeltaTime { get; internal set; }
    public static float fixedDeltaTime { get; set; } = 0.02f;
    public static float timeScale { get; set; } = 1f;
    public static float time => (float)Engine.time;
    public static float unscaledTime => (float)Engine.unscaledTime;
    public static int frameCount => Engine.frameCount;
}

/// <summary>Axis and button values set by the host.</summary>
public static class Input
{
    private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    private static HashSet<string> pressed = new HashSet<string>();
    private static HashSet<string> down = new HashSet<string>();

    public static void SetAxis(string axisName, float value) => axes[axisName] = value;

    /// <summary>GetButtonDown is true for this button during the next frame only.</summary>
    public static void PressButton(string buttonName) => pressed.Add(buttonName);

    /// <summary>
    /// An axis name that was never set gives 0 here with no smoothing; Unity throws an
    /// ArgumentException for an axis that is not set up in the Input Manager.
    /// </summary>
    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
    /// <summary>
    /// An unknown button name gives false here; Unity throws an ArgumentException for a button that
    /// is not set up.
    /// </summary>
    public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);

    internal static void BeginFrame()
    {
        down = pressed;
        pressed = new HashSet<string>();
    }

    internal static void EndFrame() => down.Clear();

    internal static void Clear()
    {
        axes.Clear();
        pressed.Clear();
        down.Clear();
    }
}

/// <summary>Writes to Engine.log (and Engine.onLog); errors carry an "Error: " prefix.</summary>
public static class Debug
{
    public static bool isDebugBuild { get; set; }

    private static string Text(object message) => message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture);

    public static void Log(object message) => Engine.Write(Text(message));
    public static void LogError(object message) => Engine.Write("Error: " + Text(message));
    public static void LogException(Exception exception) => Engine.LogException(exception);
}

public static class Application
{
    /// <summary>
    /// Fixed at true here; Unity gives false in the editor outside play mode.
    /// </summary>
    public static bool isPlaying => true;

    /// <summary>The current scene's build index.</summary>
    public static int loadedLevel => Engine.currentScene;

    public static void LoadLevel(int index) => Engine.LoadScene(index, index.ToString(CultureInfo.InvariantCulture));
    public static void LoadLevel(string name) => Engine.LoadScene(name);
    /// <summary>
    /// Only logs the URL; Unity opens it with the system's browser or handler.
    /// </summary>
    public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
}

/// <summary>Typed key/value store in memory; with filePath set it is loaded from and written through to that file.</summary>
public static class PlayerPrefs
{
    private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
    private static string path;

    public static string filePath
    {
        get => path;
        set
        {
            path = value;
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                Load();
            }
        }
    }

    public static void SetInt(string key, int value) => Set(key, value);
    public static void SetFloat(string key, float value) => Set(key, value);
    public static void SetString(string key, string value) => Set(key, value ?? "");
    public static int GetInt(string key) => GetInt(key, 0);
    public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
    public static string GetString(string key) => GetString(key, "");
    public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
    public static bool HasKey(string key) => values.ContainsKey(key);

    public static void DeleteAll()
    {
        values.Clear();
        Save();
    }

    private static void Set(string key, object value)
    {
        values[key] = value;
        // Every change writes the file at once here; Unity keeps changes in memory until Save is
        // called or the application quits.
        Save();
    }

    /// <summary>Writes the file when filePath is set: one "type&lt;TAB&gt;key&lt;TAB&gt;value" line per key, escaped.</summary>
    public static void Save()
    {
        if (string.IsNullOrEmpty(path))
        {
            return;
        }
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<string, object> kv in values)
        {
            string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
            string text = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
            sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(text)).Append('\n');
        }
        File.WriteAllText(path, sb.ToString());
    }

    private static void Load()
    {
        values.Clear();
        foreach (string line in File.ReadAllLines(path))
        {
            string[] parts = line.Split('\t');
            if (parts.Length != 3)
            {
                continue;
            }
            string key = Unescape(parts[1]), text = Unescape(parts[2]);
            values[key] = parts[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
                : parts[0] == "f" ? float.Parse(text, CultureInfo.InvariantCulture)
                : (object)text;
        }
    }

    private static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

    private static string Unescape(string s)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < s.Length; i++)
        {
            if (s[i] == '\\' && i + 1 < s.Length)
            {
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            else
            {
                sb.Append(s[i]);
            }
        }
        return sb.ToString();
    }

    internal static void ResetAll()
    {
        values.Clear();
        path = null;
    }
}

/// <summary>A scene loading in the background: progress 0, 0.3, 0.6, 0.9 over frames, then the scene replaces the current one.</summary>
public class AsyncOperation : YieldInstruction
{
    internal int m_Scene;
    internal int m_StartFrame;
    internal int m_Steps;

    public float progress { get; internal set; }
    public bool isDone { get; internal set; }
    public bool allowSceneActivation { get; set; } = true;
}
