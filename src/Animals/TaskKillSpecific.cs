using System.Collections.Generic;

namespace Animals
{
    /// <summary>
    /// Counts the listed animals killed; DmgTaker takes each off the list as it dies.
    /// </summary>
    public class TaskKillSpecific : Task
    {
        public List<DmgTaker> dmgTakers = new List<DmgTaker>();

        public bool isQuestTarget(DmgTaker dmgTaker)
        {
            return dmgTakers.Contains(dmgTaker);
        }
    }
}
