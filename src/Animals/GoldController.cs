/*
 * Keeps the player's gold in PlayerPrefs under PrefsKey with no cached copy. Each read goes to
 * PlayerPrefs, and each set writes the value and refreshes the stats screen's gold text. Init
 * shows the saved amount when the controller starts.
 */
using UnityEngine;

namespace Animals
{
    /// <summary>
    /// The player's gold, kept in PlayerPrefs and shown on the stats screen.
    /// </summary>
    public class GoldController : Controller
    {
        public string PrefsKey = "gold";

        public int gold
        {
            // Reads 0 when nothing is saved under the key yet.
            get { return PlayerPrefs.GetInt(PrefsKey, 0); }
            set
            {
                PlayerPrefs.SetInt(PrefsKey, value);
                ShowGold();
            }
        }

        public override void Init()
        {
            base.Init();
            ShowGold();
        }

        void ShowGold()
        {
            GUIController vGUIController = MainController.instance.GetController<GUIController>();
            if (vGUIController != null)
            {
                // FindScreen also searches hidden screens, so the text stays current while the
                // stats screen is closed.
                ScreenStats vGUIStats = vGUIController.FindScreen<ScreenStats>() as ScreenStats;
                if (vGUIStats != null && vGUIStats.upgradeGoldInfo != null)
                {
                    vGUIStats.upgradeGoldInfo.text = gold.ToString();
                }
            }
        }
    }
}
