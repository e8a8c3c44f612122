using UnityEngine;

namespace CRPC
{
    /// <summary>
    /// Knows what the player controls now: the main pedestrian on foot, the vehicle while driving.
    /// While driving, the main pedestrian rides along at the vehicle's position.
    /// </summary>
    public class MainManager : MonoBehaviour
    {
        public static MainManager MAIN_MANAGER;

        public GenericControllable mainCharacter;
        [HideInInspector]
        public GenericVehicle lastRealVehicle;

        private void Awake()
        {
            MAIN_MANAGER = this;
        }

        private void Update()
        {
            if (mainCharacter != Pedestrian.MAIN_PEDESTRIAN)
            {
                Pedestrian.MAIN_PEDESTRIAN.transform.position = mainCharacter.transform.position;
            }
        }

        public void EnterVehicle(GenericVehicle vehicle)
        {
            mainCharacter = vehicle;
            lastRealVehicle = vehicle;
        }

        /// <summary>
        /// The main pedestrian gets out on the vehicle's left side.
        /// </summary>
        public void ExitVehicle()
        {
            Transform vehicle = mainCharacter.transform;
            Pedestrian.MAIN_PEDESTRIAN.transform.position = vehicle.position + vehicle.rotation * new Vector3(-2f, 0f, 0f);
            mainCharacter = Pedestrian.MAIN_PEDESTRIAN;
        }
    }
}
