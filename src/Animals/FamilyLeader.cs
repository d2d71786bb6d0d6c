/*
 * Recruits NPCs already in the scene into the squad as adults. A zone check repeats at most every
 * 0.1 s and looks for an NPC carrying PossibleFamilyMember inside zoneToInteract. It shows
 * AddToHerdButton when the level table allows one more member. OnClickAddToFamily turns that NPC
 * into a FamilyMember with the next entry from names, and BabyLeader later accepts such members as
 * parents. The member count goes to ScreenStats and, under PrefsName, to PlayerPrefs; Start
 * respawns that many adults from AdultFamilyMemberPrefab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Animals
{
    public class FamilyLeader : SquadLeader
    {

        /// <summary>
        /// Labels are given by position: the nth member added gets names[n-1], so the list must
        /// cover the largest squad.
        /// </summary>
        public List<string> names;

        public Button AddToHerdButton;
        public SphereCollider zoneToInteract;

        /// <summary>
        /// Each entry gives the level needed for the squad to reach FamilySize members; a size with
        /// no entry is never allowed.
        /// </summary>
        public List<LimitFamilySize> familySizeLimits;

        NPC possibleFamilyMember;
        bool showButton = false;

        [Header("Save/Load settings")]
        public NPC AdultFamilyMemberPrefab;
        public int _currentMembersCount;
        /// <summary>
        /// Setting this refreshes the family display on ScreenStats and, when a key is set, saves
        /// the value at once.
        /// </summary>
        public int currentMembersCount
        {
            get
            {
                return _currentMembersCount;
            }
            set
            {
                _currentMembersCount = value;
                GUIController vGUIController = MainController.instance.GetController<GUIController>();
                if (vGUIController != null)
                {
                    var vGUIStats = vGUIController.FindScreen<ScreenStats>() as ScreenStats;
                    if (vGUIStats != null)
                    {
                        vGUIStats.ChangeFamilySize(currentMembersCount, names);
                    }
                }
                if (PrefsName != "")
                {
                    PlayerPrefs.SetInt(PrefsName, currentMembersCount);
                }
            }
        }
        public string PrefsName;


        // Use this for initialization
        new void Start()
        {
            if (PrefsName != "")
            {
                if (PlayerPrefs.HasKey(PrefsName))
                    currentMembersCount = PlayerPrefs.GetInt(PrefsName);
                else
                    currentMembersCount = 0;

                // Each addMemberToSquad call increments the count, so the loaded value is kept and
                // restored afterwards; 3 saved would otherwise end as 6.
                int vSavedCount = currentMembersCount;
                for (int i = 0; i < vSavedCount; i++)
                {
                    Vector3 vPos = findRandomPositionNearThePlayer();
                    NPC vNPC = GameObject.Instantiate(AdultFamilyMemberPrefab.gameObject, vPos, Quaternion.identity).GetComponent<NPC>();
                    addMemberToSquad(vNPC);
                }
                currentMembersCount = vSavedCount;
            }
        }

        public void Update()
        {
            if (canCheckForMember)
            {
                StartCoroutine(cr_CheckForPossibleFamilyMember());
            }
        }

        public override void addMemberToSquad(NPC npc)
        {
            // Reuses an existing FamilyMember, otherwise adds one.
            FamilyMember vMem = npc.GetComponent<FamilyMember>();
            if (vMem == null)
            {
                vMem = npc.gameObject.AddComponent<FamilyMember>();
            }
            // Takes over the candidate's indicator and removes the marker, so later zone checks no
            // longer pick this NPC.
            if (npc.GetComponent<PossibleFamilyMember>())
            {
                vMem.textIndicator = npc.GetComponent<PossibleFamilyMember>().textIndicator;
                Destroy(npc.GetComponent<PossibleFamilyMember>());
            }
            squadMembers.Add(vMem);
            // Set before the label, because the label setter needs a leader to update the
            // indicator.
            vMem.squadLeader = this;
            vMem.label = names[squadMembers.Count - 1];
            vMem.textIndicator.text = names[squadMembers.Count - 1];
            vMem.textIndicator.gameObject.SetActive(true);
            npc.squadMember = vMem;
            npc.currentBehaivorType = NPC.behaviorType.lookAround;

            // Goes through the property, so the new count is shown and saved.
            currentMembersCount++;
        }

        bool canCheckForMember = true;
        private IEnumerator cr_CheckForPossibleFamilyMember()
        {
            canCheckForMember = false;

            Collider[] coll = Physics.OverlapSphere(zoneToInteract.gameObject.transform.position, zoneToInteract.radius);

            showButton = false;
            // Checks the level table against the squad size after one more member.
            if (CanAddToFamily(squadMembers.Count, GetComponent<Experience>().currentLvl))
            {
                foreach (Collider item in coll)
                {
                    // The first collider whose object carries the marker wins, and its NPC becomes
                    // the candidate.
                    if (item.GetComponent<PossibleFamilyMember>())
                    {
                        showButton = true;
                        possibleFamilyMember = item.GetComponent<NPC>();
                        break;
                    }
                }
                if (!showButton)
                {
                    possibleFamilyMember = null;
                }

                if (showButton)
                {
                    if (AddToHerdButton)
                        AddToHerdButton.gameObject.SetActive(true);
                }
                else if (AddToHerdButton)
                    AddToHerdButton.gameObject.SetActive(false);

            }
            else if (AddToHerdButton)
                AddToHerdButton.gameObject.SetActive(false);


            yield return new WaitForSeconds(0.1f);
            canCheckForMember = true;
        }

        /// <summary>
        /// Adds the candidate itself, not a copy, and does nothing when there is no candidate. The
        /// button stays visible until the next zone check, which no longer finds the removed
        /// marker.
        /// </summary>
        public void OnClickAddToFamily()
        {
            if (possibleFamilyMember)
            {
                addMemberToSquad(possibleFamilyMember);
                possibleFamilyMember = null;
            }
        }

        /// <summary>
        /// Resets only the saved count.
        /// </summary>
        [ContextMenu("ClearData")]
        public void ClearData()
        {
            if (PrefsName != "")
            {
                PlayerPrefs.SetInt(PrefsName, 0);
            }
        }

        /// <summary>
        /// Same rule as the child table: with 1 member and an entry {FamilySize 2, level 3}, level
        /// 2 returns false and level 3 returns true.
        /// </summary>
        bool CanAddToFamily(int currentFamilySize, int currentLevel)
        {
            foreach (LimitFamilySize limitPerLevel in familySizeLimits)
            {
                if (limitPerLevel.FamilySize == currentFamilySize + 1)
                {
                    return currentLevel >= limitPerLevel.level;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// One row of the adult table: FamilySize members need at least this level.
    /// </summary>
    [System.Serializable]
    public class LimitFamilySize
    {
        public int level;
        public int FamilySize;
    }
}
