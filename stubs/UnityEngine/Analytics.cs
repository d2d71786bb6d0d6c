// Stand-in for the Unity engine: UnityEngine.Analytics custom events, written to the log.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine.Analytics;

public enum AnalyticsResult
{
    Ok,
    NotInitialized,
    AnalyticsDisabled,
    TooManyItems,
    SizeLimitReached,
    TooManyRequests,
    InvalidData,
    UnsupportedPlatform
}

public static class Analytics
{
    /// <summary>Logs "Analytics name k=v k=v ..." in the dictionary's order.</summary>
    public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
    {
        StringBuilder sb = new StringBuilder("Analytics ").Append(customEventName);
        if (eventData != null)
        {
            foreach (KeyValuePair<string, object> kv in eventData)
            {
                sb.Append(' ').Append(kv.Key).Append('=').Append(Convert(kv.Value));
            }
        }
        Debug.Log(sb.ToString());
        return AnalyticsResult.Ok;
    }

    private static string Convert(object value) => value == null ? "null" : System.Convert.ToString(value, CultureInfo.InvariantCulture);
}
