using UnityEngine;

namespace Animals
{
    /// <summary>
    /// A wild animal: wanders between waypoints, attacks its DmgDealer's target or runs from the
    /// one that hit it.
    /// </summary>
    public class NPC : Entity
    {
        public enum behaviorType
        {
            lookAround,
            attack,
            runAway
        }

        public AnimalController.EntityTypes type;
        public SquadMember squadMember;
        public behaviorType currentBehaivorType;
        public IdleBehaivor currentBehaivor;
        public DmgDealer getDmgFrom;

        public float wanderRadius = 20f;
        public float waypointRadius = 1f;
        /// <summary>
        /// Beyond this distance from getDmgFrom the NPC stops fleeing.
        /// </summary>
        public float runAwayDistance = 30f;

        /// <summary>
        /// The first waypoint is placed at once, since SquadLeader may move the NPC and replace
        /// its waypoint before the NPC's first Update.
        /// </summary>
        void OnEnable()
        {
            if (currentBehaivor == null)
            {
                FindNextPoint();
            }
        }

        void Update()
        {
            DmgDealer dmgDealer = GetComponent<DmgDealer>();
            switch (currentBehaivorType)
            {
                case behaviorType.lookAround:
                    if (currentBehaivor == null)
                    {
                        FindNextPoint();
                    }
                    Walk(currentBehaivor.transform.position - transform.position);
                    break;
                case behaviorType.attack:
                    if (dmgDealer == null || dmgDealer.currentTarget == null)
                    {
                        currentBehaivorType = behaviorType.lookAround;
                    }
                    else if (Vector3.Distance(transform.position, dmgDealer.currentTarget.transform.position) > dmgDealer.attackZone.radius)
                    {
                        Walk(dmgDealer.currentTarget.transform.position - transform.position);
                    }
                    else
                    {
                        RotateToTarget(dmgDealer.currentTarget.transform);
                        dmgDealer.DealDMGToNearestDmgTaker();
                    }
                    break;
                case behaviorType.runAway:
                    if (getDmgFrom == null || Vector3.Distance(transform.position, getDmgFrom.transform.position) > runAwayDistance)
                    {
                        currentBehaivorType = behaviorType.lookAround;
                    }
                    else
                    {
                        Walk(transform.position - getDmgFrom.transform.position);
                    }
                    break;
            }
        }

        /// <summary>
        /// Places a trigger waypoint on the ground within wanderRadius; IdleBehaivor calls this
        /// again when the NPC reaches it.
        /// </summary>
        public void FindNextPoint()
        {
            GameObject point = new GameObject("Waypoint");
            point.transform.position = MainController.instance.GetController<PullController>().FindPos(transform, wanderRadius);
            currentBehaivor = point.AddComponent<IdleBehaivor>();
            SphereCollider col = point.GetComponent<SphereCollider>();
            col.isTrigger = true;
            col.radius = waypointRadius;
        }

        /// <summary>
        /// Turns to face dir, kept level, and moves along it.
        /// </summary>
        void Walk(Vector3 dir)
        {
            dir.y = 0;
            transform.rotation = Quaternion.LookRotation(dir);
            Move(dir.normalized);
        }
    }
}
