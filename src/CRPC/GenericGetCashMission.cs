/*
 * Runs a mission that completes once the saved cash total has grown by cashTarget since working
 * began. The first working frame records the current total and fixes totalCashTarget. Later frames
 * compare the saved total against it and show the amount still missing. They also show a periodic
 * hint about watching a video for cash. When nothing is missing, the next frame calls Finish.
 */
using UnityEngine;

namespace CRPC
{
	public class GenericGetCashMission : GenericMission
	{


        private enum cOwnState
        {
			saveActualCash = 0,
			takingMoreCash = 1,
			finishing = 2
        }

        /// <summary>
        /// This amount is added on top of the total at start; it is not an absolute total.
        /// </summary>
        public int cashTarget = 2500;
        private float actualCash;
		private float totalCashTarget;

        private cOwnState ownState;
        /// <summary>
        /// Seconds until the next video hint: 30 before the first one and 40 between later ones.
        /// </summary>
        private float counterBeforeShowAMessageAboutVideos;

        protected override void LoadGenericSpecifics()
        {
            
        }

        public override void Reset()
        {
            if (ConfigSaver.CONFIG_SAVER != null)
            {
				actualCash = ConfigSaver.CONFIG_SAVER.parameters.actualTotalCash;
            }

			// Without a ConfigSaver, actualCash keeps its previous value. The first working frame
			// recomputes the target in any case.
			totalCashTarget = actualCash + cashTarget;

            counterBeforeShowAMessageAboutVideos = 0;

            ownState = cOwnState.saveActualCash;
        }

        protected override void DoWorkingThings()
        {
            switch (ownState)
            {
                case cOwnState.saveActualCash:
					// This is read again here because cash may change between Reset and the first
					// working frame.
					actualCash = ConfigSaver.CONFIG_SAVER.parameters.actualTotalCash;

					totalCashTarget = actualCash + cashTarget;

                    counterBeforeShowAMessageAboutVideos = 30.0f;

                    UIManager.Instance.Mission.PlayMissionInfoAnimation(false);

                    ownState = cOwnState.takingMoreCash;

                    break;
                case cOwnState.takingMoreCash:

                    if (counterBeforeShowAMessageAboutVideos <= 0)
                    {
                        InputManager.INPUT_MANAGER.ShowSpecialInformation("YOU ALSO CAN GO TO\nOPTIONS AND SEE A VIDEO\nTO GET MORE CASH", 4.0f);
                        counterBeforeShowAMessageAboutVideos = 40.0f;
                    }

                    counterBeforeShowAMessageAboutVideos -= Time.deltaTime;


					// Starting from 1000 with cashTarget 2500, the target is 3500. A saved total
					// of 2000 leaves 1500 and shows "1500$ left!".
					float cashLeft = totalCashTarget - ConfigSaver.CONFIG_SAVER.parameters.actualTotalCash;
                    // Clamping at zero means a surplus, such as a total 200 above the target, also
                    // leads to finishing.
                    if (cashLeft <= 0)
                    {
                        cashLeft = 0.0f;
                    }

                    if (cashLeft > 0.0f)
                    {
                        UIManager.Instance.Mission.ShowMissionInformation(cashLeft.ToString() + "$ left!");
                    }
                    else
                    {
                        ownState = cOwnState.finishing;
                    }
                    break;
                case cOwnState.finishing:

                    // The local state is moved back before Finish, which changes the base state so
                    // that this handler stops being called.
                    ownState = cOwnState.takingMoreCash;
                    Finish();
                    break;
            }
        }
		
	}
}
