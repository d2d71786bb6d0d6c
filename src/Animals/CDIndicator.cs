/*
 * Runs a radial cooldown display by driving an Image's fill amount from 1 down to 0. StartCD
 * records the total time, fills the image completely and starts a coroutine. Each coroutine step
 * sets the fill to the fraction of time left, waits 0.05 seconds, subtracts that step and starts
 * the next step until the time runs out.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;


namespace Animals
{
    public class CDIndicator : MonoBehaviour
    {
        public Image cdImage;
        float CDTime;
        float timeLeftCD = 0;
        private float _currentFill = 0f; 

        /// <summary>
        /// Setting this also pushes the value to cdImage, so the stored fill and the visible fill
        /// stay equal.
        /// </summary>
        public float currentFill
        {
            get { return _currentFill; }
            set
            {
                _currentFill = value;
                cdImage.fillAmount = _currentFill;
            }
        }

        public void Start()
        {
            cdImage.fillAmount = 0;
        }

        public void StartCD(float CD_time)
        {
            CDTime = CD_time;
            cdImage.fillAmount = 1;   
            currentFill = 1;
            timeLeftCD = CD_time;
            StartCoroutine(cr_changeFillAmount());
        }

        public IEnumerator cr_changeFillAmount()
        {
            // The fill works out to timeLeftCD / CDTime; with CDTime 2 and 1 second left, proc is
            // 0.02 and 1 / 0.02 * 0.01 gives 0.5.
            float proc = CDTime / 100f;
            currentFill = timeLeftCD / proc * 0.01f;
            yield return new WaitForSeconds(0.05f);
            timeLeftCD -= 0.05f;
            
            if (timeLeftCD <= 0)
            {
                timeLeftCD = 0;
                currentFill = 0;
                StopCoroutine(cr_changeFillAmount());
            }
            else
                StartCoroutine(cr_changeFillAmount());
        }
    }
}
