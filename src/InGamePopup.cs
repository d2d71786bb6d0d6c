/*
 * Floating text popup. Show places it, colours it and starts a coroutine that drifts it upward
 * while it faces the main camera, fades it out near the end of its lifetime, and then hands the
 * object back to the MonoPull pool under the "Popup" key.
 */
using System.Collections;
using UnityEngine;

public class InGamePopup : MonoBehaviour {
	public TextMesh text;
	public float TTL;
	public float speed;
  public float fade_time = 1f;

	Color color;
	float special_ttl;

  public void Show( Vector3 point, Color col, string val, float ttl = 0f ) {
    gameObject.SetActive( true );
    transform.position = point;
    text.color = col;
    text.text = val;
    color = col;
    // A ttl of 0 means the caller gave none, so the inspector TTL is used instead.
    special_ttl = ttl == 0f ? TTL : ttl;
    StartCoroutine( "cr_Flash" );
    text.GetComponent<Renderer>().sortingOrder = 10;
  }

  IEnumerator cr_Flash() {
    float t = 0f;
    Color col = color;
    while ( t < special_ttl ) {
      yield return null;
      transform.LookAt( Camera.main.transform );
      // Keeps only the yaw from LookAt and turns it by 180 degrees, so the text stays upright and
      // is not seen mirrored from the camera.
      transform.rotation = Quaternion.Euler( 0f, transform.eulerAngles.y + 180f, 0f );
      t += Time.deltaTime;
      transform.Translate( 0f, speed * Time.deltaTime, 0f );
      // Alpha stays at 1 until the last fade_time seconds, then falls linearly; with ttl 3 and
      // fade_time 1, t = 2.5 gives alpha 0.5.
      col.a = t < special_ttl - fade_time ? 1f : ( special_ttl - t ) / fade_time;
      text.color = col;
    }
    MonoPull.Instance.Return( gameObject, "Popup" );
  }
}
