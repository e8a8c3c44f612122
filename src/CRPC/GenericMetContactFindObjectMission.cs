/*
 * Runs a timed mission in which the main character must reach contactOrMoneyObject within 120
 * seconds. The first working frame registers the object with the minimap, shows it and moves to
 * finding. Each finding frame shows the whole seconds left. It switches to finishing when the
 * character is within 6 units or when ContactTriggerReached is called. Running out of time fails
 * the mission, and Reset hides the object and restores the timer for the next attempt.
 */
using UnityEngine;

namespace CRPC
{
	//-This mission consist of many stages.
	//:Activate contact object (The one with mark !)
	//:While mission is not over, constantly set the enable status of the contact to true.
	//:Wait until the player reaches the contact trigger.
	//:Wait until some seconds and then finish mission

	public class GenericMetContactFindObjectMission : GenericMission
	{
        public GenericObject contactOrMoneyObject;


        /// <summary>
        /// Reset sets this to 0, so finishing calls Finish on its first frame.
        /// </summary>
        private float counterBeforeRealFinish = 0.0f;

        private enum cOwnState
        {
            enablingObjects = 0,
            finding = 1,
            finishing = 2
        }


        private cOwnState ownState;
        private float counterFinding = 120.0f;

        /// <summary>
        /// Reset never sets this back after it is cleared, so the object is added to the minimap
        /// only once per component, even across failures and retries.
        /// </summary>
        private bool loadIndicators = true;
      


        protected override void LoadGenericSpecifics()
        {
            contactOrMoneyObject.gameObject.SetActive(false);
        }

        /// <summary>
        /// This only takes effect while finding, so a call before the object is shown or after
        /// finishing changes nothing.
        /// </summary>
        public override void ContactTriggerReached()
        {
            if (ownState == cOwnState.finding)
            {
                ownState = cOwnState.finishing;
            }
        }


        public override void Reset()
        {
            counterBeforeRealFinish = 0;
            counterFinding = 120.0f;

            contactOrMoneyObject.gameObject.SetActive(false);

            ownState = cOwnState.enablingObjects;
        }

        protected override void DoWorkingThings()
        {
            switch (ownState)
            {
                case cOwnState.enablingObjects:

                    // Registration needs a MiniMapManager. Without one the flag stays set, and the
                    // next attempt tries again.
                    if (loadIndicators && MiniMapManager.MINIMAP_MANAGER)
                    {
                        loadIndicators = false;

                        MiniMapManager.MINIMAP_MANAGER.AddSpecialPlayerIndicator(contactOrMoneyObject);
                    }

                    contactOrMoneyObject.gameObject.SetActive(true);

                    UIManager.Instance.Mission.PlayMissionInfoAnimation(false);

                    ownState = cOwnState.finding;
                    break;
                case cOwnState.finding:

                    // Fail only acts while the base mission is working. It calls Reset, which
                    // restores the 120-second timer and hides the object.
                    if (counterFinding <= 0)
                    {
                        InputManager.INPUT_MANAGER.ShowGenericInformation("THE CONTACT HAS GONE!", 2.0f);

                        Fail();
                    }else
                    {
                        // The cast truncates, so 119.7 seconds shows as 119.
                        UIManager.Instance.Mission.ShowMissionInformation("YOU HAVE " + (int)counterFinding + " SECONDS LEFT!");

                        //is all is finished, we can verify is we are near the contact trigger
                        float distanceRealPlayerToContact = Vector3.Distance(contactOrMoneyObject.transform.position, MainManager.MAIN_MANAGER.mainCharacter.transform.position);

                        // The distance is measured in full 3D, height included. This finishes the
                        // mission without waiting for ContactTriggerReached.
                        if (distanceRealPlayerToContact < 6.0f)
                        {
                            ownState = cOwnState.finishing;
                        }
                    }



                    // The timer also counts down on the frame that switches to finishing, which
                    // has no effect on the outcome.
                    counterFinding -= Time.deltaTime;
                    break;
                case cOwnState.finishing:
                    if (counterBeforeRealFinish <= 0)
                    {
                        // The indicator flag is set just before Finish deactivates this mission's
                        // game object.
                        contactOrMoneyObject.IndicatorForcedToDisable = true;
                        Finish();
                    }
                    counterBeforeRealFinish -= Time.deltaTime;


                    break;
            }
        }

    }
}
