/*
 * Adds a closing cutscene to the assassin mission. Once the inherited state reaches finishing, it
 * hides the pedestrian and game UI and plays a Timeline, keeping the inherited finish counter at 4
 * while the director plays. When playback stops, it restores the pedestrian and UI and sets the
 * counter to 0.5. Reset clears both flags and hides the timeline object.
 */
using UnityEngine;
using UnityEngine.Playables;

namespace CRPC {
public class MissionKillAndCutScene : GenericAssassinMission
{

	[SerializeField] GameObject m_TimelineGameObject;
	[SerializeField] PlayableDirector m_PlayableDirector;

	/// <summary>
	/// Together the two flags split finishing into three steps: start the cutscene, wait for it to
	/// stop, then leave it alone.
	/// </summary>
	bool m_IsCutSceneStarted = false;
	bool m_IsMissionFinished = false;

	public override void Reset()
	{
		base.Reset ();
		m_IsCutSceneStarted = false;
		m_IsMissionFinished = false;
		m_TimelineGameObject.SetActive(false);
	}
    protected override void DoWorkingThings()
    {
        base.DoWorkingThings();

        if(!Pedestrian.MAIN_PEDESTRIAN.GetAlive())
        {
            Fail();
        }
        switch (ownState)
        {
            case cOwnState.finishing:
                if (!m_IsCutSceneStarted)
                {
                    counterBeforeRealFinish = 4f;
                    m_IsCutSceneStarted = true;
                    m_TimelineGameObject.SetActive(true);
                    m_PlayableDirector.Play();
                    UIManager.Instance.ToggleScreen(ScreenType.GameUI, false);
                    UIManager.Instance.Mission.PlayMissionInfoAnimation(true);
                    Pedestrian.MAIN_PEDESTRIAN.gameObject.SetActive(false);
                }
                else
                {
                    if (!m_IsMissionFinished)
                    {
                        if (m_PlayableDirector.state != PlayState.Playing)
                        {
                            UIManager.Instance.ToggleScreen(ScreenType.FadeBG, true);
                            m_TimelineGameObject.SetActive(false);
                            UIManager.Instance.ToggleScreen(ScreenType.GameUI, true);
                            Pedestrian.MAIN_PEDESTRIAN.gameObject.SetActive(true);
                            m_IsMissionFinished = true;
                            counterBeforeRealFinish = 0.5f; // To finish in 0.5 second
                        }
                        else
                        {
                            // Pins the counter at 4 on every tick while playback continues.
                            counterBeforeRealFinish = 4f;
                        }
                    }
                }
                break;
        }
    }
}

}
