using UnityEngine;

namespace Animals
{
    /// <summary>
    /// A label above an animal, shown by the TextMesh on this object.
    /// </summary>
    public class TextIndicator : MonoBehaviour
    {
        public string text
        {
            get { return GetComponent<TextMesh>().text; }
            set { GetComponent<TextMesh>().text = value; }
        }
    }
}
