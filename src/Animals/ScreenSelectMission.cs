/*
 * Shows the mission buttons for the current animal, location and play mode each time the screen is
 * enabled. Missions up to the unlocked level are enabled and the rest are locked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Animals
{
    public class ScreenSelectMission : Screen
    {
        public List<ButtonMission> missionButtons;
        public Sprite disableBTN, enableBTN;
        DataController data;
        private void OnEnable()
        {
            HideShowButton();
        }
        void HideShowButton()
        {
            data = MainController.instance.GetController<DataController>();
            // Load must run before levelUnloced is read, so that the value belongs to the
            // currently selected animal, location and mode.
            data.Load(data.currentAnimal,data.currentLocation,data.currentPlayMode);
            int MissionInFile = data.levelUnloced;
            foreach (ButtonMission missionButton in missionButtons)
            {
                // Missions that DataController does not contain are hidden; those it contains are
                // shown either playable or locked.
                if (data.dataContainsMission(missionButton.missionNumder))
                {
                    // With levelUnloced 3, missions 1 to 3 get the enabled sprite and can be
                    // pressed, while mission 4 is locked and its stars are cleared.
                    if (missionButton.missionNumder <= MissionInFile)
                    {
                        missionButton.gameObject.SetActive(true);
                        missionButton.btn.interactable = true;
                        missionButton.btnImg.sprite = enableBTN;
                        missionButton.lockImg.SetActive(false);
                    }
                    else
                    {
                        missionButton.gameObject.SetActive(true);
                        missionButton.btn.interactable = false;
                        missionButton.btnImg.sprite = disableBTN;
                        missionButton.lockImg.SetActive(true);
                        missionButton.OffStars();
                    }
                }
                else
                {
                    missionButton.gameObject.SetActive(false);
                }
            }
        }
    }
}
