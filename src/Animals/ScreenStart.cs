/*
 * A Screen subtype with no members of its own; its behaviour comes from Screen.
 */
using UnityEngine;
using UnityEngine.Analytics;

namespace Animals
{
    public class ScreenStart : Screen
    {
    }
}
