/*
 * Tracks the health of a game object and runs what happens when it is hurt or killed. Start takes
 * the inspector maxHP as a base, adds the upgrade statValue, fills currentHP and registers the
 * object with CombatController; the currentHP setter clamps every change and feeds the indicator.
 * Of the two TakeDMG overloads, the int-only one always applies damage and only handles NPC
 * deaths. The DmgDealer overload is gated by the attacker's kind and this object's state, and it
 * drives squad reactions, mission task progress, experience, sounds and the lose screen. Each
 * destroying path calls OnActionDestroy before Destroy, and ChangeCurrentMaxValue rebuilds maxHP
 * after an upgrade and refreshes the stats screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

namespace Animals
{
    /// <summary>
    /// Extends Upgradeble, whose statValue, costValue, currentLVL and valuePerLevel supply the HP
    /// bonus and the numbers shown on the stats screen.
    /// </summary>
    public class DmgTaker : Upgradeble
    {
        /// <summary>
        /// Chooses how an NPC reacts when hit through the DmgDealer overload: neutral makes it run
        /// away, enemy and agressor make it attack back, and ally has no case, so its behaviour is
        /// left unchanged.
        /// </summary>
        public enum Type
        {
            ally,
            neutral,
            enemy,
            agressor
        }

        /// <summary>
        /// Every assignment is clamped to 0..maxHP against the maxHP current at that moment, e.g.
        /// with maxHP 100 setting 130 stores 100 and setting -20 stores 0; the indicator then gets
        /// the ratio, so 50 of 100 gives 0.5.
        /// </summary>
        public int currentHP
        {
            get { return _currentHP; }

            set
            {
                _currentHP = value;
                if (_currentHP > maxHP)
                {
                    _currentHP = maxHP;
                }
                if (_currentHP < 0)
                {
                    _currentHP = 0;
                }
                if (hpIndicator != null)
                {
                    hpIndicator.barValue = (float)currentHP / maxHP;
                }
            }
        }
        [Header("Dmg taker params")]
        public int maxHP;

        /// <summary>
        /// Inspector maxHP captured in Start and used as the base for the upgrade bonus; before
        /// Start runs it is 0, so a recomputation at that point would leave maxHP equal to
        /// statValue alone.
        /// </summary>
        int defMaxHP;
        int _currentHP;

        /// <summary>
        /// Once set, the DmgDealer overload ignores every later hit; the int-only overload does not
        /// read it.
        /// </summary>
        public bool isDead;
        /// <summary>
        /// Must be true for the DmgDealer overload to apply anything; the int-only overload ignores
        /// it.
        /// </summary>
        public bool canTakeDmg;
        public Type type;


        /// <summary>
        /// Last attacker accepted by the DmgDealer overload.
        /// </summary>
        public DmgDealer dmgDealer;

        /// <summary>
        /// Kept hidden from Start and OnEnable until the first accepted hit shows it.
        /// </summary>
        public HealthIndicator hpBar;
        public GUIIndicator hpIndicator;

        /// <summary>
        /// Order matters here: defMaxHP is read before maxHP is overwritten, and currentHP is
        /// assigned only after maxHP includes statValue, or the setter would clamp it to the old
        /// maximum; e.g. maxHP 100 with statValue 20 gives maxHP 120 and currentHP 120.
        /// </summary>
        void Start()
        {
            base.Start();
            defMaxHP = maxHP;
            maxHP = defMaxHP + statValue;
            currentHP = maxHP;
            // The entry added here is removed again by OnActionDestroy.
            MainController.instance.GetController<CombatController>().dmgTakers.Add(this);

            if (hpBar)
            {
                hpBar.Init();
                hpBar.gameObject.SetActive(false);
            }

            UpdateDataOfUpgradeCost();
        }

        /// <summary>
        /// Unity runs OnEnable before Start on first activation, so the bar is initialised twice
        /// then; later re-enables reset and hide it again.
        /// </summary>
        void OnEnable()
        {
            if (hpBar)
            { 
                hpBar.Init (); 
                hpBar.gameObject.SetActive (false);
            }
        }

        /// <summary>
        /// Refreshes the HP row of the stats screen only when this object carries the Player that
        /// AnimalController reports as current; each UI element is checked for null, so a screen
        /// missing some of them still updates the rest.
        /// </summary>
        void UpdateDataOfUpgradeCost()
        {
            AnimalController animalController = MainController.instance.GetController<AnimalController>();

            if (GetComponent<Player>() && animalController && animalController.currentPlayer &&
                animalController.currentPlayer.Equals(GetComponent<Player>()))
            {
                GUIController guiController = MainController.instance.GetController<GUIController>();
                if (guiController != null)
                {
                    ScreenStats screenStats = guiController.FindScreen<ScreenStats>() as ScreenStats;
                    if (screenStats)
                    {
                        // A costValue of -1 marks the top level: the cost text reads maxed, the
                        // button is disabled and the slider is full.
                        if (costValue == -1)
                        {
                            if (screenStats.upgradeHPCost != null)
                            {
                                screenStats.upgradeHPCost.text = "maxed";
                            }

                            if (screenStats.upgradeHPButton != null)
                            {
                                screenStats.upgradeHPButton.interactable = false;
                            }

                            if (screenStats.upgradeHPSlider != null)
                            {
                                screenStats.upgradeHPSlider.value = 1f;
                            }

                            if (screenStats.currentHPValue != null)
                            {
                                screenStats.currentHPValue.text = maxHP.ToString();
                            }
                        }
                        else
                        {
                            if (screenStats.upgradeHPCost != null)
                            {
                                screenStats.upgradeHPCost.text = costValue.ToString();
                            }
                            if (screenStats.upgradeHPSlider != null)
                            {
                                // Progress is the current level over the number of valuePerLevel
                                // entries, cast to float to avoid integer division, e.g. level 2
                                // of 5 entries shows 0.4.
                                screenStats.upgradeHPSlider.value = ((float)currentLVL / valuePerLevel.Count);
                            }
                            if (screenStats.currentHPValue != null)
                            {
                                screenStats.currentHPValue.text = maxHP.ToString();
                            }
                            if (screenStats.currentHPValue != null)
                            {
                                screenStats.currentHPValue.text = maxHP.ToString();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes this object from the CombatController list, doing nothing when
        /// MainController.instance is absent or the entry is not there.
        /// </summary>
        public void OnActionDestroy()
        {
            if (MainController.instance && MainController.instance.GetController<CombatController>().dmgTakers.Contains(this))
            {
                MainController.instance.GetController<CombatController>().dmgTakers.Remove(this);
            }
        }

        /// <summary>
        /// Applies damage without checking canTakeDmg or isDead and without touching hpBar or any
        /// attacker. Only an NPC is destroyed on reaching 0; any other object is just marked dead.
        /// The hit flag decides whether the kill is added to the zombie counter, while
        /// KilledEnoughZombie is called for every NPC death here.
        /// </summary>
        public void TakeDMG(int dmg, bool hit = true)
        {
            currentHP -= dmg;
            NPC thisNPC = GetComponent<NPC>();
            if (currentHP <= 0)
            {
                isDead = true;
                if (thisNPC)
                {
                    SquadMember thisSquadMember = GetComponent<SquadMember>();
                    if (thisSquadMember != null)
                    {
                        // The squad member is taken out of its leader's list before destruction.
                        thisSquadMember.squadLeader.squadMembers.Remove(thisSquadMember);
                    }
                    // The blood effect spawns 2 units below the object's position.
                    Instantiate(BotController.Instance.bloodEffect, transform.position + new Vector3(0f, -2f, 0f), Quaternion.identity);
                    TapSound.Instance.PlayZombieDieSound();
                    if (hit)
                    {
                        GameManager.instance.taskController.counterOfDeadZombie++;
                        GameManager.instance.taskController.UpdateCounterOfZombie();
                    }

                    // Unregister first, then destroy; the method keeps running after Destroy, so
                    // the task check below still happens.
                    OnActionDestroy();
                    Destroy(gameObject);

                    GameManager.instance.taskController.KilledEnoughZombie();
                }
            }
        }

        /// <summary>
        /// Main damage path: the hit counts only if this object can take damage, is not dead, and
        /// the attacker carries a Player, NPC or Decoration component; any other attacker is
        /// ignored entirely. After the damage it rallies the squad, advances an attack task in
        /// missions, sets the NPC's reaction by type, and then runs either the death handling or a
        /// got-hit sound.
        /// </summary>
        public void TakeDMG(int dmg, DmgDealer dmgDealer)
        {
            if (canTakeDmg && !isDead && (dmgDealer.GetComponent<Player>() || dmgDealer.GetComponent<NPC>() ||
                dmgDealer.GetComponent<Decoration>()))
            {
                this.dmgDealer = dmgDealer;
                currentHP -= dmg;
                if (hpBar != null)
                {
                    // Same ratio the setter sends to hpIndicator; the bar becomes visible on the
                    // first accepted hit.
                    hpBar.value = (float)currentHP / maxHP;
                    hpBar.gameObject.SetActive(true);
                }

                if (hpIndicator != null)
                {
                    hpIndicator.barValue = (float)currentHP / maxHP;
                }

                NPC thisNPC = GetComponent<NPC>();
                Player thisPlayer = GetComponent<Player>();
                Decoration thisDecor = GetComponent<Decoration>();

                // Null when the attacker has no DmgTaker; in that case the target assignments
                // below get null.
                DmgTaker enemyDT = dmgDealer.GetComponent<DmgTaker>();
                DmgDealer thisDD = GetComponent<DmgDealer>();

                // Mission-only task logic below depends on this flag.
                bool mission = MainController.instance.GetController<DataController>().currentPlayMode == DataController.mode.MISSION;


                // When this NPC is in a squad and can deal damage itself, each member of its
                // leader's list that has a DmgDealer targets the attacker and switches to attack.
                if (thisNPC != null)
                {
                    SquadMember thisSquadMember = GetComponent<SquadMember>();
                    if (thisSquadMember != null && thisDD != null)
                    {
                        List<SquadMember> members = thisSquadMember.squadLeader.squadMembers;
                        foreach (SquadMember m in members)
                        {
                            DmgDealer md = m.GetComponent<DmgDealer>();
                            NPC mnpc = m.GetComponent<NPC>();
                            if (md)
                            {
                                md.currentTarget = enemyDT;
                                mnpc.currentBehaivorType = NPC.behaviorType.attack;
                            }
                        }
                    }

                    // Attack tasks count each NPC once: the first player hit on an allowed type
                    // calls Progress and records it in alreadyAttacked, and later hits on the same
                    // NPC are skipped.
                    if (mission)
                    {
                        Task thisTask = MainController.instance.GetController<MissionController>().currentMission.currentTask;
                        Player enemyPlayer = dmgDealer.GetComponent<Player>();
                        if (thisTask is TaskAttack && enemyPlayer)
                        {
                            TaskAttack t = thisTask as TaskAttack;
                            if (!t.isAlreadyBited(this) && t.isTypeAllowed(thisNPC.type))
                            {
                                t.Progress();
                                t.alreadyAttacked.Add(this);
                            }
                        }
                    }

                    switch (type)
                    {
                        case Type.neutral:
                            thisNPC.currentBehaivorType = NPC.behaviorType.runAway;
                            thisNPC.getDmgFrom = dmgDealer;
                            break;
                        case Type.enemy:
                        case Type.agressor:
                            if (enemyDT && thisDD)
                            {
                                thisDD.currentTarget = enemyDT;
                            }
                            thisNPC.currentBehaivorType = NPC.behaviorType.attack;
                            break;

                    }
                }

                // With no SoundController, all sounds in the rest of this method are skipped.
                SoundController sc = MainController.instance.GetController<SoundController>();
                // Runs at most once per object, since isDead set here blocks every later call; the
                // attacker's target is cleared so it stops aiming at this object.
                if (currentHP <= 0)
                {
                    isDead = true;
                    dmgDealer.currentTarget = null;
                    if (thisNPC)
                    {
                        // Also removed from the attacker's own list of damage takers.
                        if (dmgDealer.dmgTakers.Contains(this))
                        {
                            dmgDealer.dmgTakers.Remove(this);
                        }


                        // The killer gains expForKilling only when it has Experience and this
                        // object has ExpSource.
                        Experience enemyExp = dmgDealer.GetComponent<Experience>();
                        ExpSource thisExpSource = GetComponent<ExpSource>();
                        if (enemyExp && thisExpSource)
                        {
                            enemyExp.currentExp += thisExpSource.expForKilling;
                        }

                        // Leadership moves before this object is destroyed, so the remaining
                        // members end up pointing at a living leader.
                        SquadLeader thisSquadLeader = GetComponent<SquadLeader>();
                        if (thisSquadLeader != null)
                        {
                            SquadMember firstMember = thisSquadLeader.squadMembers.Find(x => x != null);          // найти того, кто будет новым лидером
                            if (firstMember != null)                                                        // есть ли подчиненные (автосквад + семья + квест)
                            {
                                SquadLeader newLeader = firstMember.gameObject.AddComponent<SquadLeader>();
                                newLeader.squadMembers.AddRange(                            // новому лидеру передать всех последователей старого
                                    thisSquadLeader.squadMembers.FindAll(x => x != firstMember));      // кроме себя
                                foreach (SquadMember s in newLeader.squadMembers)
                                {
                                    s.squadLeader = newLeader;                              // назначить новому лидеру новых подчиненных
                                }
                                newLeader.GetComponent<NPC>().squadMember = null;           // новому лидеру удалить себя из состава своей группы
                                Destroy(firstMember);                                       // удалить у нового лидера компонент squadmember
                            }
                            else
                            {
                                Destroy(thisSquadLeader);                                   // если подчиненных не было, просто удалить компонент squadleader
                            }
                        }

                        SquadMember thisSquadMember = GetComponent<SquadMember>();
                        if (thisSquadMember != null)
                        {
                            thisSquadMember.squadLeader.squadMembers.Remove(thisSquadMember);
                        }

                        // Kill credit goes to the player or a teammate: a squad member whose
                        // leader is the player's SquadLeader, or a family member whose squadLeader
                        // equals the player's SquadMember component.
                        if (mission)
                        {
                            Task thisTask = MainController.instance.GetController<MissionController>().currentMission.currentTask;
                            Player enemyPlayer = dmgDealer.GetComponent<Player>();
                            Player playerPlayer = MainController.instance.GetController<AnimalController>().currentPlayer;
                            SquadMember enemySquadMember = dmgDealer.GetComponent<SquadMember>();
                            FamilyMember enemyFamilyMember = dmgDealer.GetComponent<FamilyMember>();

                            bool isPlayerSquadMember = enemySquadMember && playerPlayer.GetComponent<SquadLeader>() &&
                                                       enemySquadMember.squadLeader == playerPlayer.GetComponent<SquadLeader>();

                            bool isPlayerFamilyMember = enemyFamilyMember && playerPlayer.GetComponent<SquadMember>() &&
                                                        enemyFamilyMember.squadLeader == playerPlayer.GetComponent<SquadMember>();

                            bool isPlayerTeamMember = isPlayerSquadMember || isPlayerFamilyMember;

                            // TaskKill advances only for kills by the player's side on an allowed
                            // NPC type.
                            if (thisTask is TaskKill)
                            {
                                if (enemyPlayer || isPlayerTeamMember)
                                {
                                    TaskKill t = thisTask as TaskKill;
                                    if (t.isTypeAllowed(thisNPC.type))
                                    {
                                        t.Progress();
                                    }
                                }
                            }

                            // Together with the check below, this covers killers on the player's
                            // side and all others, so a quest target's death always removes it
                            // from t.dmgTakers and calls Progress, whoever dealt the blow.
                            if (thisTask is TaskKillSpecific)
                            {
                                if (enemyPlayer || isPlayerTeamMember)
                                {
                                    TaskKillSpecific t = thisTask as TaskKillSpecific;
                                    if (t.isQuestTarget(this))
                                    {
                                        t.dmgTakers.Remove(this);
                                        t.Progress();
                                    }
                                }
                            }

                            if (thisTask is TaskKillSpecific && !enemyPlayer && !isPlayerTeamMember)
                            {
                                TaskKillSpecific t = thisTask as TaskKillSpecific;
                                if (t.isQuestTarget(this))
                                {
                                    t.dmgTakers.Remove(this);
                                    t.Progress();
                                }
                            }

                            // A killed target on the list is removed before Progress; if the
                            // protected target itself dies, an analytics event is logged and the
                            // lose screen opens, whoever killed it.
                            if (thisTask is TaskProtect)
                            {
                                TaskProtect t = thisTask as TaskProtect;
                                if (t.isQuestTarget(this))
                                {
                                    t.targetsToKill.Remove(this);
                                    t.Progress();
                                }

                                if (t.targetToProtect.Equals(this))
                                {
                                    DataController dataController = MainController.instance.GetController<DataController>();

									Analytics.CustomEvent("LoseMissionTaskDefend", new Dictionary<string, object>
									{
										{"animal", dataController.currentAnimal.ToString()},
										{"location", dataController.currentLocation.ToString()},
										{"mode", dataController.currentPlayMode.ToString()},
										{"mission", dataController.currentMission.ToString()}
									});
                                    MainController.instance.GetController<GUIController>().showScreen<ScreenLose>();
                                }
                            }
                        }


                        OnActionDestroy();
                        Destroy(gameObject);
                    }

                    // The player is not destroyed; the lose event name depends on the play mode,
                    // modes other than MISSION and SURVIVLE log no event, and
                    // MIBEVO_Show.Instance.ShowNow and the lose screen run in every mode.
                    if (thisPlayer)
                    {
                        DataController dataController = MainController.instance.GetController<DataController>();

                        if (dataController.currentPlayMode == DataController.mode.MISSION)
                        {
							Analytics.CustomEvent("LoseMissionHP", new Dictionary<string, object>
							{
								{"animal", dataController.currentAnimal.ToString()},
								{"location", dataController.currentLocation.ToString()},
								{"mode", dataController.currentPlayMode.ToString()},
								{"mission", dataController.currentMission.ToString()}
							});
                        }
                        else if (dataController.currentPlayMode == DataController.mode.SURVIVLE)
                        {
							Analytics.CustomEvent("LoseSurvivleHP", new Dictionary<string, object>
							{
								{"animal", dataController.currentAnimal.ToString()},
								{"location", dataController.currentLocation.ToString()},
								{"mode", dataController.currentPlayMode.ToString()},
								{"mission", dataController.currentMission.ToString()}
							});
                        }

                        MIBEVO_Show.Instance.ShowNow();

                        MainController.instance.GetController<GUIController>().showScreen<ScreenLose>();
                    }

                    // TaskDestroy advances only when the player dealt the final blow and the
                    // decoration's types pass isTypeAllowed; the decoration is destroyed either
                    // way.
                    if (thisDecor)
                    {
                        Task thisTask = MainController.instance.GetController<MissionController>().currentMission.currentTask;
                        Player playerPlayer = dmgDealer.GetComponent<Player>();

                        if (thisTask is TaskDestroy && playerPlayer)
                        {
                            TaskDestroy t = thisTask as TaskDestroy;
                            if (t.isTypeAllowed(thisDecor.decorationsArray.ToArray()))
                            {
                                t.Progress();
                            }
                        }

                        OnActionDestroy();
                        Destroy(gameObject);
                    }

                    // Dying sounds are keyed by NPC type or by the player's animal type; a
                    // decoration plays none.
                    if (thisNPC != null && sc != null)
                    {
                        sc.PlayMonoSoundForNPC(thisNPC.type, SoundController.npsSoundType.dying, false);
                    }
                    if(thisPlayer != null && sc != null)
                    {
                        sc.PlayMonoSoundForNPC(thisPlayer.animalType, SoundController.npsSoundType.dying, false);
                    }
                }
                else
                {
                    if (thisNPC != null && sc != null)
                    {
                        sc.PlayMonoSoundForNPC(thisNPC.type, SoundController.npsSoundType.gotHit, false);
                    }
                    if(thisPlayer != null && sc != null)
                    {
                        sc.PlayMonoSoundForNPC(thisPlayer.animalType, SoundController.npsSoundType.gotHit, false);
                    }
                }
            }
        }

        /// <summary>
        /// Override of the Upgradeble hook: when at least one level is defined, maxHP is rebuilt
        /// from defMaxHP plus the current statValue, e.g. 100 plus 30 gives 130. Current HP is
        /// refilled only when setCurrentToMax is true, and the stats screen is refreshed in every
        /// case.
        /// </summary>
        public override void ChangeCurrentMaxValue(bool setCurrentToMax)
        {
            if (valuePerLevel.Count > 0)
            {
                maxHP = defMaxHP + statValue;
            }

            if (setCurrentToMax)
            {
                currentHP = maxHP;
            }


            UpdateDataOfUpgradeCost();
        }
    }
}
