/*
 * Runs a go-to-point-then-cutscene mission. It shows a mission point and waits until the main
 * pedestrian, on foot, comes within 2 units of it. It then hides the pedestrian and the game UI
 * and plays one Timeline, or two in sequence when a second is assigned, before restoring them and
 * finishing. With m_IsTimeBased set, a countdown from m_Time runs while the player heads to the
 * point and fails the mission at zero. DoWorkingThings does nothing while the main pedestrian is
 * dead; Reset stops the directors and restores the pedestrian and UI.
 */
using UnityEngine;
using UnityEngine.Playables;

namespace CRPC {
public class MissionCutscene : GenericMission
{

	enum OwnState
	{
		None,
		GoToMissionPoint,
		PlayCutScene,
		Finish
	}


	[SerializeField] GameObject m_MissionPoint;
	[SerializeField] GameObject m_TimelineGameObject;
	[SerializeField] PlayableDirector m_PlayableDirector;
	[SerializeField] GameObject m_TimelineGameObject2;
	[SerializeField] PlayableDirector m_PlayableDirector2;
	/// <summary>
	/// Turns on the countdown and the mission info animation around reaching the point.
	/// </summary>
	[SerializeField] bool m_IsTimeBased;
	[SerializeField] float m_Time;

	float m_CurrentTime;

	private OwnState m_OwnState;

	private void OnEnable()
	{
        m_MissionPoint.SetActive(false);
		// The countdown is refilled whenever the component is enabled, and again by Reset.
		m_CurrentTime = m_Time;
	}

	protected override void DoWorkingThings()
	{
		base.DoWorkingThings();

		if(!Pedestrian.MAIN_PEDESTRIAN.GetAlive())
		{
			return;
		}

		switch(m_OwnState)
		{
			case OwnState.None:
				{
					m_OwnState = OwnState.GoToMissionPoint;
				}
			break;
			case OwnState.GoToMissionPoint:
				{
					// The first tick in this state only reveals the point. Distance checks start
					// on the next tick, once the point is active.
					if(!m_MissionPoint.activeSelf)
					{
						m_MissionPoint.SetActive(true);

						if (m_IsTimeBased) {
							UIManager.Instance.Mission.PlayMissionInfoAnimation (false);
						}
					}
					else
					{
						if(MainManager.MAIN_MANAGER.mainCharacter != null && MainManager.MAIN_MANAGER.mainCharacter.alive)
						{
							// Only arriving on foot triggers the cutscene; in a vehicle the
							// countdown still runs.
							if(MainManager.MAIN_MANAGER.mainCharacter.controllableType == GenericControllable.cControllableType.pedestrian)
							{
	                            float distance = Vector3.Distance(Pedestrian.MAIN_PEDESTRIAN.transform.position, m_MissionPoint.transform.position);
	                            
	                            if(distance < 2.0f)
	                            {
                                    UIManager.Instance.ToggleScreen(ScreenType.FadeBG, true);

                                    m_MissionPoint.SetActive(false);
	                            	m_TimelineGameObject.SetActive(true);
                                    m_PlayableDirector.Play();
                                    UIManager.Instance.ToggleScreen(ScreenType.GameUI, false);
                                    Pedestrian.MAIN_PEDESTRIAN.gameObject.SetActive(false);



                                    m_OwnState = OwnState.PlayCutScene;


									if (m_IsTimeBased) {
										UIManager.Instance.Mission.PlayMissionInfoAnimation (true);
									}
	                            }
							}

							// One frame's time is subtracted per tick, and the HUD shows whole
							// seconds truncated, so 4.8 shows 4. At zero or below, Fail is called.
							if(m_IsTimeBased)
							{
								m_CurrentTime -= Time.deltaTime;
								if(m_CurrentTime <= 0)
								{
									Fail();
								}

								UIManager.Instance.Mission.ShowMissionInformation("Time Remaining : " + (int)m_CurrentTime);
							}
						}
					}

                }
                break;
            case OwnState.PlayCutScene:

                // With no second timeline assigned, the cutscene ends as soon as the first
                // director stops playing.
                if(m_TimelineGameObject2 == null)
                {
                    if (m_PlayableDirector.state != PlayState.Playing)
                    {
                        UIManager.Instance.ToggleScreen(ScreenType.FadeBG, true);
                        m_TimelineGameObject.SetActive(false);
                        UIManager.Instance.ToggleScreen(ScreenType.GameUI, true);
                        Pedestrian.MAIN_PEDESTRIAN.gameObject.SetActive(true);
                        m_OwnState = OwnState.Finish;
                    }
                }
                else
                {
                    // With two timelines, the first object is hidden and the second started once
                    // the first director stops. After that, the first object being inactive marks
                    // that the second is running, and the cutscene ends when it stops too.
                    if (!m_TimelineGameObject.activeSelf)
                    {
                        if (m_PlayableDirector2.state != PlayState.Playing)
                        {
                            UIManager.Instance.ToggleScreen(ScreenType.FadeBG, true);
                            m_TimelineGameObject2.SetActive(false);
                            UIManager.Instance.ToggleScreen(ScreenType.GameUI, true);
                            Pedestrian.MAIN_PEDESTRIAN.gameObject.SetActive(true);
                            m_OwnState = OwnState.Finish;
                        }
                    }
                    else if (m_PlayableDirector.state != PlayState.Playing)
                    {
                        m_TimelineGameObject.SetActive(false);
                        m_TimelineGameObject2.SetActive(true);
                        m_PlayableDirector2.Play();
                    }
                }
                break;

            case OwnState.Finish:

			Finish ();
			break;
		}
	}

	public override void Reset()
	{
		base.Reset ();

		m_OwnState = OwnState.None;
		m_MissionPoint.SetActive (false);
		m_TimelineGameObject.SetActive(false);
        m_PlayableDirector.Stop();
		if (m_TimelineGameObject2 != null) {
			m_TimelineGameObject2.SetActive(false);
			m_PlayableDirector2.Stop();
		}
        m_CurrentTime = m_Time;
        UIManager.Instance.ToggleScreen (ScreenType.GameUI, true);
		// Skips re-enabling when no main pedestrian is set.
		if(Pedestrian.MAIN_PEDESTRIAN != null)
			Pedestrian.MAIN_PEDESTRIAN.gameObject.SetActive (true);
    }
}

}
