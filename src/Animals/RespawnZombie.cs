/*
 * Kills any collider tagged NPC that enters this trigger and has an NPC component, by passing
 * 99999 damage to its DmgTaker.
 */
using UnityEngine;

namespace Animals
{
    public class RespawnZombie : MonoBehaviour {

	
        void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("NPC"))
            {
                if (other.GetComponent<NPC>() != null)
                {
                    other.GetComponent<DmgTaker>().TakeDMG(99999,false);
                }
            }
        }
    }
}
