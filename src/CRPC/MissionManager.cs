/*
 * Holds the mission now in play and the list of all missions, plays the three mission sounds
 * through one AudioSource, and loads the shared indicator prefab into every mission at Start.
 * Other code reaches it through the static field set in Awake. Each frame it turns the current
 * mission's object back on if it is off.
 */
using UnityEngine;

namespace CRPC
{
    /// <summary>
    /// Knows the current mission, plays the mission sounds and gives each mission its indicator.
    /// </summary>
    public class MissionManager : MonoBehaviour
    {
        public static MissionManager MISSION_MANAGER;

        public GenericMission actualEnabledMission;

        [SerializeField]
        private GenericMission[] m_Missions;
        [SerializeField]
        private GameObject m_IndicatorPrefab;
        [SerializeField]
        private AudioSource m_AudioSource;
        [SerializeField]
        private AudioClip m_MissionStartedSound;
        [SerializeField]
        private AudioClip m_MissionCompletedSound;
        [SerializeField]
        private AudioClip m_GetMoneySound;

        private void Awake()
        {
            MISSION_MANAGER = this;
        }

        private void Start()
        {
            // m_Missions must be set before Start, or this loop throws.
            foreach (var mission in m_Missions)
            {
                mission.LoadIndicator(m_IndicatorPrefab);
            }
        }

        /// <summary>
        /// Finish switches the mission's object off; switching it back on lets its finishing,
        /// paying and done steps run.
        /// </summary>
        private void Update()
        {
            if (actualEnabledMission && !actualEnabledMission.gameObject.activeSelf)
            {
                actualEnabledMission.gameObject.SetActive(true);
            }
        }

        public void SetActualEnabledMission(GenericMission mission)
        {
            actualEnabledMission = mission;
        }

        public bool GetActualMissionWorking()
        {
            // A null or destroyed mission reads as false, so with no current mission this returns
            // false.
            return actualEnabledMission && actualEnabledMission.GetWeAreInsideAMission();
        }

        public void PlayMissionStartedSound()
        {
            m_AudioSource.PlayOneShot(m_MissionStartedSound);
        }

        public void PlayMissionCompletedSound()
        {
            m_AudioSource.PlayOneShot(m_MissionCompletedSound);
        }

        public void PlayGetMoneySound()
        {
            m_AudioSource.PlayOneShot(m_GetMoneySound);
        }

        public void FinishCurrentMission()
        {
            // Needs a current mission; with none set this throws a NullReferenceException.
            actualEnabledMission.Finish();
        }
    }
}
