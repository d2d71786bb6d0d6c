/*
 * Shows or hides the assigned steering wheel Image by switching only its enabled flag, so its
 * GameObject stays active.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideSteeringWheel : MonoBehaviour {

  public Image steeringWheelImage;

  public void SetActive() {
    steeringWheelImage.enabled = true;
  }

  public void SetInactive() {
    steeringWheelImage.enabled = false;
  }
}
