using UnityEngine;
using UnityEngine.UI;

namespace Animals
{
    /// <summary>
    /// A world-space health bar over a creature: value (0..1) is the fill of its image.
    /// </summary>
    public class HealthIndicator : MonoBehaviour
    {
        public Image bar;

        public float value
        {
            get { return bar.fillAmount; }
            set { bar.fillAmount = value; }
        }

        public void Init()
        {
            value = 1f;
        }
    }
}
