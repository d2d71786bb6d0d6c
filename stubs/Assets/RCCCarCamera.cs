// Stand-in for a car-camera asset: only the follow distance and height that the game sets.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    public float distance = 6f;
    public float height = 2f;
}
