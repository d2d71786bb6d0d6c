/*
 * Stores an experience award, 15 by default, beside a required DmgTaker.
 */
using UnityEngine;

namespace Animals
{
    [RequireComponent(typeof(DmgTaker))]
    public class ExpSource : MonoBehaviour
    {

        public int expForKilling = 15;
    }
}
