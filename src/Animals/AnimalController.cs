using UnityEngine;

namespace Animals
{
    /// <summary>
    /// Picks the scene's player animal of the kind chosen in the menu; the other player animals
    /// are put away.
    /// </summary>
    public class AnimalController : Controller
    {
        public enum EntityTypes
        {
            Wolf,
            Deer,
            Rabbit,
            Bear,
            Boar
        }

        public Player currentPlayer;

        public override void Init()
        {
            base.Init();
            DataController dataController = MainController.instance.GetController<DataController>();
            foreach (Player player in FindObjectsOfType<Player>())
            {
                if (player.animalType == dataController.currentAnimal)
                {
                    currentPlayer = player;
                }
                else
                {
                    player.gameObject.SetActive(false);
                }
            }
        }
    }
}
