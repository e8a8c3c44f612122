using UnityEngine;

namespace CRPC
{
    /// <summary>
    /// Trigger on a mission's target (parking spot, mission point, contact). When the player, on foot
    /// or in the driven vehicle, enters it, the contact mission is told; without one the current
    /// mission finishes and the trigger is hidden.
    /// </summary>
    public class MissionTrigger : MonoBehaviour
    {
        [SerializeField]
        private GenericMission m_Contact;

        private void OnTriggerEnter(Collider col)
        {
            if (col.name == "MainPedestrian" || col.gameObject == MainManager.MAIN_MANAGER.mainCharacter.gameObject)
            {
                if (m_Contact)
                {
                    m_Contact.ContactTriggerReached();
                }
                else
                {
                    MissionManager.MISSION_MANAGER.FinishCurrentMission();
                    // Reached: the point is no longer shown, so it can't finish a later mission.
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
