/*
 * Each mission button keeps its zero-based mission number and hooks its click in Awake. The click
 * stores that number as DataController.currentMission and loads the level named after the current
 * location through Loading.LoadLevel. OffStars hides every star object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Animals
{
    /// <summary>
    /// A mission of the mission list: a click chooses it and loads the location's level.
    /// </summary>
    public class ButtonMission : MonoBehaviour
    {
        public int missionNumder;
        public Button btn;
        public Image btnImg;
        public GameObject lockImg;
        public List<GameObject> stars = new List<GameObject>();

        void Awake()
        {
            btn.onClick.AddListener(OnClick);
        }

        void OnClick()
        {
            DataController data = MainController.instance.GetController<DataController>();
            data.currentMission = missionNumder;
            // The location name, such as "HILLS", must match a registered scene name.
            Loading.LoadLevel(data.currentLocation.ToString());
        }

        public void OffStars()
        {
            foreach (GameObject star in stars)
            {
                star.SetActive(false);
            }
        }
    }
}
