/*
 * Ties a menu button to one play mode: a click stores buttonMode as the static menu choice, then
 * either shows the mission list or, for survival, resets the mission and loads the current
 * location's level.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Animals
{
    /// <summary>
    /// A play mode: missions lead on to the mission list, survival loads the location's level.
    /// </summary>
    public class ButtonMode : MonoBehaviour
    {
        public DataController.mode buttonMode;
        public Button btn;
        public GameObject lockImg;

        void Awake()
        {
            btn.onClick.AddListener(OnClick);
        }

        void OnClick()
        {
            DataController data = MainController.instance.GetController<DataController>();
            data.currentPlayMode = buttonMode;
            if (buttonMode == DataController.mode.MISSION)
            {
                MainController.instance.GetController<GUIController>().showScreen<ScreenSelectMission>();
            }
            else
            {
                data.currentMission = 0;
                // The scene name is the location's enum name, so location.HILLS loads the scene
                // "HILLS".
                Loading.LoadLevel(data.currentLocation.ToString());
            }
        }
    }
}
