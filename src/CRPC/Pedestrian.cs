using System.Collections.Generic;
using UnityEngine;

namespace CRPC
{
    /// <summary>
    /// A person in the city. The one tagged "Player" is the main pedestrian the player walks with;
    /// the others can be killed, which the current mission is told about.
    /// </summary>
    public class Pedestrian : GenericControllable
    {
        public enum cVisualType
        {
            civilian,
            police,
            gangster,
            worker
        }

        public enum cState
        {
            idle,
            killing
        }

        public static Pedestrian MAIN_PEDESTRIAN;

        public float life = 100;
        public cVisualType visualType;
        public GameObject icon;
        public List<GenericWeapon> weaponList = new List<GenericWeapon>();

        [HideInInspector]
        public cState state;

        [SerializeField]
        private BloodController m_BloodController;
        [SerializeField]
        private Building m_DanceBar;

        private void Awake()
        {
            if (gameObject.tag == "Player")
            {
                MAIN_PEDESTRIAN = this;
            }
        }

        /// <summary>
        /// Life never falls below 0; at 0 the pedestrian dies. Only deaths of others count as kills.
        /// </summary>
        public void TakeDamage(float damage)
        {
            if (!alive)
            {
                return;
            }

            life -= damage;
            if (life < 0)
            {
                life = 0;
            }

            if (this == MAIN_PEDESTRIAN)
            {
                m_BloodController.ShowBlood();
            }

            if (life <= 0)
            {
                alive = false;

                if (this != MAIN_PEDESTRIAN)
                {
                    PedestrianManager.KILLED_PEOPLE_SINCE_LAST_RESTART++;

                    if (MissionManager.MISSION_MANAGER.actualEnabledMission)
                    {
                        MissionManager.MISSION_MANAGER.actualEnabledMission.OnKill(visualType);
                    }
                }
            }
        }

        public void Resurrect(Vector3 position)
        {
            alive = true;
            life = 100;
            transform.position = position;
        }

        /// <summary>
        /// The pedestrian becomes an enemy of the player.
        /// </summary>
        public void TurnToKillingState()
        {
            state = cState.killing;
        }

        public void EnterDanceBar()
        {
            transform.position = m_DanceBar.EnterPosition;
            m_DanceBar.ToggleBuilding(true);
        }
    }
}
