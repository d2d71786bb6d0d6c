/*
 * Sets each location button to locked or unlocked whenever the screen is enabled, based on whether
 * DataController holds that location.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Animals
{
    public class ScreenSelectLocation : Screen
    {
        public List<ButtonLocation> locationButtons;
        DataController data;
        private void OnEnable()
        {
            LocationButtonsUnlock();
        }

        void LocationButtonsUnlock()
        {
            data = MainController.instance.GetController<DataController>();
            foreach (ButtonLocation button in locationButtons)
            {
                // Both branches set the lock image and the interactable flag, so a button unlocked
                // earlier is locked again if its data is gone.
                if (data.dataContainsLocation(button.buttonLocation))
                {
                    button.lockImg.SetActive(false);
                    button.btn.interactable = true;
                }
                else
                {
                    button.lockImg.SetActive(true);
                    button.btn.interactable = false;
                }
            }
        }
    }
}
