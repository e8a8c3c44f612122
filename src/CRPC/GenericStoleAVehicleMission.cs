/*
 * Runs a steal-the-vehicle mission as a state machine advanced once per DoWorkingThings call. The
 * player finds the marked vehicle, drives it more than 600 units from its starting point, leaves
 * it, runs more than 100 units from where they got out, and the mission then finishes.
 * LoadGenericSpecifics records the starting pose. Reset hides the vehicle, restores that pose and
 * restarts at the first state; if Reset runs before LoadGenericSpecifics, the pose is still zero
 * and identity.
 */
using UnityEngine;

namespace CRPC {
public class GenericStoleAVehicleMission : GenericMission {
	public GenericVehicle vehicleToStole;

	enum cOwnState {
		enableVehicle,
		driveVehicleFar,
		leaveTheCar,
		runFromTheCar,
		finishing
	};
	cOwnState ownState = cOwnState.enableVehicle;

	Vector3 vehicleBasePosition = Vector3.zero;
	Quaternion vehicleBaseRotation = Quaternion.identity;
	/// <summary>
	/// Player position on the first tick they are seen outside the vehicle; the run distance is
	/// measured from here.
	/// </summary>
	Vector3 vehicleLeavePosition =  Vector3.zero;

	protected override void LoadGenericSpecifics () {
		vehicleToStole.IndicatorForcedToDisable = true;
		vehicleBasePosition = vehicleToStole.transform.position;
		vehicleBaseRotation = vehicleToStole.transform.rotation;
	}

	public override void Reset () {
		vehicleToStole.gameObject.SetActive(false);
		
		vehicleToStole.transform.position = vehicleBasePosition;
		vehicleToStole.transform.rotation = vehicleBaseRotation;

		ownState = cOwnState.enableVehicle;
	}

	protected override void DoWorkingThings ()	{
		switch(ownState)
		{
			case cOwnState.enableVehicle:
				vehicleToStole.gameObject.SetActive(true);
				vehicleToStole.IndicatorForcedToDisable = false;
				vehicleToStole.IndicatorForcedToEnable = true;

				UIManager.Instance.Mission.PlayMissionInfoAnimation(false);

				ownState = cOwnState.driveVehicleFar;
			break;

			case cOwnState.driveVehicleFar:
				if( MainManager.MAIN_MANAGER.mainCharacter.gameObject == vehicleToStole.gameObject )
				{
					// This is the full 3D distance from the starting position. It is shown
					// truncated every tick until it exceeds 600.
					float distance = Vector3.Distance(MainManager.MAIN_MANAGER.mainCharacter.transform.position, vehicleBasePosition);
					
					if(distance > 600.0f)
					{
						ownState = cOwnState.leaveTheCar;
					}
					else
					{
						UIManager.Instance.Mission.ShowMissionInformation( (int) distance + " m" );
					}
				}
				else
				{
					if(MainManager.MAIN_MANAGER.mainCharacter.controllableType == GenericControllable.cControllableType.car)
					{
						UIManager.Instance.Mission.ShowMissionInformation("This is not the vehicle!");
					}
					else
					{
						UIManager.Instance.Mission.ShowMissionInformation("Find the vehicle!");
					}
				}
			break;

			case cOwnState.leaveTheCar:
				// The main character stops being the vehicle object once the player steps out.
				if( MainManager.MAIN_MANAGER.mainCharacter.gameObject != vehicleToStole.gameObject )
				{
					vehicleLeavePosition = MainManager.MAIN_MANAGER.mainCharacter.transform.position;
					
					ownState = cOwnState.runFromTheCar;
				}
				else
				{
					InputManager.INPUT_MANAGER.ShowGenericInformation("LEAVE THE VEHICLE!", 1.0f);
					UIManager.Instance.Mission.ShowMissionInformation("Leave the vehicle!");
				}
			break;

			case cOwnState.runFromTheCar:
				float runDistance = Vector3.Distance(MainManager.MAIN_MANAGER.mainCharacter.transform.position, vehicleLeavePosition);
				
				// Beyond 100 units the vehicle is hidden and its indicator cleared, and Finish
				// then runs on the following tick.
				if(runDistance > 100.0f)
				{
					vehicleToStole.IndicatorForcedToDisable = true;
					vehicleToStole.IndicatorForcedToEnable = false;
					vehicleToStole.gameObject.SetActive(false);

					ownState = cOwnState.finishing;
				}
				else
				{
					InputManager.INPUT_MANAGER.ShowGenericInformation("RUN FROM THE VEHICLE!", 1.0f);
					UIManager.Instance.Mission.ShowMissionInformation("Run from the vehicle!");
				}
			break;

			case cOwnState.finishing:
				Finish();
			break;
			
		}
	}

}


}
