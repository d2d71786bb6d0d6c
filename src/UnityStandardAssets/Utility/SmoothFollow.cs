using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        [SerializeField]
        private Transform target;
        [SerializeField]
        private float rotationDamping;
        [SerializeField]
        private float heightDamping;
        [SerializeField]
        private float distance = 10;
        [SerializeField]
        private float height = 5;


        // Use this for initialization
        private void Start () {}
        
        /// <summary>
        /// LateUpdate runs after every Update, so the camera reads the target's final position for
        /// this frame.
        /// </summary>
        private void LateUpdate()
        {
            // Early out if we don't have a target
            if (!target)
                return;

            // Calculate the current rotation angles
            var wantedRotationAngle = target.eulerAngles.y;
            // Only the target's yaw and height are followed; its pitch and roll never move the
            // camera.
            var wantedHeight = target.position.y + height;

            var currentRotationAngle = transform.eulerAngles.y;
            var currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);

            // Damp the height
            currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping*Time.deltaTime);

            // Convert the angle into a rotation
            var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

            // Horizontal placement is not damped: the camera always sits exactly distance behind
            // the target along the damped heading.
            transform.position = target.position;
            transform.position -= currentRotation*Vector3.forward*distance;

            // Set the height of the camera
            transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);

            // Always look at the target
            transform.LookAt (target);
        }
    }
}
