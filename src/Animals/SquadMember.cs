/*
 * Links an NPC to its SquadLeader and shows the member's label on a TextIndicator when that leader
 * belongs to the player. The label setter and Init both go through changeLabel, which updates the
 * indicator only for a leader with a Player component.
 */
using UnityEngine;

namespace Animals
{
    [RequireComponent(typeof(NPC))]
    public class SquadMember : MonoBehaviour
    {
        /// <summary>
        /// Set by the leader's addMemberToSquad; Start runs Init only when it is already assigned.
        /// </summary>
        public SquadLeader squadLeader;

        public TextIndicator textIndicator;

        /// <summary>
        /// Backing field; assign through label so the indicator follows.
        /// </summary>
        public string _label;
        public string label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
                changeLabel();
            }
        }

        public bool runToLeader;

        // Use this for initialization
        void Start()
        {
            if (squadLeader)
            {
                Init();
            }
        }

        public void Init()
        {
            if (MainController.instance.GetController<AnimalController>() != null)
            {
                Player vPlayer = MainController.instance.GetController<AnimalController>().currentPlayer;
                // Falls back to the current player's leader when none is set.
                if (squadLeader == null && vPlayer && vPlayer.GetComponent<SquadLeader>())
                {
                    squadLeader = vPlayer.GetComponent<SquadLeader>();
                }
                
                // Looked up among child objects when not assigned.
                if (textIndicator == null)
                {
                    textIndicator = GetComponentInChildren<TextIndicator>();
                }

                changeLabel();
            }
        }

        /// <summary>
        /// Needs textIndicator to be set whenever the leader has a Player; otherwise nothing is
        /// shown or changed.
        /// </summary>
        void changeLabel()
        {
            if (squadLeader != null)
            {
                if (squadLeader.GetComponent<Player>())
                {

                    textIndicator.gameObject.SetActive(true);
                    textIndicator.text = label;
                }
            }
        }
    }
}
