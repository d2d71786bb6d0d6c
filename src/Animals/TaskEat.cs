using System.Collections.Generic;

namespace Animals
{
    /// <summary>
    /// Counts the food eaten of the listed types.
    /// </summary>
    public class TaskEat : Task
    {
        public List<Food.FoodType> foodTypes = new List<Food.FoodType>();

        public bool hasFoodType(Food.FoodType foodType)
        {
            return foodTypes.Contains(foodType);
        }
    }
}
