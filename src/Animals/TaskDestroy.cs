using System.Collections.Generic;

namespace Animals
{
    /// <summary>
    /// Counts the decorations destroyed that have one of the allowed types.
    /// </summary>
    public class TaskDestroy : Task
    {
        public List<Decoration.TypeOfDecoration> allowedTypes = new List<Decoration.TypeOfDecoration>();

        public bool isTypeAllowed(Decoration.TypeOfDecoration[] types)
        {
            foreach (Decoration.TypeOfDecoration type in types)
            {
                if (allowedTypes.Contains(type))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
