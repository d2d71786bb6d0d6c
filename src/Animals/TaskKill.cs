using System.Collections.Generic;

namespace Animals
{
    /// <summary>
    /// Counts the animals of the allowed types killed by the player or its team.
    /// </summary>
    public class TaskKill : Task
    {
        public List<AnimalController.EntityTypes> allowedTypes = new List<AnimalController.EntityTypes>();

        public bool isTypeAllowed(AnimalController.EntityTypes type)
        {
            return allowedTypes.Contains(type);
        }
    }
}
