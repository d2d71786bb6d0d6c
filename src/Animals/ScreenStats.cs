/*
 * Stats screen holding references to upgrade costs, sliders, current values, gold, experience and
 * family slots. It plays a click sound when shown and when hidden. ChangeFamilySize and
 * ChangeChildsSize fill a fixed row of family slots: the first amount slots are shown with the
 * shared avatar, the rest are hidden, and every slot gets its name from the matching list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Animals
{
    public class ScreenStats : Screen
    {

        [Header("Stats upgrade")]
        public Text upgradeHPCost;
        public Text upgradeHungerCost;
        public Text upgradeWaterCost;
        public Text upgradeDmgCost;

        public Button upgradeHPButton;
        public Button upgradeHungerButton;
        public Button upgradeWaterButton;
        public Button upgradeDmgButton;

        public Slider upgradeHPSlider;
        public Slider upgradeHungerSlider;
        public Slider upgradeWaterSlider;
        public Slider upgradeDmgSlider;

        public Text currentHPValue;
        public Text currentDmgValue;
        public Text currentWaterValue;
        public Text currentHungerValue;

        [Header("Gold info")]
        public Text upgradeGoldInfo;

        [Header("Profile info")]
        public Slider expSliderBar;
        public Text expInfo;
        public Text currentLevel;

        [Header("Family")]
        public List<FamilyMemberGUI> familyMembers;
        public List<FamilyMemberGUI> familyChildes;
        public Text youDontHaveFamilyMembers;
        public Text youDontHaveFamilyChildes;

        public Sprite avatar;

        private void Start()
        {

        }

        private void OnEnable()
        {
            SoundController controller = MainController.instance.GetController<SoundController>();
            if (controller != null)
            {
                controller.PlayMonoSoundForGUI(SoundController.gameSoundType.click);
            }
        }

        private void OnDisable()
        {
            // Only OnDisable checks that MainController.instance exists before using it; OnEnable
            // does not.
            if (MainController.instance != null)
            {
                SoundController controller = MainController.instance.GetController<SoundController>();
                if (controller != null)
                {
                    controller.PlayMonoSoundForGUI(SoundController.gameSoundType.click);
                }
            }
        }

        public void ChangeFamilySize(int amount, List<string> names)
        {
            // names must have exactly one entry per slot, hidden slots included; otherwise an
            // error is logged and nothing changes.
            if (familyMembers.Count == names.Count)
            {
                for (int i = 0; i < familyMembers.Count; i++)
                {
                    // Example: amount 2 with four slots shows slots 0 and 1 and hides 2 and 3;
                    // amount 0 hides all four and shows the label.
                    if (i < amount)
                    {
                        familyMembers[i].container.gameObject.SetActive(true);
                        familyMembers[i].animalIcon.sprite = avatar;
                        // The "no family" label is hidden here and shown again when amount is zero.
                        youDontHaveFamilyMembers.enabled = false;
                    }
                    else
                    {
                        familyMembers[i].container.gameObject.SetActive(false);
                        youDontHaveFamilyMembers.enabled = amount <= 0;
                    }
                    // Names are written to hidden slots as well.
                    familyMembers[i].familyName.text = names[i];
                }
            }
            else
            {
                Debug.LogError("Количество имён взрослых не сопоставимо с количеством членов семьи!");
            }
        }

        public void ChangeChildsSize(int amount, List<string> names)
        {
            // Mirrors ChangeFamilySize for the children row: the same count check and the same
            // show and hide rule, with its own label.
            if (familyChildes.Count == names.Count)
            {
                for (int i = 0; i < familyChildes.Count; i++)
                {
                    if (i < amount)
                    {
                        familyChildes[i].container.gameObject.SetActive(true);
                        familyChildes[i].animalIcon.sprite = avatar;
                        youDontHaveFamilyChildes.enabled = false;
                    }
                    else
                    {
                        familyChildes[i].container.gameObject.SetActive(false);
                        youDontHaveFamilyChildes.enabled = amount <= 0;
                    }
                    familyChildes[i].familyName.text = names[i];
                }
            }
            else
            {
                Debug.LogError("Количество имён детей не сопоставимо с количеством членов семьи!");
            }
        }

    }

    /// <summary>
    /// One family slot set in the inspector: the object switched on and off, its icon and its name
    /// label.
    /// </summary>
    [System.Serializable]
    public class FamilyMemberGUI
    {
        public Transform container;
        public Image animalIcon;
        public Text familyName;
    }

}
