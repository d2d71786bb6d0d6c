using UnityEngine;

/// <summary>
/// Plays the zombie game's sounds.
/// </summary>
public class TapSound : MonoBehaviour {

  public static TapSound Instance;

  public AudioSource source;
  public AudioClip zombieDie;

  private void Awake() {
    Instance = this;
  }

  public void PlayZombieDieSound() {
    source.PlayOneShot( zombieDie );
  }
}
