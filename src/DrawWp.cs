/*
 * Holds the gizmo type, colour and size as Inspector settings.
 */
using UnityEngine;



public class DrawWp : MonoBehaviour
{

    public GizmoType gizmoType;
    public Color gizmoColor = Color.yellow;
    public float size = 2;

    void OnDrawGizmos()
    {

    }
}
