/*
 * Runs a mission that completes once peopleTarget more pedestrians have been killed, counted
 * through PedestrianManager.KILLED_PEOPLE_SINCE_LAST_RESTART. The first working frame fixes the
 * kill total to reach. Later frames show how many are left, and once none are, the next frame
 * calls Finish.
 */
using UnityEngine;

namespace CRPC
{
    public class GenericKillPeopleMission : GenericMission
    {


        private enum cOwnState
        {
            saveactualKilledPeople = 0,
            killingPeople = 1,
            finishing = 2
        }

        public int peopleTarget = 1;
        /// <summary>
        /// This is an absolute kill count. With 7 kills so far and a peopleTarget of 3 it holds 10.
        /// </summary>
        private float totalPeopleTarget;

        private cOwnState ownState;

        protected override void LoadGenericSpecifics()
        {

        }

        public override void Reset()
        {
            totalPeopleTarget = PedestrianManager.KILLED_PEOPLE_SINCE_LAST_RESTART + peopleTarget;
            ownState = cOwnState.saveactualKilledPeople;
        }

        protected override void DoWorkingThings()
        {
            switch (ownState)
            {
                case cOwnState.saveactualKilledPeople:
                    // It is recomputed here because kills may have happened between Reset and the
                    // first working frame.
                    totalPeopleTarget = PedestrianManager.KILLED_PEOPLE_SINCE_LAST_RESTART + peopleTarget;
                    UIManager.Instance.Mission.PlayMissionInfoAnimation(false);

                    ownState = cOwnState.killingPeople;
                    break;
                case cOwnState.killingPeople:



                    // With a total of 10 and 8 kills, 2 are left and the message shows "2
                    // pedestrian left!". Any count at or beyond the total clamps to zero and moves
                    // to finishing.
                    float peopleLeft = totalPeopleTarget - PedestrianManager.KILLED_PEOPLE_SINCE_LAST_RESTART;
                    if (peopleLeft <= 0)
                    {
                        peopleLeft = 0.0f;
                    }

                    if (peopleLeft > 0.0f)
                    {
                        UIManager.Instance.Mission.ShowMissionInformation(peopleLeft.ToString() + " pedestrian left!");
                    }
                    else
                    {
                        ownState = cOwnState.finishing;
                    }
                    break;
                case cOwnState.finishing:

                    // The local state goes back to killingPeople before Finish moves the base
                    // mission on.
                    ownState = cOwnState.killingPeople;
                    Finish();
                    break;
            }
        }

    }
}
