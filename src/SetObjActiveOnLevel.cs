using UnityEngine;

/// <summary>
/// Marks a level scene of the car game; PullController reads whether one is present.
/// </summary>
public class SetObjActiveOnLevel : MonoBehaviour {

  public static SetObjActiveOnLevel instance;

  private void Awake() {
    instance = this;
  }
}
