using System.Collections.Generic;
using UnityEngine;

namespace Animals
{
    /// <summary>
    /// Holds the level's missions and runs the one chosen in the menu. In survival no mission runs,
    /// so the current mission has no current task.
    /// </summary>
    public class MissionController : Controller
    {
        public List<Mission> missions = new List<Mission>();
        public Mission currentMission;

        public override void Init()
        {
            base.Init();
            DataController dataController = MainController.instance.GetController<DataController>();
            if (dataController.currentPlayMode == DataController.mode.MISSION)
            {
                currentMission = missions[dataController.currentMission];
                currentMission.Begin();
            }
            else
            {
                currentMission = missions[0];
            }
        }

        /// <summary>
        /// Called by the victory screen's next-mission button: loads the level again with the next
        /// mission chosen.
        /// </summary>
        public void NextMission()
        {
            DataController dataController = MainController.instance.GetController<DataController>();
            dataController.currentMission++;
            Loading.LoadLevel(dataController.currentLocation.ToString());
        }
    }
}
