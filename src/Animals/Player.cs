using UnityEngine;

namespace Animals
{
    /// <summary>
    /// The animal under the player's control: the axes move and turn it, the jump button jumps.
    /// </summary>
    public class Player : Entity
    {
        public AnimalController.EntityTypes animalType;

        bool isMoving;

        void Update()
        {
            float vertical = Input.GetAxis("Vertical");
            Vector3 dir = transform.forward * vertical;

            if (isJumping)
            {
                // Rises for the first half of the cooldown, then comes down. A jump starts moving
                // on the next frame, so the rise and the fall take as many frames.
                if (currentJumpCD > jumpCD / 2)
                {
                    JumpUpdateCodeUp(dir);
                }
                else
                {
                    JumpUpdateCodeDown(dir);
                }
            }
            else if (Input.GetButtonDown("Jump"))
            {
                Jump(dir);
            }

            if (vertical != 0)
            {
                Move(dir);
                isMoving = true;
            }
            // Stop only once, after landing, so the walking sound is stopped a single time.
            else if (isMoving && !isJumping)
            {
                Stop();
                isMoving = false;
            }

            Rotate(Input.GetAxis("Horizontal") * rotationSpeed * Time.deltaTime);
        }
    }
}
