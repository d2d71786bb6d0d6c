/*
 * Provides debug-build-only helpers that change the time scale, scale the current player's
 * movement force and teleport the player near the goal of a reach task.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Animals
{
    public class Cheats : MonoBehaviour
    {
        private float baseMovementForce;

        public void Start()
        {
            if (!Debug.isDebugBuild)
                this.gameObject.SetActive(false);
            else
                this.gameObject.SetActive(true);
        }

        public void SetTimeScale(float time)
        {
            Time.timeScale = time;
        }

        public void SetPlayerSpeed(float multiplyer)
        {
            // The unscaled force is captured on the first call, so later multipliers scale from it
            // rather than compounding; for example 2 and then 3 give three times the base.
            if (baseMovementForce == 0)
            {
                baseMovementForce = MainController.instance.GetController<AnimalController>().currentPlayer.movementForce;
            }

            MainController.instance.GetController<AnimalController>().currentPlayer.movementForce = baseMovementForce * multiplyer;
        }

        public void tpNearTheFinish()
        {
            // Only a TaskReach has a finish point, so for other task types nothing happens.
            if (MainController.instance.GetController<MissionController>().currentMission.currentTask is TaskReach)
            {
                Transform target = (MainController.instance.GetController<MissionController>().currentMission.currentTask as TaskReach).pointFinish.transform;
                // PullController.FindPos receives the finish transform and 10f, and the player is
                // moved straight to the position it returns.
                var pos = MainController.instance.GetController<PullController>().FindPos(target, 10f);
                MainController.instance.GetController<AnimalController>().currentPlayer.transform.position = pos;
            }
        }
    }
}
