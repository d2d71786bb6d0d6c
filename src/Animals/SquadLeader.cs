/*
 * Base squad logic: keeps the list of SquadMember components that follow a leader and links each
 * member back to it. When the leader's object also has a Player, a coroutine reschedules itself
 * every intervalToCheckForTP seconds. It moves members farther than maxDistance from the player to
 * a random ground point within radiusOfTP of the player, then resets their behaviour. A member is
 * moved only if the player's SquadLeader counts it, in its own list or in one of its OtherLeaders.
 * BabyLeader and FamilyLeader override addMemberToSquad and use findRandomPositionNearThePlayer to
 * place spawned members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Animals
{
    public class SquadLeader : MonoBehaviour
    {
        /// <summary>
        /// Set when the check coroutine's wait ends; Update starts a new check only while it is
        /// true.
        /// </summary>
        private bool isCheckTime = false;
        /// <summary>
        /// Taken from this object in Start; teleporting and random positions both read it.
        /// </summary>
        public Player player;

        [Header("Optional additional squads")]
        public List<SquadLeader> OtherLeaders;

        public List<SquadMember> squadMembers = new List<SquadMember>();

        public float intervalToCheckForTP = 1f;
        public float maxDistance = 50f;
        /// <summary>
        /// Spread of random landing points around the player; must be smaller than maxDistance for
        /// teleporting to run.
        /// </summary>
        public float radiusOfTP = 20f;


        // Use this for initialization
        void Start()
        {
            player = GetComponent<Player>();
            // StartCoroutine runs the check up to its first yield, which clears this flag, so
            // Update does not start a second check right away.
            isCheckTime = true;
            if (player)
            {
                StartCoroutine(cr_CheckMembersDistance());
            }
        }

        void Update()
        {
            if (isCheckTime)
            {
                StartCoroutine(cr_CheckMembersDistance());
            }
        }

        void OnDestroy()
        {
            StopCoroutine(cr_CheckMembersDistance());
        }

        /// <summary>
        /// Reuses an existing SquadMember or adds one, then links the NPC, the member and the
        /// leader both ways. Nothing stops the same member from being listed twice.
        /// </summary>
        public virtual void addMemberToSquad(NPC npc)
        {
            SquadMember vSqMem;
            if (npc.GetComponent<SquadMember>() == null)
            {
                vSqMem = npc.gameObject.AddComponent<SquadMember>();
            }
            else
            {
                vSqMem = npc.GetComponent<SquadMember>();
            }

            npc.squadMember = vSqMem;
            vSqMem.squadLeader = this;
            squadMembers.Add(vSqMem);
        }

        /// <summary>
        /// Only a member listed in this squad is unlinked; NPCs of other squads are left as they
        /// are.
        /// </summary>
        public void delMemberFromSquad(NPC npc)
        {
            SquadMember vSqMem = npc.GetComponent<SquadMember>();
            if (vSqMem)
            {
                if (squadMembers.Contains(vSqMem))
                {
                    vSqMem.squadLeader = null;
                    npc.squadMember = null;

                    squadMembers.Remove(vSqMem);
                }
            }
        }

        /// <summary>
        /// True when the NPC's SquadMember is in this list or in any non-null OtherLeaders list.
        /// False for a null NPC or one without a SquadMember.
        /// </summary>
        public bool isSquadContainsNPC(NPC npc)
        {
            if (npc)
            {
                SquadMember vMember = npc.GetComponent<SquadMember>();

                bool othersContains = false;
                foreach (var vOtherLeader in OtherLeaders.Where(f=>f!=null))
                {
                    othersContains = vMember != null && vOtherLeader.squadMembers.Contains(vMember);
                    if (othersContains)
                        break;
                }

                return ((vMember != null && squadMembers.Contains(vMember)) || othersContains);
            }
            return false;
        }

        /// <summary>
        /// Casts down from 100 units above a random point inside the radius onto the ground layer;
        /// a hit at exactly the origin counts as a miss. Up to ten points are tried; with no ground
        /// below them it returns Vector3.zero, which the distance check reads as no ground found.
        /// </summary>
        public Vector3 findRandomPositionNearThePlayer()
        {
            // Returns Vector3.zero at once when the player's object has no SquadLeader.
            SquadLeader vPlayerLeader = player.GetComponent<SquadLeader>();
            if (vPlayerLeader)
            {
                RaycastHit vHit = new RaycastHit();
                for (int vTry = 0; vTry < 10 && vHit.point == Vector3.zero; vTry++)
                {
                    // With radiusOfTP 20, the point lies up to 20 units from the player in any
                    // direction and is then lifted by 100. The ray therefore starts 80 to 120
                    // units above the player's height and is 1000 units long.
                    Vector3 vTeleportPos = player.transform.position + (UnityEngine.Random.insideUnitSphere * radiusOfTP) + Vector3.up * 100f;
                    Ray vRay = new Ray(vTeleportPos, Vector3.down);
                    // Only colliders on PullController's ground layer count; the result is read
                    // through vHit rather than the return value.
                    Physics.Raycast(vRay, out vHit, 1000f, MainController.instance.GetController<PullController>().groundLayer);

                    if (vHit.point != Vector3.zero)
                    {
                        return vHit.point;
                    }
                }
            }

            return Vector3.zero;
        }

        public IEnumerator cr_CheckMembersDistance()
        {
            isCheckTime = false;

            // Teleporting runs only when the landing spread is smaller than the distance limit,
            // for example 20 against 50; otherwise each pass just waits.
            if (maxDistance > radiusOfTP)
            {
                if (player)
                {
                    // Destroyed members left in the list compare equal to null and are skipped.
                    var vFilteredMembers = squadMembers.Where(f => f != null);
                    foreach (var squadMember in vFilteredMembers)
                    {
                        float distance = Vector3.Distance(player.transform.position, squadMember.transform.position);
                        if (distance > maxDistance)
                        {

                            Vector3 vTargetPos = findRandomPositionNearThePlayer();

                            SquadLeader vPlayerLeader = player.GetComponent<SquadLeader>();
                            NPC vMemberNPC = squadMember.GetComponent<NPC>();
                            if (vPlayerLeader && vMemberNPC)
                            {
                                // The player's own leader decides membership, so members of its
                                // OtherLeaders qualify. A failed ground search leaves the member
                                // where it is.
                                if (vPlayerLeader.isSquadContainsNPC(vMemberNPC) && vTargetPos != Vector3.zero)
                                {

                                    squadMember.transform.position = vTargetPos;

                                    // The current behaviour object is destroyed and the NPC picks
                                    // its next point and resets its animation from the new
                                    // position.
                                    Destroy(vMemberNPC.currentBehaivor.gameObject);
                                    vMemberNPC.currentBehaivor = null;
                                    vMemberNPC.FindNextPoint();
                                    vMemberNPC.ResetAnimation();
                                }
                            }
                        }
                    }
                }
            }

            // The loop is driven by the flag rather than a loop inside the coroutine: Update
            // starts the next pass after intervalToCheckForTP seconds.
            yield return new WaitForSeconds(intervalToCheckForTP);
            isCheckTime = true;
        }
    }
}
