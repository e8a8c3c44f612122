/*
 * Runs a pick-up-and-drop mission. Reaching within 2 units of the pick point spawns the friend
 * pedestrian and sends it into the car. Reaching within 2 units of the drop point sends it out,
 * and the mission finishes about two seconds later. Ticks do nothing unless a last real vehicle
 * exists and the main character is of the configured type. Losing either while carrying the friend
 * fails the mission, as do a collision on the drop leg, the friend's health reaching zero or the
 * player dying.
 */
using UnityEngine;

namespace CRPC {
public class MissionDropPed : GenericMission
{

	enum MissionState
	{
		PickPed = 0,
		DropPed,
		Finish
	}

	

	[SerializeField] Transform m_PickPoint;
	[SerializeField] Transform m_DropPoint;
	[SerializeField] PedFriend m_PedFriend;
	/// <summary>
	/// Type the main character must be for the mission to progress; pedestrian by default.
	/// </summary>
	[SerializeField] GenericControllable.cControllableType controllableType = GenericControllable.cControllableType.pedestrian;

	MissionState m_MissionState;
	float m_FinishTime;



	protected override void OnMissionStart()
	{
		base.OnMissionStart ();
        m_PickPoint.gameObject.SetActive(true);
    }


    protected override void DoWorkingThings ()	{


        base.DoWorkingThings ();

		if (m_PedFriend.health <= 0 || !Pedestrian.MAIN_PEDESTRIAN.alive) {
			Fail();
		}
			

		if(MainManager.MAIN_MANAGER.lastRealVehicle == null || MainManager.MAIN_MANAGER.mainCharacter.controllableType != controllableType )
		{
			if (m_MissionState == MissionState.DropPed) {
				Fail ();
			}
			return;
		}

		switch(m_MissionState)
		{
			case MissionState.PickPed:

				// Both distance checks use the main pedestrian's position, whatever the required
				// type.
				float pedDistance = Vector3.Distance(Pedestrian.MAIN_PEDESTRIAN.transform.position, m_PickPoint.position);

				if(pedDistance < 2)
				{
					m_PedFriend.Reset ();
					m_PedFriend.gameObject.SetActive(true);
					m_PedFriend.pedState = PedState.GetInsideCar;
					m_DropPoint.gameObject.SetActive(true);
					m_PickPoint.gameObject.SetActive(false);
					m_MissionState = MissionState.DropPed;
				}
			break;

			case MissionState.DropPed:

				float pedDistanceToDrop = Vector3.Distance(Pedestrian.MAIN_PEDESTRIAN.transform.position, m_DropPoint.position);

				if(pedDistanceToDrop < 2)
				{
					m_PedFriend.pedState = PedState.GetOutsideCar;
					m_MissionState = MissionState.Finish;
				}
			break;

			case MissionState.Finish:
				m_FinishTime += Time.deltaTime;

				// Finish comes on the first tick after more than 2 seconds have built up in this
				// state.
				if(m_FinishTime > 2)
				{
					Finish ();
				}
			break;
		}
			
	}

	public override void OnCollision ()
	{
		base.OnCollision ();
		if (m_MissionState == MissionState.DropPed) {
			m_PedFriend.pedState = PedState.GetOutsideCar;
			Fail ();
		}
	}

	public override void Reset()
	{
		base.Reset ();
		m_FinishTime = 0;
		m_MissionState = MissionState.PickPed;
		// Reparents the friend under this mission's transform before hiding and resetting it.
		m_PedFriend.transform.parent = transform;
		m_PickPoint.gameObject.SetActive(false);
		m_DropPoint.gameObject.SetActive(false);
		m_PedFriend.gameObject.SetActive(false);
		m_PedFriend.Reset();
	}

}

}
