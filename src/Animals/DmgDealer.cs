/*
 * Tracks hostile objects that overlap attackZone, strikes the closest one and then blocks further
 * strikes for attackCD seconds. Start keeps the inspector maxDmg as the base and adds the upgrade
 * statValue. It then refreshes the stats screen when this is the current player, calls Init and
 * registers in CombatController's shared dmgDealers. OnTriggerEnter and OnTriggerExit maintain
 * this object's own dmgDealers and dmgTakers lists, leaving out squad friends, and
 * DealDMGToNearestDmgTaker picks its target from that dmgTakers list.
 * GetAllDMGTakersInAutoTargetRange searches the shared CombatController list instead.
 */
using System.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Animals
{
    public class DmgDealer : Upgradeble 
    {
        /// <summary>
        /// Base damage before upgrades, copied from the inspector maxDmg in Start; maxDmg is
        /// rebuilt as defMaxDmg + statValue so upgrades do not stack, e.g. base 10 with statValue 3
        /// gives 13, and a later statValue 5 gives 15, not 18.
        /// </summary>
        int defMaxDmg;
        public int maxDmg;
        /// <summary>
        /// Opponents whose colliders overlap attackZone, kept by the trigger callbacks; these are
        /// per-object lists, separate from the CombatController lists of the same names.
        /// </summary>
        public List<DmgDealer> dmgDealers = new List<DmgDealer>();
        public List<DmgTaker> dmgTakers = new List<DmgTaker>();
        public SphereCollider attackZone;
        [HideInInspector]
        public SphereCollider autoTargetZone;
        public float autoTargetRange;
        public DmgTaker currentTarget;
        public CombatController cc;
        /// <summary>
        /// This object's own DmgTaker, excluded from auto-target results so it is not its own
        /// target.
        /// </summary>
        DmgTaker currentDmgTaker;
        /// <summary>
        /// Reused buffer: GetAllDMGTakersInAutoTargetRange clears and returns this same list, so a
        /// caller's earlier result is overwritten by the next call.
        /// </summary>
        private List<DmgTaker> dmgTakersResult = new List<DmgTaker>();
        public float attackCD;
        public float timeLeftCD;
        /// <summary>
        /// False while the attack cooldown runs; read and written through isCanAttack.
        /// </summary>
        public bool _isCanAttack;
        public bool isCanAttack
        {
            get
            {
                return _isCanAttack;
            }
            set
            {
                _isCanAttack = value;
            }
        }

        /// <summary>
        /// setCurrentToMax is not used here; maxDmg is recomputed only when valuePerLevel has
        /// entries, while the stats screen is refreshed in both cases.
        /// </summary>
        public override void ChangeCurrentMaxValue(bool setCurrentToMax)
        {
            if (valuePerLevel.Count > 0) 
            {
                maxDmg = defMaxDmg + statValue;
            }
            UpdateDataOfUpgradeCost ();
        }

        /// <summary>
        /// Also fires for autoTargetZone, which sits on this object; the attackZone.bounds test
        /// keeps only colliders whose box overlaps attackZone's box, so objects merely in
        /// auto-target range are not added.
        /// </summary>
        void OnTriggerEnter(Collider other)
        {
            var mySquadLeader = GetComponent<SquadLeader>();
            var opponentSquadLeader = other.GetComponent<SquadLeader>();
            var mySquadMember = GetComponent<SquadMember>();
            var opponentNpc = other.GetComponent<NPC>();
            var myNpc = GetComponent<NPC>();
            if (attackZone.bounds.Intersects(other.bounds))
            {
                // Friendly cases: this squad member's leader has the opponent NPC in its squad;
                // this squad leader has it; or the opponent is a squad leader whose squad holds
                // this NPC.
                bool isAnotherTypeNpc = mySquadMember != null && opponentNpc != null && mySquadMember.squadLeader != null && mySquadMember.squadLeader.isSquadContainsNPC(opponentNpc);
                bool isOpponentTypeNpc = mySquadLeader != null && opponentNpc != null && mySquadLeader.isSquadContainsNPC(opponentNpc);
                bool isMyTypeNpc = mySquadMember != null && opponentSquadLeader != null && opponentSquadLeader.isSquadContainsNPC(myNpc);
                var isFriendNpc = isAnotherTypeNpc || isOpponentTypeNpc || isMyTypeNpc;

                var dd = other.GetComponent<DmgDealer>();
                // Contains stops duplicates when more than one trigger reports the same object;
                // friends are not added.
                if (dd && !isFriendNpc && !dmgDealers.Contains(dd))
                {
                    dmgDealers.Add(dd); 
                } 
                var dt = other.GetComponent<DmgTaker>();
                if (dt && !isFriendNpc && !dmgTakers.Contains(dt))
                {
                    dmgTakers.Add(dt); 
                } 
            }
        }

        void OnTriggerExit(Collider other)
        {
            // Takes the collider off the lists only once it no longer overlaps attackZone.
            if (!attackZone.bounds.Intersects(other.bounds))
            {
                if (other.GetComponent<DmgDealer>() && dmgDealers.Contains(other.GetComponent<DmgDealer>()))
                {
                    dmgDealers.Remove(other.GetComponent<DmgDealer>()); 
                } 
                if (other.GetComponent<DmgTaker>() && dmgTakers.Contains(other.GetComponent<DmgTaker>()))
                {
                    dmgTakers.Remove(other.GetComponent<DmgTaker>());
                } 
            }
        }

        // Use this for initialization
        void Start () 
        {
            base.Start();
            // Captured before statValue is added, so the inspector value stays the base for later
            // upgrades.
            defMaxDmg = maxDmg;
            maxDmg = defMaxDmg + statValue;
            UpdateDataOfUpgradeCost();
            Init ();
            MainController.instance.GetController<CombatController> ().dmgDealers.Add(this);
        }

        void UpdateDataOfUpgradeCost()
        {
            var animalController = MainController.instance.GetController<AnimalController>();
            // Only the current player's own DmgDealer updates the stats screen; each UI element is
            // null-checked before use.
            if (GetComponent<Player>() && animalController && animalController.currentPlayer && animalController.currentPlayer.Equals(GetComponent<Player>()))
            {
                var gui = MainController.instance.GetController<GUIController>();
                if (gui != null)
                {
                    var statsScreen = gui.FindScreen<ScreenStats> () as ScreenStats;
                    if (statsScreen)
                    {
                        // A costValue of -1 marks the last level: the screen shows maxed, disables
                        // the button, fills the slider and skips the cost path.
                        if (costValue == -1)
                        {
                            if(statsScreen.upgradeDmgCost != null)
                            {
                                statsScreen.upgradeDmgCost.text = "maxed";
                            }
                            if(statsScreen.upgradeDmgButton != null)
                            {
                                statsScreen.upgradeDmgButton.interactable = false;
                            }
                            if(statsScreen.upgradeDmgSlider != null)
                            {
                                statsScreen.upgradeDmgSlider.value = 1;
                            }
                            if(statsScreen.currentDmgValue != null)
                            {
                                statsScreen.currentDmgValue.text = maxDmg.ToString();
                            }
                            return;
                        }  
                        if(statsScreen.upgradeDmgCost != null)
                        {
                            statsScreen.upgradeDmgCost.text = costValue.ToString();
                        }    

                        if(statsScreen.upgradeDmgSlider != null)
                        {
                            // The cast makes this a fraction rather than an integer division:
                            // level 3 of 5 gives 0.6.
                            statsScreen.upgradeDmgSlider.value = (float)currentLVL / valuePerLevel.Count;
                        }   

                        if(statsScreen.currentDmgValue != null)
                        {
                            statsScreen.currentDmgValue.text = maxDmg.ToString();
                        }  

                        if(statsScreen.currentDmgValue != null)
                        {
                            statsScreen.currentDmgValue.text = maxDmg.ToString();
                        }  
                    }
                }
            }
        }

        /// <summary>
        /// Each call adds another SphereCollider to the object; Start calls it once. Caches the
        /// shared CombatController and the own DmgTaker, and enables attacking.
        /// </summary>
        public void Init()
        {
            currentDmgTaker = GetComponent<DmgTaker> ();
            autoTargetZone = transform.gameObject.AddComponent<SphereCollider> ();
            cc = MainController.instance.GetController<CombatController> ();
            autoTargetZone.radius = autoTargetRange;
            autoTargetZone.isTrigger = true;
            _isCanAttack = true;
        }

        /// <summary>
        /// Picks the closest taker in this object's overlap list within autoTargetRange. Sound and,
        /// for NPCs, the attack state and animation start as soon as a target exists, but damage
        /// and the cooldown follow only if one of the target's colliders overlaps attackZone;
        /// otherwise the call ends with no hit and no cooldown.
        /// </summary>
        public void DealDMGToNearestDmgTaker()
        {
            if (isCanAttack)
            {
                DmgTaker dmgTaker = FindClosesedDmgTakerToAttack(dmgTakers);
                Player player = GetComponent<Player>();
                NPC npc = GetComponent<NPC>();
                if (dmgTaker != null)
                {
                    currentTarget = dmgTaker;
                    SoundController soundController = MainController.instance.GetController<SoundController>();
                    if (npc != null && soundController != null)
                    {
                        soundController.PlayMonoSoundForNPC (npc.type, SoundController.npsSoundType.attacking, false);
                    }
                    if (player != null && soundController != null)
                    {
                        soundController.PlayMonoSoundForNPC (player.animalType, SoundController.npsSoundType.attacking, false);
                    }
                    
                    if(npc != null)
                    {
                        npc.currentBehaivorType = NPC.behaviorType.attack;
                        npc.SetAnimation ("isAttack");
                    }
                    // Each collider in the target's hierarchy is tested; the first overlap deals
                    // maxDmg, starts the cooldown and breaks, so one call hits at most once.
                    var colliders = dmgTaker.GetComponentsInChildren<Collider> ();
                    foreach (var col in colliders) 
                    {
                        if (attackZone.bounds.Intersects (col.bounds)) 
                        {
                            dmgTaker.TakeDMG (maxDmg, this);
                            StartCoroutine ("cr_wait_for_attack_cd");
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// cc must be set by Init first. Skips this object's own taker, dead takers and any taker
        /// at exactly this position, then keeps those whose centre lies within the radius, e.g.
        /// radius 5 keeps a taker 5 units away and drops one 5.1 away.
        /// </summary>
        public List<DmgTaker> GetAllDMGTakersInAutoTargetRange () 
        {
            dmgTakersResult.Clear();
            foreach (var dt in cc.dmgTakers.Where(f=>f != null)) 
            {
                if (dt != null && !dt.Equals(currentDmgTaker) && !dt.isDead && autoTargetZone != null)
                {
                    if (!dt.transform.position.Equals(transform.position) && Vector3.Distance (dt.transform.position, transform.position) <= autoTargetZone.radius) 
                    {
                        dmgTakersResult.Add (dt);
                    } 
                }
            }
            return dmgTakersResult;
        }

        /// <summary>
        /// Starts with autoTargetRange as the best distance and keeps strictly closer takers, so a
        /// taker at or beyond the range is not chosen and null comes back when none qualify; e.g.
        /// range 5 with takers at 6, 3 and 4 yields the one at 3.
        /// </summary>
        public DmgTaker FindClosesedDmgTakerToAttack (List<DmgTaker> dmgTakers)
        {
            DmgTaker dmgTakerResult = null;
            float distance = autoTargetRange;
            float currentDistance = 0;
            foreach (var dt in dmgTakers.Where(f => f != null)) 
            {
                currentDistance = Vector3.Distance (dt.transform.position, transform.position);
                if(currentDistance < distance)
                {
                    dmgTakerResult = dt;
                    distance = currentDistance;
                }            
            }
            return dmgTakerResult;
        }

        /// <summary>
        /// Started by name, which lets ClearTarget stop it with StopCoroutine(string). Only players
        /// set timeLeftCD and start the GUI cooldown display; every attacker waits attackCD seconds
        /// before attacking again.
        /// </summary>
        public IEnumerator cr_wait_for_attack_cd () 
        {
            isCanAttack = false;
            if (GetComponent<Player> ()) {
                timeLeftCD = attackCD;
                GUIController guiController = MainController.instance.GetController<GUIController>();
                if (guiController != null) {
                    guiController.attackCD.StartCD(attackCD);
                }
            }
            yield return new WaitForSeconds (attackCD);
            isCanAttack = true;
        }

        public void ClearTarget()
        {
           // Attacking is re-enabled at once, even during a cooldown, and the running cooldown is
           // stopped so that it cannot end a later one early.
           currentTarget = null;
           isCanAttack = true;
           StopCoroutine("cr_wait_for_attack_cd");
        }

        /// <summary>
        /// Removes this dealer from the shared list it joined in Start; the instance check skips
        /// this when MainController.instance is unset.
        /// </summary>
        public void OnDestroy()
        {
            if (MainController.instance && MainController.instance.GetController<CombatController>().dmgDealers.Contains(this))
            {
                MainController.instance.GetController<CombatController>().dmgDealers.Remove(this);
            }
        }
    }
}
