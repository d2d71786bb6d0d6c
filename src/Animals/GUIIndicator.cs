using UnityEngine;
using UnityEngine.UI;

namespace Animals
{
    /// <summary>
    /// A screen bar: barValue (0..1) is the fill of its image.
    /// </summary>
    public class GUIIndicator : MonoBehaviour
    {
        public Image bar;

        public float barValue
        {
            get { return bar.fillAmount; }
            set { bar.fillAmount = value; }
        }
    }
}
