/*
 * Sets the lock state of the mode buttons and picks the mission and survival mode images for the
 * current location each time the screen is enabled. Survival is always open. Mission mode opens
 * only once DataController contains mission 1, and FindSprite looks up both images in the sprites
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Animals
{
    public class ScreenSelectMode : Screen
    {
        public List<ButtonMode> modeButtons;
        public Image mission_mode, survive_mode;
        DataController data;
        private void OnEnable()
        {
            ModeUnlock();
        }
        void ModeUnlock()
        {
            data = MainController.instance.GetController<DataController>();
            foreach (ButtonMode modeButton in modeButtons)
            {
                if (modeButton.buttonMode == DataController.mode.SURVIVLE)//Выживание разблокировано всегда
                {
                    modeButton.lockImg.SetActive(false);
                    modeButton.btn.interactable = true;
                }
                // A survival button fails both mission checks here, so the unlock just set above
                // is kept.
                if (modeButton.buttonMode == DataController.mode.MISSION && data.dataContainsMission(1))
                {
                    modeButton.lockImg.SetActive(false);
                    modeButton.btn.interactable = true;
                }
                else if (modeButton.buttonMode == DataController.mode.MISSION && !data.dataContainsMission(1))
                {
                    modeButton.lockImg.SetActive(true);
                    modeButton.btn.interactable = false;
                }

            }
            // If no sprites entry has the current location, FindSprite returns null and the image
            // is given a null sprite.
            mission_mode.sprite = FindSprite(data.currentLocation, DataController.mode.MISSION);
            survive_mode.sprite = FindSprite(data.currentLocation, DataController.mode.SURVIVLE);
        }

        public List<ModeSpriteInfo> sprites = new List<ModeSpriteInfo>();

        public Sprite FindSprite(DataController.location location,DataController.mode mode)
        {
            // Returns from the first entry whose location matches, choosing its mission or
            // survival sprite by mode; later entries for the same location are never read.
            foreach(var spriteInfo in sprites)
            {
                if (mode.Equals(DataController.mode.MISSION) && spriteInfo.location.Equals(location))
                {
                    return spriteInfo.mode_mission_img;
                }
                else if (mode.Equals(DataController.mode.SURVIVLE) && spriteInfo.location.Equals(location))
                {
                    return spriteInfo.mode_survive_img;
                }
            }
            return null;
        }


    }
    [System.Serializable]
    public class ModeSpriteInfo
    {
        public DataController.location location;
        public Sprite mode_mission_img;
        public Sprite mode_survive_img;
    }
}
