/*
 * Lets a squad leader gain child NPCs. A zone check repeats at most every 0.1 s. It looks for an
 * adult FamilyMember inside zoneToInteract and shows makeBabyButton when two things hold: the
 * level table allows one more member, and that adult has not yet had a child. OnClickAddToFamily
 * spawns a child prefab near the player, adds it to the squad with the next entry from names, and
 * records the adult's label. The member count and the parent labels are kept in PlayerPrefs under
 * PrefsName, and Start rebuilds the children from them. Every count change is also pushed to the
 * ScreenStats screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Animals
{
    public class BabyLeader : SquadLeader
    {
        public Button makeBabyButton;
        public SphereCollider zoneToInteract;

        /// <summary>
        /// CanAddToFamily reads this table. Each entry gives the experience level needed for the
        /// squad to reach FamilySize members, and a size with no entry is never allowed.
        /// </summary>
        public List<LimitBabyPerLevel> perLevelLimits;

        /// <summary>
        /// Adult found by the latest zone check. OnClickAddToFamily reads its label, and the zone
        /// check sets it in the same pass that shows the button.
        /// </summary>
        NPC possibleParent;
        bool showButton = false;

        [Header("Save/Load settings")]
        public NPC ChildeFamilyMemberPrefab;
        /// <summary>
        /// Key for the saved member count. Parent labels use this key plus "_parent_name_" and an
        /// index. When it equals "", nothing is saved or loaded.
        /// </summary>
        public string PrefsName;
        /// <summary>
        /// Labels are handed out by position: the nth member added gets names[n-1]. The list
        /// therefore needs at least as many entries as the squad can hold.
        /// </summary>
        public List<string> names = new List<string>();
        /// <summary>
        /// Labels of adults that already had a child. An adult whose label is listed here no longer
        /// brings up the button.
        /// </summary>
        public List<string> parentNames = new List<string>();
        public int _currentMembersCount;
        /// <summary>
        /// Setting this refreshes the children display on ScreenStats and, when a key is set,
        /// writes the value to PlayerPrefs. Each increment in addMemberToSquad is therefore saved
        /// at once.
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
                        vGUIStats.ChangeChildsSize(currentMembersCount, names);
                    }
                }
                if (PrefsName != "")
                {
                    PlayerPrefs.SetInt(PrefsName, currentMembersCount);
                }
            }
        }

        // Use this for initialization
        new void Start()
        {
            if (PrefsName != "")
            {
                if (PlayerPrefs.HasKey(PrefsName))
                    currentMembersCount = PlayerPrefs.GetInt(PrefsName);
                else
                    currentMembersCount = 0;

                // Parent labels are read for as many indices as ScreenStats has child slots.
                // Missing keys are skipped, so the list stays packed in saved order.
                for (int i = 0; i < (MainController.instance.GetController<GUIController>().FindScreen<ScreenStats>() as ScreenStats).familyChildes.Count; i++)
                {
                    if (PlayerPrefs.HasKey(PrefsName + "_parent_name_" + i))
                        parentNames.Add(PlayerPrefs.GetString(PrefsName + "_parent_name_" + i));
                }

                // addMemberToSquad increments the count for every spawned child, so the saved
                // value is copied first and restored after the loop. With 2 saved, the loop would
                // leave 4, and the assignment after it puts back 2.
                int vSavedCount = currentMembersCount;
                for (int i = 0; i < vSavedCount; i++)
                {
                    // The position comes from a downward raycast near the player; when no ground
                    // is found, the child spawns at Vector3.zero.
                    Vector3 vPos = findRandomPositionNearThePlayer();
                    NPC vNPC = GameObject.Instantiate(ChildeFamilyMemberPrefab.gameObject, vPos, Quaternion.identity).GetComponent<NPC>();
                    addMemberToSquad(vNPC);
                }
                currentMembersCount = vSavedCount;
            }
        }

        public void Update()
        {
            // The coroutine clears this flag at once and sets it again after 0.1 s, so only one
            // zone check is in flight at a time.
            if (canCheckForMember)
            {
                StartCoroutine(cr_CheckForPossibleParent());
            }
        }

        public override void addMemberToSquad(NPC npc)
        {
            // Reuses a BabyMember already on the NPC, otherwise adds one.
            BabyMember vMem = npc.GetComponent<BabyMember>();
            if (vMem == null)
            {
                vMem = npc.gameObject.AddComponent<BabyMember>();
            }
            // The candidate marker's text indicator moves to the member and the marker is removed,
            // so the NPC stops being a recruit candidate.
            if (npc.GetComponent<PossibleFamilyMember>())
            {
                vMem.textIndicator = npc.GetComponent<PossibleFamilyMember>().textIndicator;
                Destroy(npc.GetComponent<PossibleFamilyMember>());
            }
            squadMembers.Add(vMem);
            // The leader is set before the label because the label setter only updates the
            // indicator when its leader has a Player component.
            vMem.squadLeader = this;
            // The index is the new squad size minus one, so adding a third member reads names[2].
            vMem.label = names[squadMembers.Count - 1];
            // The text is also set directly and the indicator shown, so the label appears even
            // when the leader has no Player component.
            vMem.textIndicator.text = names[squadMembers.Count - 1];
            vMem.textIndicator.gameObject.SetActive(true);
            npc.squadMember = vMem;
            npc.currentBehaivorType = NPC.behaviorType.lookAround;

            // Goes through the property, so each added member refreshes the stats screen and the
            // saved count.
            currentMembersCount++;
        }

        bool canCheckForMember = true;
        private IEnumerator cr_CheckForPossibleParent()
        {
            canCheckForMember = false;

            // Collects every collider within the sphere collider's radius around its transform's
            // position.
            Collider[] coll = Physics.OverlapSphere(zoneToInteract.gameObject.transform.position, zoneToInteract.radius);

            FamilyMember vFamilyMem = null;

            showButton = false;
            // The level table is checked against the squad size after one more member. The
            // Experience component must be on this object.
            if (CanAddToFamily(squadMembers.Count, GetComponent<Experience>().currentLvl))
            {
                foreach (Collider item in coll)
                {
                    // Only the first collider carrying a FamilyMember is taken; any others in
                    // range are ignored in this pass.
                    if (item.GetComponent<FamilyMember>())
                    {
                        showButton = true;
                        possibleParent = item.GetComponent<NPC>();
                        vFamilyMem = possibleParent.GetComponent<FamilyMember>();
                        break;
                    }
                }
                // If no adult was found in this pass, vFamilyMem stays null, and the else branch
                // clears the previous candidate and hides the button.
                if (possibleParent != null && vFamilyMem != null)
                {
                    // Each adult, by label, may give one child only; a label already in
                    // parentNames keeps the button hidden.
                    if (parentNames.Count == 0 || (parentNames.Count > 0 && !parentNames.Contains(vFamilyMem.label)))
                    {
                        if (!showButton)
                        {
                            possibleParent = null;
                        }


                        if (showButton)
                        {
                            if (makeBabyButton)
                                makeBabyButton.gameObject.SetActive(true);
                        }
                        else if (makeBabyButton)
                            makeBabyButton.gameObject.SetActive(false);
                    }
                    else
                    {
                        if (!showButton)
                        {
                            possibleParent = null;
                        }
                        if (makeBabyButton)
                            makeBabyButton.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (!showButton)
                    {
                        possibleParent = null;
                    }
                    if (makeBabyButton)
                        makeBabyButton.gameObject.SetActive(false);
                }
            }
            else if (makeBabyButton)
                makeBabyButton.gameObject.SetActive(false);

            yield return new WaitForSeconds(0.1f);
            canCheckForMember = true;
        }


        /// <summary>
        /// Spawns a fresh child from the prefab instead of moving the adult, places it like the
        /// children restored in Start, and then hides the button.
        /// </summary>
        public void OnClickAddToFamily()
        {
            Vector3 vPos = findRandomPositionNearThePlayer();
            NPC vNPC = GameObject.Instantiate(ChildeFamilyMemberPrefab.gameObject, vPos, Quaternion.identity).GetComponent<NPC>();
            addMemberToSquad(vNPC);
            makeBabyButton.gameObject.SetActive(false);

            // The label is read before possibleParent is cleared. It is then stored at the next
            // index, so Start reloads it under the same key pattern.
            string vParentName = possibleParent.GetComponent<FamilyMember>().label;
            possibleParent = null;
            parentNames.Add(vParentName);
            PlayerPrefs.SetString(PrefsName + "_parent_name_" + (parentNames.Count - 1), vParentName);
        }

        /// <summary>
        /// Resets only the member count key; saved parent labels stay in PlayerPrefs.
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
        /// Finds the first entry whose FamilySize equals the size after adding one, then compares
        /// levels. With 2 members and an entry {FamilySize 3, level 5}, level 4 returns false and
        /// level 5 returns true. With no matching entry, it returns false.
        /// </summary>
        bool CanAddToFamily(int currentFamilySize, int currentLevel)
        {
            foreach (LimitBabyPerLevel limitPerLevel in perLevelLimits)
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
    /// One row of the child table: reaching FamilySize members needs at least this level.
    /// </summary>
    [System.Serializable]
    public class LimitBabyPerLevel
    {
        public int level;
        public int FamilySize;
    }
}
