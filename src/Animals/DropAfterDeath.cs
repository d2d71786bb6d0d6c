/*
 * When this object is destroyed during play, it spawns dropedEntity at its own position and
 * rotation. It skips the spawn if the application is quitting, MainController is missing, or the
 * GUIController reports a restart. OnApplicationQuit runs before the quit-time teardown, so the
 * flag it sets keeps that teardown from spawning drops.
 */
using UnityEngine;

namespace Animals
{
    public class DropAfterDeath : MonoBehaviour
    {

        public GameObject dropedEntity;

        bool isExit = false;

        void OnApplicationQuit()
        {
            isExit = true;
        }

        void OnDestroy()
        {
            if(!isExit)
            {
                if (MainController.instance && MainController.instance.GetController<GUIController>() && !MainController.instance.GetController<GUIController>().isRestarting)
                {
                    NPC currentNPC = GetComponent<NPC>();
                    if (currentNPC && currentNPC.getDmgFrom != null)
                    {
                        Instantiate(dropedEntity, transform.position, transform.rotation);
                    }
                    else
                    {
                        Instantiate(dropedEntity, transform.position, transform.rotation);
                    }
                }
            }
        }
    }
}
