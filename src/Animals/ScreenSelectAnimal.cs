/*
 * Refreshes the animal selection screen from DataController. Each animal button is shown and
 * enabled or hidden according to the current location. The container is resized to fit only the
 * visible buttons, and the background sprite is set from the entry for the current location.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Animals
{
    public class ScreenSelectAnimal : Screen
    {
        public List<ButtonAnimal> animalButtons;
        DataController data;
        public List<ImageDataForBackgrounds> imgsDataForBG = new List<ImageDataForBackgrounds>();

        public RectTransform container;
        public float elementWidth, padding;

        public Image backGroundImg;
        private void OnEnable()
        {
            // Unity calls OnEnable before Start on the first activation, so the first showing runs
            // the refresh twice; later re-activations run it only here.
            AnimalButtonsUnlock();
        }

        void Start()
        {
            AnimalButtonsUnlock();
        }
        void AnimalButtonsUnlock()
        {
            data = MainController.instance.GetController<DataController>();
            int i = 0;
            foreach (ButtonAnimal button in animalButtons)
            {
                if (data.dataContainsLocation(data.currentLocation, button.buttonAnimal))
                {
                    button.fullObject.SetActive(true);
                    button.lockImg.SetActive(false);
                    button.btn.interactable = true;
                    i++;
                }
                else
                {
                    // Locked buttons are hidden whole rather than shown with a lock, so they take
                    // no space in the width calculation below.
                    button.fullObject.SetActive(false);
                }
            }

            // Width counts only visible buttons, with a gap at both ends: 3 buttons of width 200
            // with padding 20 give 3*200 + 4*20 = 680.
            container.sizeDelta = new Vector2(elementWidth * i + padding * (i + 1), container.sizeDelta.y);

            foreach (var bg in imgsDataForBG)
            {
                // An entry changes the sprite only when its location equals the current one. With
                // several matches the last one wins, and with none the sprite is left as it was.
                switch (bg.locations)
                {
                    case DataController.location.FANTAZY:
                        if (data.currentLocation.Equals(DataController.location.FANTAZY))
                        {
                            backGroundImg.sprite = bg.sprite;
                        }
                        break;
                    case DataController.location.HILLS:
                        if (data.currentLocation.Equals(DataController.location.HILLS))
                        {
                            backGroundImg.sprite = bg.sprite;
                        }
                        break;
                    case DataController.location.SAVANNA:
                        if (data.currentLocation.Equals(DataController.location.SAVANNA))
                        {
                            backGroundImg.sprite = bg.sprite;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }
    [System.Serializable]
    public class ImageDataForBackgrounds
    {
        public DataController.location locations;
        public Sprite sprite;
    }
}
