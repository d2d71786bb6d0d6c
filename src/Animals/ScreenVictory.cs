/*
 * Victory screen. Each time it is enabled, it shows the current mission's gold reward, plays the
 * win sound, and shows the next-mission button unless the current mission is the last in the list.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Animals
{
    public class ScreenVictory : Screen
    {

        public Text goldAmount;
        public Button nextMissionButton;

        public void OnEnable()
        {
            // Checks the label's text rather than the label itself, so goldAmount must be
            // assigned.
            if (goldAmount.text != null)
            {
                goldAmount.text = MainController.instance
                    .GetController<MissionController>()
                    .currentMission.goldForComplite.ToString();
            }
            MainController.instance
                .GetController<SoundController>()
                .PlayMonoSoundForGUI(SoundController.gameSoundType.win);
            DataController dc = MainController.instance.GetController<DataController>();
            // With 5 missions, index 4 gives 4 + 1 >= 5, so the last mission hides the next
            // button; any other mission shows it again.
            if (dc.currentMission + 1 >= MainController.instance.GetController<MissionController>().missions.Count)
            {
                nextMissionButton.gameObject.SetActive(false);
            }
            else
            {
                nextMissionButton.gameObject.SetActive(true);
            }
        }
    }
}
