/*
 * Tracks an upgrade level saved in PlayerPrefs under PrefsKey and derives from valuePerLevel both
 * the stat bonus and the next price. UpgradeStat spends gold from GoldController, raises and saves
 * the level, then has the subclass recompute its maximum through ChangeCurrentMaxValue without
 * refilling; ClearStat drops to level 0 and refills. The entry count caps upgrades: at currentLVL
 * equal to valuePerLevel.Count, costValue is -1.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Animals
{
    public abstract class Upgradeble : MonoBehaviour
    {
        [Header("Upgrade params")]
        public string PrefsKey;
        public int currentLVL;
        public List<ValueUpInfo> valuePerLevel = new List<ValueUpInfo>();
        public int statValue
        {
            get
            {
                int value = 0;
                // Both loops sum the first currentLVL bonuses: with 10, 20 and 30, level 2 gives
                // 30 and level 3 gives 60.
                if (currentLVL == valuePerLevel.Count)
                {
                    for (int i = 0; i < valuePerLevel.Count; i++)
                    {
                        value += valuePerLevel[i].valuePerLevel;
                    }
                }
                else
                {
                    for (int i = 0; i < currentLVL; i++)
                    {
                        value += valuePerLevel[i].valuePerLevel;
                    }
                }
                return value;
            }
        }

        public int costValue
        {
            get
            {

                if (currentLVL == valuePerLevel.Count)
                {
                    return -1;
                }
                // Price of the next level, read from the entry at the current level.
                return valuePerLevel[currentLVL].goldCost;

            }
        }
        public abstract void ChangeCurrentMaxValue(bool setCurrentToMax);
        public void Start()
        {
            // Without a key, the inspector's currentLVL is kept and nothing is saved.
            if (PrefsKey != string.Empty && PrefsKey != null)
            {

                if (PlayerPrefs.HasKey(PrefsKey))
                {
                    currentLVL = PlayerPrefs.GetInt(PrefsKey);
                }
                else
                {
                    currentLVL = 0;
                    PlayerPrefs.SetInt(PrefsKey, currentLVL);
                }
            }

        }

        public void UpgradeStat()
        {
            var goldController = MainController.instance.GetController<GoldController>();
            if (valuePerLevel.Count > currentLVL)
            {
                if (goldController.gold >= valuePerLevel[currentLVL].goldCost)
                {
                    MainController.instance.GetController<SoundController>().PlayMonoSoundForGUI(SoundController.gameSoundType.click);
                    goldController.gold -= valuePerLevel[currentLVL].goldCost;

                    currentLVL++;
                    // Saved before the recompute, so the subclass and later loads see the new
                    // level.
                    PlayerPrefs.SetInt(PrefsKey, currentLVL);
                    ChangeCurrentMaxValue(false);
                    Debug.Log("Stat is uped");
                }
                else
                {
                    Debug.Log("Not enought money!");
                }
            }
            else
            {
                Debug.Log("Stat already maxed out!");
            }
        }

        [ContextMenu("Clear stat")]
        public void ClearStat()
        {
            currentLVL = 0;
            PlayerPrefs.SetInt(PrefsKey, 0);
            ChangeCurrentMaxValue(true);
        }


    }

    [System.Serializable]
    public class ValueUpInfo
    {
        /// <summary>
        /// Bonus this level adds to the stat, and its gold price.
        /// </summary>
        public int valuePerLevel;
        public int goldCost;
    }
}
