using UnityEngine;

namespace Animals
{
    /// <summary>
    /// Base of the screens that GUIController shows and hides.
    /// </summary>
    public class Screen : MonoBehaviour
    {

    }
}
