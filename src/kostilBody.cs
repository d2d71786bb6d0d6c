/*
 * Damps sudden velocity jumps on a Rigidbody. A coroutine compares velocities one physics step
 * apart and, if the change is too large, replaces the velocity with the earlier one scaled down
 * once or twice by downChange.
 */
using UnityEngine;
using System.Collections;

public class kostilBody : MonoBehaviour {
    public Rigidbody SelfRigidbody;
    public Vector3 curentVelosVector3 = new Vector3(0,0,0);
    public Vector3 oldVelosVector3 = new Vector3(0, 0, 0);
    public float RangeLimitChange = 0.5f;
    public float downChange = 0.9f;

    void OnEnable()
    {
        // Starts the loop again on each enable.
        StartCoroutine(updte());
    }
    IEnumerator updte()
    {
        while(true)
        {
            curentVelosVector3 = SelfRigidbody.velocity;
            yield return new WaitForFixedUpdate();
            // Measures how far the velocity changed over one physics step; oldVelos holds the
            // value from the end of the previous pass.
            float distansDelta = Vector3.Distance(oldVelosVector3, curentVelosVector3);
            if (distansDelta > RangeLimitChange)
            {
               // With limit 0.5, downChange 0.9 and old (10,0,0): a change of 0.8 sets (9,0,0),
               // and a change of 1.5 sets (8.1,0,0).
               if(distansDelta < RangeLimitChange * 2)
                {
                    SelfRigidbody.velocity = new Vector3(oldVelosVector3.x * downChange, oldVelosVector3.y * downChange, oldVelosVector3.z * downChange);
                }
                else
                {
                    SelfRigidbody.velocity = new Vector3(oldVelosVector3.x * downChange * downChange, oldVelosVector3.y * downChange * downChange, oldVelosVector3.z * downChange * downChange);
                }
            }
            oldVelosVector3 = SelfRigidbody.velocity;
            // Each pass covers two fixed steps, so a check runs only every other physics step.
            yield return new WaitForFixedUpdate();
        }
    }
}
