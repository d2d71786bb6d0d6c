using System.Collections.Generic;

namespace Animals
{
    /// <summary>
    /// Counts the attackers killed while targetToProtect lives; its death loses the mission.
    /// </summary>
    public class TaskProtect : Task
    {
        public List<DmgTaker> targetsToKill = new List<DmgTaker>();
        public DmgTaker targetToProtect;

        public bool isQuestTarget(DmgTaker dmgTaker)
        {
            return targetsToKill.Contains(dmgTaker);
        }
    }
}
