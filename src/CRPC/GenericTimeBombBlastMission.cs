/*
 * Extends the assassin mission with a blast object. On the first working tick the blast object is
 * enabled; once other code deactivates it, the mission waits three seconds and finishes. Every
 * tick also runs EnemyUpdate, a state machine over the inherited enemy and crowd lists. It spawns
 * the enemies, fails the mission when any crowd member dies, shows the count of living enemies and
 * hides the enemies once none remain. A dead main pedestrian fails the mission from any state.
 */
using UnityEngine;

namespace CRPC {
    public class GenericTimeBombBlastMission : GenericAssassinMission
    {

        enum MissionState
        {
            Start,
            OnMission,
            Finish
        }


        [SerializeField] GenericControllable m_BlastObj;

        private MissionState m_MissionState;

        private float m_CurrentTimer;
        /// <summary>
        /// Seconds to wait in the Finish state, counted up in m_CurrentTimer.
        /// </summary>
        private float m_MissionFinishTime = 3f;

        public override void Reset()
        {
            // Runs the assassin mission's reset first, then hides the blast object and rewinds
            // this class's state and timer.
            base.Reset();
            m_MissionState = MissionState.Start;
            m_BlastObj.gameObject.SetActive(false);
            m_CurrentTimer = 0f;
        }

        protected override void DoWorkingThings()
        {
            if (!Pedestrian.MAIN_PEDESTRIAN.GetAlive())
            {
                Fail();
            }

            EnemyUpdate();

            switch (m_MissionState)
            {
                case MissionState.Start:
                	m_BlastObj.gameObject.SetActive(true);
                    m_MissionState = MissionState.OnMission;
                    break;
                case MissionState.OnMission:

                	// Nothing in this class deactivates the blast object; this state only waits
                	// until it becomes inactive.
                	if(!m_BlastObj.gameObject.activeSelf)
                	{
                		m_MissionState = MissionState.Finish;
                	}

                    break;
                case MissionState.Finish:
                    if (!Pedestrian.MAIN_PEDESTRIAN.GetAlive())
                    {
                        Fail();
                    }
                    else if (m_CurrentTimer >= m_MissionFinishTime)
                    {
                       
                        Finish();
                    }
                    else
                    {
                        // Time is added only while below the limit, so Finish is called on the
                        // first tick after the total reaches 3 seconds, about 180 ticks at 60 fps.
                        m_CurrentTimer += Time.deltaTime;
                    }
                    break;
            }
        }

	void EnemyUpdate()
	{
		switch (ownState) {
			case cOwnState.putEnemies:
				// Each enemy is revived at the base position with the same index, so
				// enemyListBasePosition needs at least as many entries as enemyList; the crowd
				// lists pair up the same way.
				for (int i = 0; i < enemyList.Count; i++) {
					enemyList [i].gameObject.SetActive (true);
					enemyList [i].IndicatorForcedToDisable = false;
					enemyList [i].Resurrect (enemyListBasePosition [i]);
					enemyList [i].TurnToKillingState ();
					enemyList [i].icon.SetActive (true);
				}

				for (int i = 0; i < crowdList.Count; i++) {
					crowdList [i].gameObject.SetActive (true);
					crowdList[i].Resurrect (crowdListBasePosition[i]);
				}

				if (enemyList.Count > 0) {
					UIManager.Instance.Mission.PlayMissionInfoAnimation (false);
				}

				ownState = cOwnState.lookForEnabledEnemies;
				break;

			case cOwnState.lookForEnabledEnemies:

				int enabledEnemies = 0;

				// Any dead crowd member triggers Fail, and the loop keeps going after the first
				// one.
				for (int i = 0; i < crowdList.Count; i++) {
					if (!crowdList[i].GetAlive()) {
						Fail ();
					}
				}

				for (int i = 0; i < enemyList.Count; i++) {

					enemyList [i].TurnToKillingState ();

					// Dead enemies lose their indicator; only enemies that are both active and
					// alive are counted.
					enemyList [i].IndicatorForcedToDisable = !enemyList [i].GetAlive ();

					if (enemyList[i].gameObject.activeSelf && enemyList[i].GetAlive ()) {
						enabledEnemies++;
					}
				}

				// With none left the state moves to finishing, which hides every enemy and icon on
				// each tick. With 3 left, the text is "3" followed by the multiple-enemy text.
				if (enabledEnemies == 0) {
					ownState = cOwnState.finishing;
				} else {
					if(enabledEnemies > 1)
					{
                        Debug.Log(" --- a ---");
						UIManager.Instance.Mission.ShowMissionInformation(enabledEnemies + informationTextForMultipleEnemy);
					}
					else
					{
                        Debug.Log(" --- b ---");
                        UIManager.Instance.Mission.ShowMissionInformation(informationTextForOneEnemy);
					}
				}
			break;

			case cOwnState.finishing:
				for (int i = 0; i < enemyList.Count; i++) {
					enemyList[i].gameObject.SetActive (false);
					enemyList[i].icon.SetActive (false);
				}
			break;
			}
	}
}

}
