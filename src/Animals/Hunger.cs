/*
 * Hunger is a drained Parameter whose zero ends the run: ValueIsZero sends an analytics event in
 * mission or survival mode and opens the lose screen. Its maximum is the base value plus the
 * summed upgrade bonuses, recomputed by ChangeCurrentMaxValue after Upgradeble raises or resets
 * the level. Every recompute and Start refresh the stats screen's hunger upgrade widgets, for the
 * current player only.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Animals
{
    public class Hunger : Parameter
    {
        public override void ChangeCurrentMaxValue(bool setCurrentToMax)
        {
            
            // Example: defMaxValue 100 with bonuses 10 and 20 at currentLVL 1 gives 110; with no
            // levels configured maxValue stays as it is.
            if (valuePerLevel.Count > 0)
            {
                maxValue = defMaxValue + statValue;
            }
            
            // UpgradeStat passes false, keeping the current value while the maximum grows;
            // ClearStat passes true and refills the bar.
            if (setCurrentToMax)
            {
                currentValue = maxValue;
            }
            UpdateDataOfUpgradeCost();
        }

        /// <summary>
        /// Called from Parameter's currentValue setter once the value is at or below zero after
        /// Start has finished.
        /// </summary>
        public override void ValueIsZero()
        {
            Debug.Log("Lose hunger");
            DataController dataController = MainController.instance.GetController<DataController>();
            if (dataController.currentPlayMode== DataController.mode.MISSION)
            {
                string eventName = "LoseMissionHunger";
                // The event carries animal, location, mode and mission as strings from
                // DataController; mission is sent in survival mode as well.
                Dictionary<string, System.Object> eventData = new Dictionary<string, System.Object>();
                eventData.Add("animal", dataController.currentAnimal.ToString());
                eventData.Add("location", dataController.currentLocation.ToString());
                eventData.Add("mode", dataController.currentPlayMode.ToString());
                eventData.Add("mission", dataController.currentMission.ToString());
                UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);
            }
            else if (dataController.currentPlayMode == DataController.mode.SURVIVLE)
            {
                string eventName = "LoseSurvivleHunger";
                Dictionary<string, System.Object> eventData = new Dictionary<string, System.Object>();
                eventData.Add("animal", dataController.currentAnimal.ToString());
                eventData.Add("location", dataController.currentLocation.ToString());
                eventData.Add("mode", dataController.currentPlayMode.ToString());
                eventData.Add("mission", dataController.currentMission.ToString());
                UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);
            }
            // Other play modes send no event but still show the lose screen.
            MainController.instance.GetController<GUIController>().showScreen<ScreenLose>();

        }

        public new void Start()
        {
            // Parameter's Start first loads the level through Upgradeble.Start, so the refresh
            // below sees the loaded level and maximum.
            base.Start();

            UpdateDataOfUpgradeCost();
        }

        /// <summary>
        /// Refreshes the hunger upgrade UI, only for the current player. A costValue of -1 means
        /// fully upgraded. Without a stats screen nothing is shown.
        /// </summary>
        void UpdateDataOfUpgradeCost()
        {
            Debug.Log(0);
            if (GetComponent<Player>() &&MainController.instance.GetController<AnimalController>().currentPlayer.Equals(GetComponent<Player>()))
            {
                var guiController = MainController.instance.GetController<GUIController>();
                Debug.Log(1);
                if (guiController != null)
                {
                    Debug.Log(2);
                    ScreenStats screenStats =  guiController.FindScreen<ScreenStats>() as ScreenStats;
                    // The maxed branch fills the slider, disables the button and returns, so the
                    // cost branch below never writes over it.
                    if (costValue==-1 && screenStats)
                    {
                        if (screenStats.upgradeHungerCost != null)
                        {
                            screenStats.upgradeHungerCost.text = "maxed";
                        }
                        if (screenStats.upgradeHungerButton!=null)
                        {
                            screenStats.upgradeHungerButton.interactable = false;
                        }
                        if (screenStats.upgradeHungerSlider!=null)
                        {
                            screenStats.upgradeHungerSlider.value = 1;
                        }
                       if (screenStats.currentHungerValue!=null)
                        {
                            screenStats.currentHungerValue.text = maxValue.ToString();
                        }
                        return;
                    }
                    Debug.Log(screenStats != null);
                    if (screenStats)
                    {
                        Debug.Log(screenStats.currentHungerValue!=null);
                        if (screenStats.upgradeHungerCost != null)
                        {
                            screenStats.upgradeHungerCost.text = costValue.ToString();
                        }
                        if (screenStats.upgradeHungerSlider != null)
                        {
                            // Example: level 2 of 5 gives 0.4. An empty valuePerLevel makes
                            // costValue -1 at level 0, so the maxed branch handles that case
                            // instead.
                            screenStats.upgradeHungerSlider.value = (float)currentLVL / valuePerLevel.Count;
                        }
                        if (screenStats.currentHungerValue != null)
                        {
                            // Shows the maximum, not the current drained value.
                            screenStats.currentHungerValue.text = maxValue.ToString();
                        }
                    }
                }
            }
        }
    }

}
