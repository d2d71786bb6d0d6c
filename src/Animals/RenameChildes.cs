/*
 * An editor menu action that numbers each child button: it sets the name, the mission index and
 * the label text.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Animals
{
    public class RenameChildes : MonoBehaviour
    {
        public string buttonText;
        
        [ContextMenu("Rename buttons")]
        public void RenameButtons()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).name = buttonText + " [" + (i + 1) + "]";
                // The mission index is zero-based, but the name and label are one-based, so the
                // third child gets index 2 and shows "3".
                transform.GetChild(i).GetComponent<ButtonMission>().missionNumder = i;
                transform.GetChild(i).FindChild("Text").GetComponent<Text>().text = (i+1).ToString();
            }
        }
    }
}
