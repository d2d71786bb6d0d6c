using UnityEngine;
using UnityEngine.SceneManagement;

namespace Animals
{
    /// <summary>
    /// Switches between the screens placed under this object, one shown at a time.
    /// </summary>
    public class GUIController : Controller
    {
        public CDIndicator attackCD;

        /// <summary>
        /// Set while the level reloads, so nothing drops from the animals the reload destroys.
        /// </summary>
        public bool isRestarting;

        public void showScreen<T>() where T : Screen
        {
            foreach (Screen screen in GetComponentsInChildren<Screen>(true))
            {
                screen.gameObject.SetActive(screen is T);
            }
        }

        /// <summary>
        /// Finds the screen even while it is hidden.
        /// </summary>
        public Screen FindScreen<T>() where T : Screen
        {
            return GetComponentInChildren<T>(true);
        }

        /// <summary>
        /// Called by the lose screen's restart button.
        /// </summary>
        public void Restart()
        {
            isRestarting = true;
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
