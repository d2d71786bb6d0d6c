using System.Collections.Generic;

namespace Animals
{
    /// <summary>
    /// Counts the animals of the allowed types that the player bites, each once.
    /// </summary>
    public class TaskAttack : Task
    {
        public List<AnimalController.EntityTypes> allowedTypes = new List<AnimalController.EntityTypes>();
        public List<DmgTaker> alreadyAttacked = new List<DmgTaker>();

        public bool isAlreadyBited(DmgTaker dmgTaker)
        {
            return alreadyAttacked.Contains(dmgTaker);
        }

        public bool isTypeAllowed(AnimalController.EntityTypes type)
        {
            return allowedTypes.Contains(type);
        }
    }
}
