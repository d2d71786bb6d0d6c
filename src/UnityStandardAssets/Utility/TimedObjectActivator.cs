using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectActivator : MonoBehaviour
    {
        public enum Action { Activate, Deactivate, Destroy, ReloadLevel, Call }

        [System.Serializable] public class Entry
        {
            public GameObject target;               // the game object to target
            public Action action;                   // the action to perform on the target
            public float delay;                // the delay after which to perform the action
        }

        [System.Serializable] public class Entries
        {
            public Entry[] entries;                 // the entries describing the actions to be performed
        }

        public Entries entries = new Entries();     // the entries for this object


        /// <summary>
        /// All entries are scheduled at once in Awake, so each delay counts from this object's
        /// Awake. Each entry runs on its own, not one after another.
        /// </summary>
        private void Awake()
        {
            // loop through all entries, calling the routine for each one
            foreach (Entry entry in entries.entries)
            {
                switch (entry.action)
                {
                    case Action.Activate:
                        // These coroutines belong to this component, so they stop if this
                        // GameObject is deactivated or destroyed before the delay ends.
                        StartCoroutine(Activate(entry));
                        break;

                    case Action.Deactivate:
                        StartCoroutine(Deactivate(entry));
                        break;

                    case Action.Destroy:
                        // Unity schedules the destruction itself after delay seconds, so no
                        // coroutine is needed.
                        Destroy(entry.target, entry.delay);
                        break;

                    case Action.ReloadLevel:
                        StartCoroutine(ReloadLevel(entry));
                        break;
                }
            }
        }


        private IEnumerator Activate(Entry entry)
        {
            // A delay of 0 still waits until at least the next frame.
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(true);
        }


        private IEnumerator Deactivate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(false);
        }


        private IEnumerator ReloadLevel(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            // Reloads the scene that is currently loaded, by its index.
            Application.LoadLevel(Application.loadedLevel);
        }
    }
}
