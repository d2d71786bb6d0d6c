/*
 * A pickup that reacts when a Player collides with it. It may advance the current mission task,
 * plays a sound, adds one gold for coins, and then destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Animals
{
    public class Item : MonoBehaviour
    {

        public enum ItemType
        {
            CARROT = 0,
            COIN = 1,
            MUSHROOM = 2,
            WINGS = 3,
        }
        public ItemType currentType;

        private void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.GetComponent<Player>())
            {
                DataController dc = MainController.instance.GetController<DataController>();
                Task t = MainController.instance
                    .GetController<MissionController>().currentMission.currentTask;
                // Progress needs mission mode and a current TaskPickUpItem whose itemType equals
                // this item's type.
                if (dc != null && dc.currentPlayMode == DataController.mode.MISSION
                    && t != null && t as TaskPickUpItem && (t as TaskPickUpItem).itemType == currentType)
                {
                    TaskPickUpItem tpui = t as TaskPickUpItem;
                    // If the task lists specific items, only those count, and each is removed once
                    // collected. With an empty list, any item of that type counts. An item of the
                    // right type that a non-empty list leaves out gives no progress.
                    if (tpui.items.Count > 0 && tpui.items.Contains(this))
                    {
                        t.Progress();
                        tpui.items.Remove(this);

                    }
                    else if (tpui.items.Count == 0)
                    {
                        t.Progress();
                    }
                }

                // The sound is chosen by the animal of the player that picks the item up.
                MainController.instance.GetController<SoundController>()
                    .PlayMonoSoundForNPC(collision.gameObject.GetComponent<Player>().animalType, SoundController.npsSoundType.dying, false);

                if (currentType == ItemType.COIN)
                {
                    MainController.instance.GetController<GoldController>().gold++;
                }
                Destroy(gameObject);
            }
        }

    }
}
