/*
 * A stat drained over time: a coroutine lowers currentValue by barDrainerVal every interval
 * seconds while it stays above zero. The setter updates the indicator fraction, clamps to maxValue
 * and, once Start has run, calls the subclass's ValueIsZero at zero or below and pins the value at
 * 0. Start loads the upgrade level, keeps the inspector maxValue as defMaxValue, adds the level
 * bonus and fills the bar before draining begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Animals
{
    public abstract class Parameter : Upgradeble
    {
        [Header("Parameter options")]
        public GUIIndicator indicator;

        [HideInInspector]
        public int defMaxValue;  
        public int maxValue;
        /// <summary>
        /// False until Start fills the bar, so earlier sets cannot trigger ValueIsZero.
        /// </summary>
        bool TimeToCheck;
        int _currentValue;
        public int interval;
        public int barDrainerVal;
        public int currentValue
        {
            get
            {
                return _currentValue;
            }
            set
            {
                _currentValue = value;
                if (indicator)
                {
                    // Uses the unclamped value: 120 of 100 shows 1.2.
                    indicator.barValue = (float)value / maxValue;
                }
                if (_currentValue <= 0 && TimeToCheck)
                {
                    StopCoroutine(cr_LowValue());
                    ValueIsZero();
                    _currentValue = 0;

                }
                if (_currentValue > maxValue)
                {
                    _currentValue = maxValue;
                }
            }
        }

        public abstract void ValueIsZero();

        public new void Start()
        {
            base.Start();


            defMaxValue = maxValue;
          

            if (valuePerLevel.Count > 0)
            {
                maxValue = defMaxValue + statValue;
            }

            currentValue = maxValue;
            TimeToCheck = true;

            StartCoroutine("cr_LowValue");


        }

        public void OnEnable()
        {

            StartCoroutine("cr_LowValue");
        }
        public void OnDestroy()
        {
            StopCoroutine("cr_LowValue");

        }

        public void OnDisable()
        {

            StopCoroutine("cr_LowValue");
        }

        IEnumerator cr_LowValue()
        {
            while (currentValue > 0)
            {
                currentValue -= barDrainerVal;

                yield return new WaitForSeconds(interval);
            }
        }


    }
}
