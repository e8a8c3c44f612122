/*
 * Counts kills of either of two pedestrian visual types, as reported through OnKill, and shows the
 * message with the running count. DoWorkingThings moves from None to KillPeds on its first tick
 * and starts the info animation. Finish is called one tick after the count reaches m_MaxKills.
 * Reset clears the count without calling the base reset.
 */
using UnityEngine;

namespace CRPC {
public class MissionKillPeds : GenericMission
{

	private enum OwnState
	{
		None = 0,
		KillPeds,
		Finish
	}

	private OwnState m_OwnState;

	[SerializeField] int m_MaxKills;
	private int m_CurrentKills;
	[SerializeField] string m_InfoMessage;
	[SerializeField] Pedestrian.cVisualType m_PedType1;
	[SerializeField] Pedestrian.cVisualType m_PedType2;

	public override void Reset()
	{
		m_CurrentKills = 0;
		m_OwnState = OwnState.None;
	}

	protected override void DoWorkingThings ()	{
		base.DoWorkingThings ();

		switch(m_OwnState)
		{
			case OwnState.None:
				{
					m_OwnState = OwnState.KillPeds;

					UIManager.Instance.Mission.PlayMissionInfoAnimation (false);
					

                }
				break;

			case OwnState.KillPeds:

				UIManager.Instance.Mission.ShowMissionInformation(m_InfoMessage + " " + m_CurrentKills);

				// With m_MaxKills at 0 or below, the mission finishes without any kills.
				if(m_CurrentKills >= m_MaxKills)
				{
					m_OwnState = OwnState.Finish;
				}
			break;

			case OwnState.Finish:

				Finish();
			break;
		}
	}

	public override void OnKill(Pedestrian.cVisualType pedType){
		base.OnKill (pedType);
		// If both types are the same, a matching kill still counts once.
		if(pedType == m_PedType1 || pedType == m_PedType2)
		{
			m_CurrentKills++;
		} 
	}

}

}
