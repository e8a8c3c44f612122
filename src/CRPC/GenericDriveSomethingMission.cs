/*
 * Runs a mission that completes after timeDrivingBeforeFinishing seconds spent in an allowed kind
 * of vehicle. Each working frame reads the main character's controllable type. Time adds up in
 * counterDriving only in a vehicle whose flag is set, and any other vehicle only shows a hint.
 * Being on foot after more than a second of accumulated time fails the mission. Reset here does
 * not call the base Reset, and DoWorkingThings skips the base death check.
 */
using UnityEngine;

namespace CRPC
{
    public class GenericDriveSomethingMission : GenericMission
    {

        /// <summary>
        /// Each flag admits one controllable type. Any number may be set, and the character is in
        /// an allowed vehicle if any set flag matches its type.
        /// </summary>
        public bool weCanUseACar;
        public bool weCanUseABike;
        public bool weCanUseAPlane;
        public bool weCanUseAnHelicopter;

        /// <summary>
        /// The check against this value is strictly greater. With 60, the state changes on the
        /// first frame where counterDriving exceeds 60.
        /// </summary>
        public float timeDrivingBeforeFinishing = 60.0f;
        protected bool weNeedAPlane = true;


        /// <summary>
        /// Reset sets this to 0 before any working frame, which replaces the 4-second initializer,
        /// so finishing calls Finish on its first frame.
        /// </summary>
        private float counterBeforeRealFinish = 4.0f;
        
        private enum cOwnState
        {
            driving,
            finishing
        }

        private cOwnState ownState;
        private float counterDriving;

        public override void Reset()
        {
            counterBeforeRealFinish = 0;
            counterDriving = 0;
            ownState = cOwnState.driving;
        }

        protected override void DoWorkingThings()
        {
            switch (ownState)
            {
                case cOwnState.driving:
                    // Time counts only in a vehicle of an allowed type; any other vehicle only shows
                    // a message.
                    if (MainManager.MAIN_MANAGER.mainCharacter.controllableType != GenericControllable.cControllableType.pedestrian)
                    {
                        // In a disallowed vehicle the counter is neither advanced nor cleared, so
                        // time already driven is kept.
                        bool isInsideAnAllowedVehicle = false;

                        if (weCanUseACar && MainManager.MAIN_MANAGER.mainCharacter.controllableType == GenericControllable.cControllableType.car)
                            isInsideAnAllowedVehicle = true;

                        if (weCanUseABike && MainManager.MAIN_MANAGER.mainCharacter.controllableType == GenericControllable.cControllableType.motorcycle)
                            isInsideAnAllowedVehicle = true;

                        if (weCanUseAPlane && MainManager.MAIN_MANAGER.mainCharacter.controllableType == GenericControllable.cControllableType.plane)
                            isInsideAnAllowedVehicle = true;

                          if (weCanUseAnHelicopter && MainManager.MAIN_MANAGER.mainCharacter.controllableType == GenericControllable.cControllableType.helicopter)
                            isInsideAnAllowedVehicle = true;
                                           
                        if (isInsideAnAllowedVehicle)
                        {
                            counterDriving += Time.deltaTime;
                        }else
                        {
                            // The hint names the wanted vehicle by flag, not the current one. Each
                            // set flag issues its own call, car first and helicopter last.
                            if (weCanUseACar)
                                UIManager.Instance.Mission.ShowMissionInformation("This is not a car");
                            if (weCanUseABike)
                                UIManager.Instance.Mission.ShowMissionInformation("This is not a bike");

                            if (weCanUseAPlane)
                                UIManager.Instance.Mission.ShowMissionInformation("This is not a plane");

                            if (weCanUseAnHelicopter)
                                UIManager.Instance.Mission.ShowMissionInformation("This is not a helicopted");
                        }
                          
                    }
                    else
                    {
                        // On foot, more than one accumulated second fails the mission. A shorter
                        // stint, such as stepping out almost at once, only clears the counter.
                        // Walking about before entering any vehicle never fails.
                        if (counterDriving > 1.0f)
                            Fail();

                        counterDriving = 0;
                    }

                    // This runs on every driving frame, on foot too, after the counter update.
                    if (counterDriving > timeDrivingBeforeFinishing)
                        ownState = cOwnState.finishing;
                 
                    break;
                case cOwnState.finishing:

                    // The countdown starts at the value Reset left, so the delay before Finish is
                    // whatever counterBeforeRealFinish holds when finishing begins.
                    if (counterBeforeRealFinish <= 0)
                    {
                        Finish();
                    }

                    counterBeforeRealFinish -= Time.deltaTime;

                    break;
            }

        }


    }
}
