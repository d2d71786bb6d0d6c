/*
 * Applies per-layer culling distances to this object's camera.
 */
using UnityEngine;



public class CullDistances : MonoBehaviour
{
    public float[] distances;

    /// <summary>
    /// Reassigned every frame, so changes to distances take effect while the game is running.
    /// </summary>
    void Update()
    {
        Camera cam = GetComponent<Camera>();
        cam.layerCullDistances = distances;
    }
}
