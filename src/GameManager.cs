using UnityEngine;

/// <summary>
/// The level's hub: where the player is and the task counter of the level.
/// </summary>
public class GameManager : MonoBehaviour {

  public static GameManager instance;

  public Transform playerTransform;
  public TaskController taskController;

  private void Awake() {
    instance = this;
  }
}
