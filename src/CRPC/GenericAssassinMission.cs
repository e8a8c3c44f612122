/*
 * Runs a kill mission as a three-step state machine that DoWorkingThings advances each tick after
 * the base class's own checks. Reset hides the enemies and returns to the first step. The first
 * step spawns enemies and crowd at their base positions once, the second counts living enemies and
 * fails on any crowd death, and the third waits out a short delay before Finish. Enemy counts
 * reach the HUD through UIManager.Instance.Mission.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CRPC
{
    /// <summary>
    /// Kill every enemy without killing anyone of the crowd. Enemies and crowd come back at their
    /// base positions on each attempt; with no enemy left the mission finishes after
    /// counterBeforeRealFinish seconds.
    /// </summary>
    public class GenericAssassinMission : GenericMission
    {
        protected enum cOwnState
        {
            putEnemies,
            lookForEnabledEnemies,
            finishing
        }

        protected cOwnState ownState;

        /// <summary>
        /// Reset sets it to 1 s, longer than a frame, so a subclass can still change it on the first
        /// finishing frame.
        /// </summary>
        protected float counterBeforeRealFinish = 1.0f;

        public List<Pedestrian> enemyList = new List<Pedestrian>();
        public List<Pedestrian> crowdList = new List<Pedestrian>();

        /// <summary>
        /// Indexed in parallel with enemyList and crowdList.
        /// </summary>
        public List<Vector3> enemyListBasePosition = new List<Vector3>();
        public List<Vector3> crowdListBasePosition = new List<Vector3>();

        public string informationTextForOneEnemy;
        public string informationTextForMultipleEnemy;

        public override void Reset()
        {
            ownState = cOwnState.putEnemies;
            counterBeforeRealFinish = 1.0f;

            for (int i = 0; i < enemyList.Count; i++)
            {
                // Only enemies are hidden here; the crowd is left as it is until the next put
                // step.
                enemyList[i].gameObject.SetActive(false);
            }
        }

        protected override void DoWorkingThings()
        {
            base.DoWorkingThings();

            // The base death check has failed the mission: nothing more this tick.
            if (!GetWeAreInsideAMission())
            {
                return;
            }

            switch (ownState)
            {
                case cOwnState.putEnemies:
                    // Each enemy's base position is read at the same index, so
                    // enemyListBasePosition must be at least as long as enemyList or this throws.
                    for (int i = 0; i < enemyList.Count; i++)
                    {
                        enemyList[i].gameObject.SetActive(true);
                        enemyList[i].IndicatorForcedToDisable = false;
                        enemyList[i].Resurrect(enemyListBasePosition[i]);
                        enemyList[i].TurnToKillingState();
                        enemyList[i].icon.SetActive(true);
                    }

                    for (int i = 0; i < crowdList.Count; i++)
                    {
                        crowdList[i].gameObject.SetActive(true);
                        crowdList[i].Resurrect(crowdListBasePosition[i]);
                    }

                    // With no enemies the info animation is skipped, and the next tick finds zero
                    // enemies and starts finishing, so the mission ends about a second later.
                    if (enemyList.Count > 0)
                    {
                        UIManager.Instance.Mission.PlayMissionInfoAnimation(false);
                    }

                    // This step runs once per attempt; only Reset returns to it.
                    ownState = cOwnState.lookForEnabledEnemies;
                    break;
                case cOwnState.lookForEnabledEnemies:
                    for (int i = 0; i < crowdList.Count; i++)
                    {
                        if (!crowdList[i].GetAlive())
                        {
                            Fail();
                            return;
                        }
                    }

                    int enabledEnemies = 0;
                    for (int i = 0; i < enemyList.Count; i++)
                    {
                        // A dead enemy's indicator is forced off on every tick, and a living one's
                        // is allowed back on.
                        enemyList[i].IndicatorForcedToDisable = !enemyList[i].GetAlive();

                        // An enemy counts only if it is both active and alive, so one hidden by
                        // other code also counts as gone.
                        if (enemyList[i].gameObject.activeSelf && enemyList[i].GetAlive())
                        {
                            enabledEnemies++;
                        }
                    }

                    if (enabledEnemies == 0)
                    {
                        for (int i = 0; i < enemyList.Count; i++)
                        {
                            enemyList[i].gameObject.SetActive(false);
                            enemyList[i].icon.SetActive(false);
                        }

                        ownState = cOwnState.finishing;
                    }
                    else if (enabledEnemies > 1)
                    {
                        // The count goes in front of the text: 3 and " enemies left" give "3
                        // enemies left".
                        UIManager.Instance.Mission.ShowMissionInformation(enabledEnemies + informationTextForMultipleEnemy);
                    }
                    else
                    {
                        UIManager.Instance.Mission.ShowMissionInformation(informationTextForOneEnemy);
                    }
                    break;
                case cOwnState.finishing:
                    counterBeforeRealFinish -= Time.deltaTime;

                    // Counts down from the 1 s set in Reset by each frame's delta time.
                    if (counterBeforeRealFinish <= 0)
                    {
                        Finish();
                    }
                    break;
            }
        }
    }
}
