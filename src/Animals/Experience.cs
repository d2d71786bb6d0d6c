/*
 * Tracks a level and the experience toward the next one, saving both to PlayerPrefs under PrefsLvl
 * and PrefsExp and showing them on the stats and game screens when the object is a Player.
 * Experience is added through the currentExp setter: reaching ExpToReachLevel subtracts that
 * threshold and raises currentLvl, whose setter saves the level and redraws the level text.
 * expToReach holds one threshold per level, indexed by level, and its length caps the level. Start
 * restores the level before the experience, and ClearData returns both to zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Animals
{
    [RequireComponent(typeof(DmgDealer))]
    public class Experience : MonoBehaviour
    {

        /// <summary>
        /// Screens found on the latest level change of a Player; the experience setter looks up
        /// screenStats again on its own.
        /// </summary>
        ScreenStats screenStats;
        ScreenGame screenGame;

        public string PrefsExp;
        public string PrefsLvl;

        /// <summary>
        /// Keys into locController.currentTranslation for the labels written before the level and
        /// experience numbers.
        /// </summary>
        public string LocalizationKeyLevel;
        public string LocalizationKeyExp;
        public LocalizationController locController;

        /// <summary>
        /// Setting the level saves it and refreshes the level text, shown one-based, but only on a
        /// Player. A level with no entry in expToReach is not stored.
        /// </summary>
        public int currentLvl
        {

            get
            {
                return _currentLvl;
            }
            set
            {
                // Example: with three thresholds, setting 3 is dropped, so currentLvl stays at
                // most expToReach.Count - 1.
                if (value < expToReach.Count)
                {
                    PlayerPrefs.SetInt(PrefsLvl, value);
                    _currentLvl = value;
                    if (GetComponent<Player>())
                    {
                        var guiController = MainController.instance.GetController<GUIController>();
                        if (guiController != null)
                        {
                            screenStats = guiController.FindScreen<ScreenStats>() as ScreenStats;

                            screenGame = guiController.FindScreen<ScreenGame>() as ScreenGame;
                        }
                        locController = MainController.instance.GetController<LocalizationController>();
                        if (guiController != null)
                            if (locController && screenStats)
                            {
                                screenStats.currentLevel.text = locController.currentTranslation[LocalizationKeyLevel] + ": " + (currentLvl + 1).ToString();
                                screenGame.currentLevel.text = (currentLvl + 1).ToString();
                            }
                        // Runs on every stored level change of a Player, whether or not the
                        // screens were found.
                        MIBEVO_Show.Instance.ShowNow();
                    }

                }

            }
        }
        public int currentExp
        {
            get
            {
                return _currentExp;
            }
            // Experience at or above the threshold rolls over: the remainder is kept and the level
            // rises. Example: 120 with a threshold of 100 gives level +1 and 20 exp. Only one
            // level is gained per set. The leftover is saved but not displayed on that path; on the
            // last listed level the level stays and the experience still rolls over.
            set
            {
                // With an empty expToReach this guard fails, so experience is never stored.
                if (currentLvl < expToReach.Count)
                {
                    if (value >= ExpToReachLevel)
                    {
                        _currentExp = value - ExpToReachLevel;
                        PlayerPrefs.SetInt(PrefsExp, _currentExp);
                        currentLvl++;
                        // Read after the level has risen, so the next threshold applies: with
                        // thresholds 100 and 250 it moves from 100 to 250.
                        ExpToReachLevel = expToReach[currentLvl];
                    }
                    else
                    {
                        PlayerPrefs.SetInt(PrefsExp, value);
                        _currentExp = value;
                        // Only the player that AnimalController names as current is redrawn; other
                        // Player objects still save their experience.
                        if (GetComponent<Player>() && MainController.instance.GetController<AnimalController>().currentPlayer.Equals(GetComponent<Player>()))
                        {
                            var guiController = MainController.instance.GetController<GUIController>();
                            if (guiController != null)
                            {
                                screenStats = guiController.FindScreen<ScreenStats>() as ScreenStats;
                                if (screenStats && locController && locController.currentTranslation.ContainsKey(LocalizationKeyExp) && screenStats.expInfo != null && screenStats.expSliderBar != null)
                                {
                                    screenStats.expInfo.text = locController.currentTranslation[LocalizationKeyExp] + ": " + currentExp.ToString() + "/" + ExpToReachLevel.ToString();
                                    // The float cast keeps the fraction: 40 of 100 gives 0.4
                                    // instead of integer 0.
                                    screenStats.expSliderBar.value = (float)currentExp / ExpToReachLevel;
                                }
                            }
                        }
                    }
                }
            }
        }
        public int _currentLvl, _currentExp;

        /// <summary>
        /// Copied from expToReach only in Start, ClearData and on level-up; setting currentLvl
        /// directly does not refresh it.
        /// </summary>
        public int ExpToReachLevel;
        public List<int> expToReach = new List<int>();
        void Start()
        {

            if (PrefsExp != string.Empty && PrefsLvl != string.Empty)
            {

                if (PlayerPrefs.HasKey(PrefsLvl))
                {
                    currentLvl = PlayerPrefs.GetInt(PrefsLvl);
                }
                else
                {
                    currentLvl = 0;
                    PlayerPrefs.SetInt(PrefsLvl, currentExp);
                }
                // expToReach needs at least one entry here, and this must precede loading
                // experience, because the currentExp setter compares against it.
                ExpToReachLevel = expToReach[currentLvl];
                if (PlayerPrefs.HasKey(PrefsExp))
                {
                    // A saved value at or above the threshold still triggers one level-up during
                    // loading.
                    currentExp = PlayerPrefs.GetInt(PrefsExp);
                }
                else
                {
                    currentExp = 0;
                    PlayerPrefs.SetInt(PrefsExp, currentExp);
                }
                locController = MainController.instance.GetController<LocalizationController>();
            }

        }

        [ContextMenu("Reset stats")]
        public void ClearData()
        {
            // The level drops first; experience 0 is then compared against the old threshold, and
            // the level-0 threshold is read last.
            currentLvl = 0;
            currentExp = 0;
            ExpToReachLevel = expToReach[currentLvl];

        }
    }
}
