/*
 * Runs a mission where the main character has to bring a vehicle of type m_VehicleType to
 * m_ParkingSpot. Each working frame puts the optional m_ObjToEnable back at its starting pose if
 * it has been deactivated. It turns the parking spot on once the character controls a vehicle of
 * that type. Fail is ignored unless the character is in that type, and this class never calls
 * Finish itself.
 */
using UnityEngine;

namespace CRPC
{
    public class GenericParkVehicle : GenericMission
    {
        [SerializeField]
        private GenericControllable.cControllableType m_VehicleType;
        [SerializeField]
        private GameObject m_ParkingSpot;

        [SerializeField]
        private Transform m_ObjToEnable;

        private Vector3 m_ObjInitialPosition;
        private Quaternion m_ObjInitialRotation;
        /// <summary>
        /// This hides the spot whenever the component is disabled, including when Finish
        /// deactivates the game object.
        /// </summary>
        void OnDisable()
        {
            m_ParkingSpot.SetActive(false);
        }

        protected override void LoadGenericSpecifics()
        {
            base.LoadGenericSpecifics();

            if (m_ObjToEnable)
            {
                // The pose is captured in Start before the first Reset, so every later restore
                // returns the object to its scene placement.
                m_ObjInitialPosition = m_ObjToEnable.position;
                m_ObjInitialRotation = m_ObjToEnable.rotation;
            }
        }

        protected override void DoWorkingThings()
        {
            base.DoWorkingThings();

            if (m_ObjToEnable != null && !m_ObjToEnable.gameObject.activeSelf)
            {
                m_ObjToEnable.position = m_ObjInitialPosition;
                m_ObjToEnable.rotation = m_ObjInitialRotation;

                m_ObjToEnable.gameObject.SetActive(true);
            }

            // The spot is only ever turned on here. A frame spent outside the vehicle leaves it as
            // it was.
            if (MainManager.MAIN_MANAGER.mainCharacter.controllableType != GenericControllable.cControllableType.none)
            {
                if (MainManager.MAIN_MANAGER.mainCharacter.controllableType == m_VehicleType)
                {
                    if (!m_ParkingSpot.activeSelf)
                    {
                        m_ParkingSpot.SetActive(true);
                    }
                }
            }
        }


        public override void Reset()
        {
            base.Reset();

            if (m_ObjToEnable)
            {
                m_ObjToEnable.position = m_ObjInitialPosition;
                m_ObjToEnable.rotation = m_ObjInitialRotation;

                m_ObjToEnable.gameObject.SetActive(true);
            }
        }

        public override void Fail()
        {
            // Failing out of the required vehicle does nothing, which includes the base death
            // check when the character is on foot.
            if (MainManager.MAIN_MANAGER.mainCharacter.controllableType == m_VehicleType)
            {
                base.Fail();
                m_ParkingSpot.SetActive(false);
            }
        }

    }
}
