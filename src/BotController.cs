using UnityEngine;

/// <summary>
/// The zombies' shared effects.
/// </summary>
public class BotController : MonoBehaviour {

  public static BotController Instance;

  public GameObject bloodEffect;

  private void Awake() {
    Instance = this;
  }
}
