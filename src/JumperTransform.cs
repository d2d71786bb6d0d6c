/*
 * Same timing as Jumper: every 3 or 4 seconds, lifts the object by jumpForce * Time.deltaTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Класс для летающей еды.
public class JumperTransform : MonoBehaviour {

    [SerializeField]
    private float jumpForce;

    [SerializeField]
    private bool useRandomRotation;

    // Use this for initialization
    void Start () {
        StartCoroutine(cr_jumping());
	}

    IEnumerator cr_jumping()
    {
        yield return new WaitForSeconds(Random.Range(3, 5));
        this.transform.position += Vector3.up * jumpForce * Time.deltaTime;
        
        // Starting a new coroutine and ending this one keeps the cycle going for the object's
        // lifetime.
        StartCoroutine(cr_jumping());
    }
}
