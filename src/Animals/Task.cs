using UnityEngine;

namespace Animals
{
    /// <summary>
    /// One step of a mission: done once Progress has been counted goal times.
    /// </summary>
    public class Task : MonoBehaviour
    {
        public int goal = 1;
        public int progress;

        [HideInInspector]
        public Mission mission;

        public virtual void Begin()
        {

        }

        public void Progress()
        {
            progress++;
            if (progress >= goal)
            {
                mission.TaskDone();
            }
        }
    }
}
