/*
 * On enable, pushes this object's distance and height to the main camera's RCCCarCamera; nothing
 * restores the old values.
 */
using UnityEngine;

public class TrailerZoomCamera : MonoBehaviour {
  
  public float distance = 25f;
  public float height = 13f;

  void OnEnable() {
    Camera.main.GetComponent<RCCCarCamera>().distance = distance;
    Camera.main.GetComponent<RCCCarCamera>().height = height;
  }
  
}
