/*
 * Every 3 or 4 seconds, moves the object up by jumpCD * Time.deltaTime; the int overload of
 * Random.Range excludes 5. Each pass starts a fresh coroutine before ending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Обычная физика прыжка
/// </summary>
public class Jumper : MonoBehaviour
{
    [SerializeField]
    private float jumpCD;

    [SerializeField]
    private float jumpDist;

    [SerializeField]
    private bool useRandomRotation;

    float currentJumpCD;

    Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        StartCoroutine(cr_jumping());
    }

    IEnumerator cr_jumping()
    {
        yield return new WaitForSeconds(Random.Range(3, 5));
        this.transform.position += Vector3.up * jumpCD * Time.deltaTime;
        StartCoroutine(cr_jumping());
    }
}
