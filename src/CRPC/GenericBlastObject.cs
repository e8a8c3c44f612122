/*
 * Runs a mission in which every GenericControllable under m_BlastContainer has to end up with its
 * game object inactive. Reset gathers the container's children into m_BlastObjList and hides them.
 * The first working frame shows them along with the remaining count. Later frames drop entries
 * whose game object has gone inactive and call Finish once the list is empty. Nothing advances
 * while the main pedestrian is dead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CRPC
{
    public class GenericBlastObject : GenericMission
    {
        [SerializeField]
        private Transform m_BlastContainer; 

        /// <summary>
        /// Reset puts this back to Start. Start runs on one frame to reveal the objects, and
        /// OnMission then polls them every frame until the list is empty.
        /// </summary>
        private enum MissionState
        {
            Start,
            OnMission,
            Finish
        }

        MissionState m_MissionState;
        [SerializeField]
        private List<GenericControllable> m_BlastObjList = new List<GenericControllable> ();


        [SerializeField]
        private string m_InfoText = " Car Remaining";

        public override void Reset()
        {
            base.Reset();

            m_MissionState = MissionState.Start;

            // Iterating a Transform visits its direct children. Children without a
            // GenericControllable are skipped. The Contains check keeps an object from being
            // listed twice across Resets, so entries dropped during a run come back here as long
            // as they are still children of the container.
            foreach (Transform transf in m_BlastContainer)
            {
                GenericControllable blast = transf.GetComponent<GenericControllable>();

                if (blast != null && !m_BlastObjList.Contains(blast))
                {
                    m_BlastObjList.Add(blast);
                }
            }

            // The objects stay hidden until the first working frame reveals them.
            for (int i = 0; i < m_BlastObjList.Count; i++)
            {
                m_BlastObjList[i].gameObject.SetActive(false);
            }
        }

        protected override void DoWorkingThings()
        {
            base.DoWorkingThings();

            // The base call has already called Fail for a dead player. Returning here keeps the
            // state machine from moving on in that frame.
            if (!Pedestrian.MAIN_PEDESTRIAN.GetAlive())
            {
                return;
            }

            switch (this.m_MissionState)
            {
                case MissionState.Start:
                    for (int i = 0; i < m_BlastObjList.Count; i++)
                    {
                        m_BlastObjList[i].gameObject.SetActive(true);
                    }

                    // With three objects and the default text the message reads "3 Car Remaining".
                    // An empty m_InfoText turns the count message off.
                    if (m_InfoText != string.Empty)
                    {
                        UIManager.Instance.Mission.PlayMissionInfoAnimation(false);
                        UIManager.Instance.Mission.ShowMissionInformation(m_BlastObjList.Count + m_InfoText);
                    }

                    this.m_MissionState = MissionState.OnMission;
                    break;

                case MissionState.OnMission:


                        for (int i = 0; i < m_BlastObjList.Count; i++)
                        {
                            // An object counts as gone once its own active flag is off, whatever
                            // its parent's state.
                            if (!m_BlastObjList[i].gameObject.activeSelf)
                            {
                                m_BlastObjList.Remove(m_BlastObjList[i]);
                            }
                        }

                        if (m_BlastObjList.Count <= 0)
                        {
                            m_MissionState = MissionState.Finish;
                        }
                        else if (m_InfoText != string.Empty)
                        {
                            UIManager.Instance.Mission.ShowMissionInformation(m_BlastObjList.Count + m_InfoText);
                    }
                    break;

                case MissionState.Finish:

                    if (!Pedestrian.MAIN_PEDESTRIAN.GetAlive())
                        Fail();
                    else
                        Finish();
                    break;
            }


        }
    }
}
