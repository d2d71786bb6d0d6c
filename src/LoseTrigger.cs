/*
 * When a collider tagged Player enters this trigger, records an analytics event with the current
 * animal, location, mode and mission index as strings, then shows the lose screen. It does this
 * again on each entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class LoseTrigger : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Animals.DataController dc = Animals.MainController.instance.GetController<Animals.DataController>();
            Analytics.CustomEvent("LoseEnterToLoseTrigger", new Dictionary<string, object>()
            {
                { "animal", dc.currentAnimal.ToString()},
                { "location", dc.currentLocation.ToString()},
                { "mode", dc.currentPlayMode.ToString()},
                { "mission", dc.currentMission.ToString()}
            });
            Animals.MainController.instance.GetController<Animals.GUIController>().showScreen<Animals.ScreenLose>();
        }
    }
}
