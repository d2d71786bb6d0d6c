using UnityEngine.UI;

namespace Animals
{
    /// <summary>
    /// The in-game screen; shows the player's level.
    /// </summary>
    public class ScreenGame : Screen
    {
        public Text currentLevel;
    }
}
