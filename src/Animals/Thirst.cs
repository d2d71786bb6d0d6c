/*
 * Thirst is a drained Parameter that ends the run at zero: ValueIsZero reports a mission or
 * survival analytics event and shows the lose screen. Its maximum is the base value plus the
 * summed upgrade bonuses, recomputed by ChangeCurrentMaxValue whenever Upgradeble changes the
 * level. Each recompute and Start then redraw the stats screen's water upgrade widgets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Animals 
{
    public class Thirst : Parameter
    {
        public override void ChangeCurrentMaxValue(bool setCurrentToMax)
        {
            
            // Example: defMaxValue 80 with bonuses 20 and 20 at currentLVL 2 gives 120; without
            // configured levels maxValue is left unchanged.
            if (valuePerLevel.Count > 0)
            {
                maxValue = defMaxValue + statValue;
            }
           
            // An upgrade passes false and keeps the current thirst; a reset passes true and fills
            // it to the new maximum.
            if (setCurrentToMax)
            {
                currentValue = maxValue;
            }
            UpdateDataOfUpgradeCost();
        }

        /// <summary>
        /// Called by Parameter's setter when thirst reaches zero or less once Start has completed.
        /// </summary>
        public override void ValueIsZero()
        {
            Debug.Log("Lose Thirst");
            DataController dataController = MainController.instance.GetController<DataController>();
            if (dataController.currentPlayMode == DataController.mode.MISSION)
            {
                string eventName = "LoseMissionThirst";
                // Same payload as the survival event: animal, location, mode and mission, each as
                // a string.
                Dictionary<string, System.Object> eventData = new Dictionary<string, System.Object>();
                eventData.Add("animal", dataController.currentAnimal.ToString());
                eventData.Add("location", dataController.currentLocation.ToString());
                eventData.Add("mode", dataController.currentPlayMode.ToString());
                eventData.Add("mission", dataController.currentMission.ToString());
                UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);
            }
            else if (dataController.currentPlayMode == DataController.mode.SURVIVLE)
            {
                string eventName = "LoseSurvivleThirst";
                Dictionary<string, System.Object> eventData = new Dictionary<string, System.Object>();
                eventData.Add("animal", dataController.currentAnimal.ToString());
                eventData.Add("location", dataController.currentLocation.ToString());
                eventData.Add("mode", dataController.currentPlayMode.ToString());
                eventData.Add("mission", dataController.currentMission.ToString());
                UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);
            }
            // Modes other than mission and survival skip analytics but still lose.
            MainController.instance.GetController<GUIController>().showScreen<ScreenLose>();
        }

        public new void Start()
        {
            // Parameter's Start loads the level through Upgradeble.Start and sets the maximum
            // before the widgets are first drawn.
            base.Start();

            UpdateDataOfUpgradeCost();
        }

        /// <summary>
        /// Unlike Hunger, this does not check for the current player. A costValue of -1 means fully
        /// upgraded. Without a stats screen nothing is shown.
        /// </summary>
        void UpdateDataOfUpgradeCost()
        {
                // The stats screen is looked up on every refresh; without a GUIController the
                // widgets are left untouched.
                var guiController = MainController.instance.GetController<GUIController>();
                if (guiController != null)
                {
                ScreenStats screenStats = guiController.FindScreen<ScreenStats>() as ScreenStats;
                    // When maxed the cost reads maxed, the button is disabled, the slider is full
                    // and the method returns before the cost branch.
                    if (costValue == -1 && screenStats)
                    {
                        if (screenStats.upgradeWaterCost != null)
                        {
                            screenStats.upgradeWaterCost.text = "maxed";
                        }
                        if (screenStats.upgradeWaterButton != null)
                        {
                            screenStats.upgradeWaterButton.interactable = false;
                        }
                        if (screenStats.upgradeWaterSlider != null)
                        {
                            screenStats.upgradeWaterSlider.value = 1;
                        }
                        if (screenStats.currentWaterValue != null)
                        {
                            screenStats.currentWaterValue.text = maxValue.ToString();
                        }
                        return;
                    }
                if (screenStats)
                    {
                    if (screenStats.upgradeWaterCost != null)
                        {
                            screenStats.upgradeWaterCost.text = costValue.ToString();
                        }
                        if (screenStats.upgradeWaterSlider != null)
                        {
                            // Example: level 3 of 4 gives 0.75; the float cast keeps the fraction.
                            screenStats.upgradeWaterSlider.value = (float)currentLVL / valuePerLevel.Count;
                        }
                        if (screenStats.currentWaterValue != null)
                        {
                            screenStats.currentWaterValue.text = maxValue.ToString();
                        }
                        if (screenStats.currentWaterValue != null)
                        {
                            screenStats.currentWaterValue.text = maxValue.ToString();
                        }
                    }
            }
        }
    }

}
