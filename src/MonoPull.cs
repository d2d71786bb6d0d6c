using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pool of objects kept inactive under a key until they are used again.
/// </summary>
public class MonoPull : MonoBehaviour {

  public static MonoPull Instance;

  public Dictionary<string, List<GameObject>> pool = new Dictionary<string, List<GameObject>>();

  private void Awake() {
    Instance = this;
  }

  public void Return( GameObject obj, string key ) {
    obj.SetActive( false );
    obj.transform.parent = transform;
    if ( !pool.ContainsKey( key ) )
      pool[key] = new List<GameObject>();
    pool[key].Add( obj );
  }
}
