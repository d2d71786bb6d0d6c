/*
 * Marks an NPC as recruitable and shows "???" on its text indicator until a leader takes it into a
 * squad.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Animals
{
    [RequireComponent(typeof(NPC))]
    public class PossibleFamilyMember : MonoBehaviour
    {
        /// <summary>
        /// Must be assigned; the leaders hand it to the new member before removing this component.
        /// </summary>
        public TextIndicator textIndicator;

        // Use this for initialization
        void Start()
        {
            textIndicator.text = "???";
            textIndicator.gameObject.SetActive(true);
        }
    }
}
