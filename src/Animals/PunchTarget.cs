using UnityEngine;

namespace Animals
{
    /// <summary>
    /// While isPunched, Entity ignores movement; isCanGroud lets the next ground check clear it.
    /// </summary>
    public class PunchTarget : MonoBehaviour
    {
        public bool isPunched;
        public bool isCanGroud;
    }
}
