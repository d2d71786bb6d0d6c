/*
 * Attaches the camera to a Player and sets its pose once. It takes its rotation from looking at
 * the target from one offset and its final position from a second offset.
 */
using UnityEngine;

using UnityEngine.Events;


namespace Animals
{
    public class FollowCamera : MonoBehaviour
    {
        public Player target;
        public bool orbitY = false;
        public Vector3 positionOffsetBefore = Vector3.zero;
        public Vector3 positionOffsetAfter = Vector3.zero;
        
        void Start()
        {
            if (target)
                Init();          
        }

        public void Init()
        {
            UpdatePos();
        }
         
        [ContextMenu("UpdatePos")]
        public void UpdatePos()
        {
            // A zero offset means none was configured, so the camera's current placement relative
            // to the target is used instead.
            if (positionOffsetBefore == Vector3.zero)
                positionOffsetBefore = transform.position - target.transform.position;

            transform.parent = target.transform;

            transform.position = target.transform.position + positionOffsetBefore;
            transform.LookAt(target.transform);
            // The rotation from LookAt is kept, so with a zero positionOffsetAfter the camera ends
            // up sitting at the target's position.
            transform.position = target.transform.position + positionOffsetAfter;
        }   
    }
}
