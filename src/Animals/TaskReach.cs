/*
 * A mission step that ends on arrival. Begin points the navigation arrow, if there is one, at
 * pointFinish. Each frame, Update checks whether the current player is within reachDistance of
 * that point, and on arrival it turns the arrow off and reports progress.
 */
using UnityEngine;

namespace Animals
{
    /// <summary>
    /// Done when the player comes within reachDistance of pointFinish; the navigation arrow points
    /// there meanwhile.
    /// </summary>
    public class TaskReach : Task
    {
        public Transform pointFinish;
        public float reachDistance = 3f;

        public override void Begin()
        {
            if (NavigationArrow.Instance != null)
            {
                NavigationArrow.Instance.StartArrow(pointFinish);
            }
        }

        void Update()
        {
            Player player = MainController.instance.GetController<AnimalController>().currentPlayer;
            // With the default goal of 1, the first Progress moves currentTask on, so this check
            // stops. A larger goal counts once per frame spent in range.
            if (mission != null && mission.currentTask == this
                && Vector3.Distance(player.transform.position, pointFinish.position) <= reachDistance)
            {
                if (NavigationArrow.Instance != null)
                {
                    NavigationArrow.Instance.OffArrow();
                }
                Progress();
            }
        }
    }
}
