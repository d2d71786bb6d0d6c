/*
 * Runs a mission's tasks in list order. Begin starts the first task, and each task calls TaskDone
 * when it reaches its goal, which starts the next one. After the last task, currentTask is
 * cleared, goldForComplite is added to the saved gold, the unlocked count is raised and the
 * victory screen is shown.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Animals
{
    /// <summary>
    /// Runs its tasks one after another. When the last is done it pays goldForComplite, unlocks
    /// the next mission and shows the victory screen.
    /// </summary>
    public class Mission : MonoBehaviour
    {
        public List<Task> tasks = new List<Task>();
        public int goldForComplite;
        public Task currentTask;

        int currentTaskIndex;

        public void Begin()
        {
            currentTaskIndex = 0;
            // An empty tasks list makes tasks[0] throw here.
            BeginTask();
        }

        void BeginTask()
        {
            currentTask = tasks[currentTaskIndex];
            // Task.Progress reports through this link, so it must be set before the task begins.
            currentTask.mission = this;
            currentTask.Begin();
        }

        public void TaskDone()
        {
            currentTaskIndex++;
            if (currentTaskIndex < tasks.Count)
            {
                BeginTask();
                return;
            }
            // With no current task, TaskReach's check stops matching.
            currentTask = null;

            MainController.instance.GetController<GoldController>().gold += goldForComplite;
            DataController dataController = MainController.instance.GetController<DataController>();
            // Unlocking only moves up: finishing mission 2 sets levelUnloced to 3, and a later
            // replay of mission 0 leaves it at 3.
            if (dataController.levelUnloced < dataController.currentMission + 1)
            {
                dataController.levelUnloced = dataController.currentMission + 1;
            }
            MainController.instance.GetController<GUIController>().showScreen<ScreenVictory>();
        }
    }
}
