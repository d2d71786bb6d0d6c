// Stand-in for the RCC (Realistic Car Controller) asset's car camera: only the follow distance and height the game sets.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    public float distance = 6f;
    public float height = 2f;
}
