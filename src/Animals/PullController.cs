/*
 * Keeps a population of NPCs around the player: it spawns the configured counts at start,
 * periodically destroys NPCs beyond radiusOfSpawn and spawns one of the same type for each, and
 * puts types that cannot be placed yet in a queue retried every second. Placement casts rays down
 * from random points above the player, rejects ground inside a trigger sphere attached to the
 * player, and uses water and biome hits to decide whether to place, queue or give up. Prefabs come
 * from animalsSetttings by type; placed objects are parented under this controller and listed in
 * CurrentNPCs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Animals
{
    public class PullController : Controller
    {
        [Header("PullSetup")]
        public LayerMask groundLayer;
        public LayerMask biomeLayer;
        public LayerMask waterLayer;
        public float radiusOfSpawn;
        public float radiusOfPlayerZone;
        public SphereCollider deadZone;
        public float pullUpdateTime;

        public Player player;

        public SquadLeader squadLeader;
        /// <summary>
        /// True while cr_Queue_of_Mobs runs, so only one queue loop exists at a time.
        /// </summary>
        bool isQueueActive;

        public List<LimitAnimal> limits = new List<LimitAnimal>();



        /// <summary>
        /// May hold null entries for NPCs already destroyed.
        /// </summary>
        public List<Transform> CurrentNPCs = new List<Transform>();
        public List<AnimalController.EntityTypes> QueueOfMobs = new List<AnimalController.EntityTypes>();

        /// <summary>
        /// Gates Update so only one cr_TimeToCheck waits at a time; first set after the initial
        /// spawn.
        /// </summary>
        bool timeToCheck;

        [Header("Animals settings")]
        public List<AnimalType> animalsSetttings = new List<AnimalType>();

        public void Update()
        {
            if (timeToCheck)
            {
                StartCoroutine(cr_TimeToCheck());
            }
        }
        


        public void Start()
        {
            player = GameManager.instance.playerTransform.GetComponent<Player>();
            InitPull();


        }

        public void InitPull()
        {
            AddColliderOfDeadZone();
            SpawnAtStart();
        }

        //Создается  сфера , вокруг игрока
        public void AddColliderOfDeadZone()
        {
            // Added to the player's object so its bounds follow the player; Spawn reads those
            // bounds, so InitPull builds it before SpawnAtStart.
            deadZone = player.gameObject.AddComponent<SphereCollider>();
            deadZone.radius = radiusOfPlayerZone;
            deadZone.isTrigger = true;
        }

        public void SpawnAtStart()
        {
            // The first limit's inspector amount is overridden: 40 for story mission 27 when
            // SetObjActiveOnLevel exists, otherwise 20. limits needs at least one entry.
            if (SetObjActiveOnLevel.instance != null && PlayerData.GameRegime == GameRegime.Story && PlayerData.missionLevel == 27)
            {
                limits[0].amount = 40;
            }
            else
            {
                limits[0].amount = 20;
            }



            foreach (LimitAnimal limit in limits)
            {
                // Each cr_Spawn runs Spawn before its first yield, so every initial attempt
                // happens during this call.
                for (int i = limit.amount; i > 0; i--)
                {
                    StartCoroutine(cr_Spawn(limit.type));
                }
            }
            timeToCheck = true;
        }

        public void DespawnAnimal(Transform tr)
        {
            NPC lastInst = tr.GetComponent<NPC>();
            // The replacement keeps the despawned NPC's type; nothing is started while this
            // controller is inactive, since coroutines cannot start then.
            if (gameObject.activeInHierarchy)
                StartCoroutine(cr_Spawn(lastInst.type));
        }
        public Vector3 FindPos(Transform around, float radius)
        {
            var hitGround = new RaycastHit();
            // A miss leaves the point at Vector3.zero, which is the loop test; it retries without
            // a limit.
            while (hitGround.point == Vector3.zero)
            {
                var pos = around.position + UnityEngine.Random.insideUnitSphere * radius + Vector3.up * 100;
                Ray ray = new Ray(pos, Vector3.down);
                Physics.Raycast(ray, out hitGround, 1000, groundLayer);
            }
            return hitGround.point;
        }

        /// <summary>
        /// Retries random points until it spawns, queues, or the ground point leaves the dead zone.
        /// A point with no ground hit, or one inside the dead zone, repeats the loop; after ten
        /// points it gives up and spawns nothing.
        /// </summary>
        public void Spawn(AnimalController.EntityTypes type)
        {
            if (player == null)
            {
                return;
            }

            var hitGround = new RaycastHit();
            var hitWater = new RaycastHit();
            var playerhit = new RaycastHit();
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 pos;
            int tryCounter = 0;
            // Vector3.zero doubles as no ground hit. A pass with ground outside the dead zone that
            // matches no branch also ends the loop, because this condition then fails.
            while ((hitGround.point == Vector3.zero || (deadZone.bounds.Contains(hitGround.point))) && tryCounter < 10)
            {
                tryCounter++;
                pos = player.transform.position + UnityEngine.Random.insideUnitSphere * radiusOfSpawn + Vector3.up * 100;

                Ray ray = new Ray(pos, Vector3.down);
                // Each ray is tested four ways: ground, water, the nearest collider of any layer,
                // and every biome volume it crosses.
                Physics.Raycast(ray, out hitGround, 1000, groundLayer);
                Physics.Raycast(ray, out hitWater, 1000, waterLayer);
                Physics.Raycast(ray, out playerhit, 1000);
                hits = new List<RaycastHit>(Physics.RaycastAll(ray, 1000, biomeLayer));
                if (deadZone.bounds.Contains(hitGround.point))
                {
                    // Skipping still counts toward the ten tries.
                    continue;
                }

                if (hitGround.point != Vector3.zero)
                {
                    // The unfiltered ray must hit some collider here, or its collider is null.
                    if ((waterLayer.value & (1 << playerhit.collider.gameObject.layer)) == 0)
                    {
                        // No biome volume covers the point, so the NPC is placed and joined to the
                        // squad when a leader is set; break ends the search even if no prefab
                        // matches.
                        if (hits.Count == 0)
                        {
                            GameObject npc = findNPCFromAnimalSettings(type);
                            if (npc != null)
                            {
                                GameObject go = Instantiate(npc, hitGround.point, Quaternion.identity);
                                if (squadLeader != null)
                                {
                                    NPC npcTemp = go.GetComponent<NPC>();
                                    squadLeader.addMemberToSquad(npcTemp);
                                }

                                CurrentNPCs.Add(go.transform);
                                go.transform.parent = this.transform;
                            }
                            break;
                        }
                    }
                }

                // Ground and water both hit with no biome: the type is queued and the search ends.
                if (hitGround.point != Vector3.zero && hitWater.point != Vector3.zero && hits.Count == 0)
                {
                    QueueOfMobs.Add(type);
                    if (!isQueueActive)
                    {
                        StartCoroutine(cr_Queue_of_Mobs());
                    }

                    break;
                }
                else
                if (hitGround.point != Vector3.zero && hitWater.point == Vector3.zero && hits.Count != 0)
                {
                    List<AnimalController.EntityTypes> currentAllowedTypesPerBiome = new List<AnimalController.EntityTypes>();
                    foreach (var item in hits)
                    {
                        if (item.collider.GetComponent<BiomeSetUp>())
                        {
                            BiomeSetUp biome = item.collider.GetComponent<BiomeSetUp>();
                            currentAllowedTypesPerBiome.AddRange(biome.allowedTypes);
                        }

                    }
                    if (currentAllowedTypesPerBiome.Contains(type))
                    {
                        GameObject npc = findNPCFromAnimalSettings(type);
                        if (npc != null)
                        {
                            GameObject go = Instantiate(npc, hitGround.point, Quaternion.identity);
                            CurrentNPCs.Add(go.transform);
                            go.transform.parent = this.transform;
                        }
                        break;
                    }
                    else
                    {
                        QueueOfMobs.Add(type);
                        if (!isQueueActive)
                        {
                            StartCoroutine(cr_Queue_of_Mobs());
                        }
                        break;
                    }
                }
                else
                if (hitGround.point != Vector3.zero && hitWater.point != Vector3.zero && hits.Count != 0)
                {
                    QueueOfMobs.Add(type);
                    if (!isQueueActive)
                    {
                        StartCoroutine(cr_Queue_of_Mobs());
                    }

                    break;
                }
            }
        }
        /// <summary>
        /// Runs once per pullUpdateTime. It replaces and destroys NPCs farther than radiusOfSpawn,
        /// walking a copy since a replacement joins CurrentNPCs at once; destroyed entries remain
        /// in CurrentNPCs as null and are filtered out on the next pass.
        /// </summary>
        IEnumerator cr_TimeToCheck()
        {
            timeToCheck = false;
            yield return new WaitForSeconds(pullUpdateTime);
            timeToCheck = true;
            foreach (var item in CurrentNPCs.Where(f => f != null).ToList())
            {
                if (item != null)
                {
                    // Distance is measured from the player's current position; DespawnAnimal reads
                    // the type before Destroy, and the replacement is placed around the player
                    // again.
                    if (Vector3.Distance(player.transform.position, item.position) > radiusOfSpawn)
                    {
                        DespawnAnimal(item);
                        Destroy(item.gameObject);
                    }

                }
            }

        }

        IEnumerator cr_Queue_of_Mobs()
        {
            isQueueActive = true;
            while (QueueOfMobs.Count != 0)
            {
                // The queue is copied and cleared before spawning, because Spawn may add types
                // back; those wait a second for the next round, and the loop ends once a round
                // adds nothing.
                List<AnimalController.EntityTypes> tmpMobs = new List<AnimalController.EntityTypes>(QueueOfMobs);
                QueueOfMobs.Clear();
                for (int i = 0; i < tmpMobs.Count; i++)
                {
                    Spawn(tmpMobs[i]);
                }
                tmpMobs.Clear();
                yield return new WaitForSeconds(1f);
            }
            isQueueActive = false;


        }

        public GameObject findNPCFromAnimalSettings(AnimalController.EntityTypes type)
        {
            // Null settings are skipped and the first matching type wins; null means no prefab,
            // and Spawn then places nothing.
            foreach (var item in animalsSetttings.Where(f => f!=null))
            {
                if (type.Equals(item.type))
                {
                    return item.animal;
                }
            }
            return null;
        }

        IEnumerator cr_Spawn(AnimalController.EntityTypes type)
        {
            Spawn(type);
            // Spawn has already run when the coroutine starts; the short wait delays nothing else.
            yield return new WaitForSeconds(.01f);

        }
    }
    [Serializable]
    public class LimitAnimal
    {
        public AnimalController.EntityTypes type;
        /// <summary>
        /// The inspector limits each amount to 0–100.
        /// </summary>
        [Range(0, 100)]
        public int amount;

    }

    [Serializable]
    public class AnimalType
    {
        public AnimalController.EntityTypes type;
        public GameObject animal;

    }

}
