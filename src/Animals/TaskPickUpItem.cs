using System.Collections.Generic;

namespace Animals
{
    /// <summary>
    /// Counts the items of itemType picked up; Item reads the list of items that count.
    /// </summary>
    public class TaskPickUpItem : Task
    {
        public Item.ItemType itemType;
        public List<Item> items = new List<Item>();
    }
}
