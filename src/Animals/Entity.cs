/*
 * Drives a rigidbody creature. Move, and during a jump JumpUpdateCodeUp and JumpUpdateCodeDown,
 * take a direction and move the body with MovePosition, scaled by movementForce and
 * Time.deltaTime, while setting animator flags. Jump and JumpHorse only open a timed jump window
 * by setting isJumping and a cooldown; they do not move the body. Move, Rotate, Jump and JumpHorse
 * do nothing while a PunchTarget on the same object is punched, and isGround is where that punch
 * state can be cleared. A Player on the same object gets a walking sound loop that starts in Move
 * and stops in Stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Animals
{

    [RequireComponent(typeof(Rigidbody))]
    public class Entity : MonoBehaviour
    {

        public Animator animator;

        [Header("Movement")]
        public float rotationSpeed;

        public float movementForce;

        public float jumpSpeed;

        public LayerMask groundLayer;

        public float raycastLength;

        public Rigidbody rb;

        Vector3 rotation;
        Vector3 xRotation;

        public bool isJumping;

        bool canMove;

        /// <summary>
        /// Holds the last direction passed to Move, not a position; zero means standing still, so
        /// the next non-zero Move starts the walking sound again.
        /// </summary>
        Vector3 lastPosition;

        RaycastHit hit;

        public float jumpCD;
        /// <summary>
        /// Remaining cooldown in seconds; a jump only starts when it is exactly 0, which cr_Jump_CD
        /// sets at the end.
        /// </summary>
        public float currentJumpCD;

        bool isGroundResult = false;

        // Use this for initialization
        void Awake()
        {
            rb = GetComponent<Rigidbody>();
            canMove = true;
        }

        public void RotateToTarget(Transform target)
        {
            Vector3 dir = target.position - transform.position;
            // Dropping the height difference keeps the turn to yaw only. Slerp with Time.deltaTime
            // * rotationSpeed covers that fraction of the remaining angle per call, e.g. 0.02 * 5
            // = 0.1, a tenth of the way.
            dir.y = 0;

            Quaternion lookRotation = Quaternion.LookRotation(dir);
            transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * rotationSpeed);
        }

        public void Move(Vector3 dir)
        {
            if ((GetComponent<PunchTarget>() == null) || ((GetComponent<PunchTarget>() != null) 
                && !GetComponent<PunchTarget>().isPunched))
            {
                Player player = GetComponent<Player>();
                SoundController sc = MainController.instance.GetController<SoundController>();
                // The walking loop starts only on the step from standing (last direction zero) to
                // moving, so repeated Move calls don't restart it.
                if (lastPosition.Equals(Vector3.zero) && !dir.Equals(Vector3.zero) && player && sc != null)
                {
                    sc.PlayMonoSoundForNPC(player.animalType, SoundController.npsSoundType.walking, true);
                }

                moveIfPossible(dir);
                lastPosition = dir;
            }
        }

        public void Rotate(float speed)
        {
            if ((GetComponent<PunchTarget>() == null) || ((GetComponent<PunchTarget>() != null)
                && !GetComponent<PunchTarget>().isPunched))
            {
                rotation = gameObject.transform.eulerAngles;
                // Adds speed degrees of yaw per call, not scaled by frame time.
                rotation.y += speed;
                gameObject.transform.eulerAngles = rotation;
            }
        }

        public void Stop()
        {
            // Nothing happens in the air: animation, sound and lastPosition stay as they are until
            // a call made on the ground.
            if (isGround())
            {
                if (rb != null)
                {
                    rb.isKinematic = true;
                    rb.isKinematic = false;
                }

                ResetAnimation();

                Player player = GetComponent<Player>();
                SoundController sc = MainController.instance.GetController<SoundController>();
                if (player && sc !=null)
                {
                    sc.StopLoopedSound(player.animalType, SoundController.npsSoundType.walking);
                }
                lastPosition = Vector3.zero;
            }
            
            
        }

        public bool Jump(Vector3 dir)
        {
            if ((GetComponent<PunchTarget>() == null) || ((GetComponent<PunchTarget>() != null) && !GetComponent<PunchTarget>().isPunched))
            {
                // Both checks must pass: cooldown fully elapsed and isGround true. isJumping then
                // blocks moveIfPossible until cr_Jump_CD ends.
                if (currentJumpCD == 0 && isGround())
                {
                    isJumping = true;
                    currentJumpCD = jumpCD;
                    StartCoroutine(cr_Jump_CD());
                    return true;
                }
            }
            return false;

        }

        public bool JumpHorse(Vector3 dir)
        {
            // Same gate and cooldown as Jump.
            if ((GetComponent<PunchTarget>() == null) || ((GetComponent<PunchTarget>() != null) && !GetComponent<PunchTarget>().isPunched))
            {
                if (currentJumpCD == 0 && isGround())
                {
                    isJumping = true;
                    currentJumpCD = jumpCD;
                    StartCoroutine(cr_Jump_CD());

                    return true;
                }
            }
            return false;
        }

        public bool isGround()
        {
            isGroundResult = false;
            // On every ground check, a punched target that is allowed to land has its punch
            // cleared, which lets movement work again.
            if((GetComponent<PunchTarget>() != null) 
                && GetComponent<PunchTarget>().isPunched && GetComponent<PunchTarget>().isCanGroud)
            {
                GetComponent<PunchTarget>().isPunched = false;
            }
            RaycastHit hit = new RaycastHit();
            isGroundResult = Physics.Raycast(transform.position, Vector3.down, out hit, raycastLength, groundLayer);
            // The result is whether the hit point differs from the world origin; a miss leaves hit
            // at its default with point zero, so it returns false. The Raycast bool is only stored
            // in isGroundResult.
            return hit.point != Vector3.zero;
        }

        public void JumpUpdateCodeUp(Vector3 dir)
        {
            if (rb != null)
            {
                // Each call lifts by jumpSpeed * deltaTime, e.g. 5 * 0.02 = 0.1 units, and adds
                // the same horizontal step as walking.
                rb.MovePosition(transform.position + Vector3.up * (jumpSpeed * Time.deltaTime) + dir * movementForce * Time.deltaTime);
            }
            if (dir.Equals(Vector3.zero))
            {
                ResetAnimation();
            }
        }

        public void JumpUpdateCodeDown(Vector3 dir)
        {
            if (rb != null)
            {
                rb.MovePosition(transform.position + Vector3.down * (jumpSpeed * Time.deltaTime) + dir * movementForce * Time.deltaTime);
            }
            if (dir.Equals(Vector3.zero))
            {
                ResetAnimation();
            }
        }

        IEnumerator cr_Jump_CD()
        {
            // Counts down in 0.25 s steps: jumpCD 1 takes four waits; jumpCD 0.3 goes to 0.05,
            // then -0.2, so the window lasts 0.5 s before the value is snapped to 0.
            while (currentJumpCD > 0)
            {
                yield return new WaitForSeconds(0.25f);
                currentJumpCD -= 0.25f;
            }
            currentJumpCD = 0;
            isJumping = false;
        }

        void OnDrawGizmos()
        {
            Gizmos.color = Color.green;
            // Draws the ground ray in the Scene view so raycastLength can be tuned.
            Gizmos.DrawLine(transform.position, transform.position + (Vector3.down * raycastLength));
        }

        void moveIfPossible(Vector3 dir)
        {
            // Skipped while isJumping, so during the jump window only the JumpUpdateCode methods
            // move the body.
            if (rb != null && !isJumping)
            {
                rb.MovePosition(transform.position + dir * movementForce * Time.deltaTime);
                if (animator != null)
                {
                    animator.SetFloat("speed", movementForce);
                    SetAnimation("isWalking");
                }
                xRotation = transform.localEulerAngles;
                transform.localEulerAngles = xRotation;

                canMove = true;
            }
        }

        IEnumerator cr_move(Vector3 dir)
        {
            if (rb != null)
            {
                canMove = false;
                rb.MovePosition(this.transform.position + dir * movementForce * Time.deltaTime);
                if (animator != null)
                {
                    animator.SetFloat("speed", movementForce);
                    SetAnimation("isWalking");
                }
                xRotation = this.transform.localEulerAngles;
                this.transform.localEulerAngles = xRotation;

                yield return null;
                canMove = true;
            }
        }

        public void SetAnimation(string animationName)
        {
            // Clearing first means only the named bool remains set, with speed left at 0.
            ResetAnimation();
            if (animator != null) animator.SetBool(animationName, true);
        }

        public void ResetAnimation()
        {
            if(animator != null)
            {
                animator.SetBool("isAttack", false);
                animator.SetBool("isWalking", false);
                animator.SetBool("isEat", false);
                animator.SetFloat("speed", 0);
            }
        }

        public void Attack()
        {
            // The attack flag lasts one second; cr_ResetAttack then clears every flag, including
            // walking.
            SetAnimation("isAttack");
            StartCoroutine(cr_ResetAttack());
        }

        IEnumerator cr_ResetAttack()
        {
            yield return new WaitForSeconds(1.0f);
            ResetAnimation();
        }
    }
}
