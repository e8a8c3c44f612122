using UnityEngine;

namespace CRPC
{
    /// <summary>
    /// A vehicle the player can drive, with the passenger's handle, door and seat. A collision while
    /// the player drives it is reported to the current mission.
    /// </summary>
    public class GenericVehicle : GenericControllable
    {
        public Transform passengerHandle;
        public Transform passengerDoor;
        public Transform passengerSit;

        private void OnCollisionEnter()
        {
            if (MainManager.MAIN_MANAGER.mainCharacter == this && MissionManager.MISSION_MANAGER.actualEnabledMission)
            {
                MissionManager.MISSION_MANAGER.actualEnabledMission.OnCollision();
            }
        }
    }
}
