/*
 * Shows its mission point when the mission starts and hides it on reset; per-tick work is left to
 * the base mission, and the time fields are not read here.
 */
using UnityEngine;

namespace CRPC {
public class MissionTimeline : GenericMission {

	[SerializeField] bool m_IsTimeBased;
	[SerializeField] float m_Time;

	[SerializeField] Transform m_MissionPoint;

	protected override void OnMissionStart()
	{
		base.OnMissionStart ();
		m_MissionPoint.gameObject.SetActive (true);
	}

	protected override void DoWorkingThings ()	{
		base.DoWorkingThings ();
	}

	public override void Reset()
	{
		base.Reset ();
		m_MissionPoint.gameObject.SetActive (false);
	}
}

}
