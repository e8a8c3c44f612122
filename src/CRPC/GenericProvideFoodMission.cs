/*
 * Runs a deliver-the-vehicle mission as a small state machine that the base mission advances once
 * per DoWorkingThings call. The player must get into one specific vehicle, drive it to within 10
 * horizontal units of the target place, and then get out, after which the mission finishes.
 * LoadGenericSpecifics hides the target, suppresses the vehicle's indicator and records the
 * vehicle's starting pose. Reset puts the vehicle back to that pose and restarts the state
 * machine.
 */
using UnityEngine;

namespace CRPC {
public class GenericProvideFoodMission : GenericMission {
	public GenericVehicle vehicleToStole;
	public GameObject FoodProvidingPlace;
	/// <summary>
	/// When true, Reset first saves the vehicle's current pose as the new base pose, so the vehicle
	/// stays where it is instead of jumping back.
	/// </summary>
	public bool getVehicleLastPositionOnReseting = false;

	enum cOwnState {
		enableVehicle,
		driveVehicleFar,
		leaveTheCar,
		runFromTheCar,
		finishing
	};
	cOwnState ownState = cOwnState.enableVehicle;

	/// <summary>
	/// Pose recorded in LoadGenericSpecifics and written back to the vehicle by Reset.
	/// </summary>
	Vector3 vehicleBasePosition = Vector3.zero;
	Quaternion vehicleBaseRotation = Quaternion.identity;

	protected override void LoadGenericSpecifics () {
		FoodProvidingPlace.SetActive(false);
		
		vehicleToStole.IndicatorForcedToDisable = true;
		vehicleBasePosition = vehicleToStole.transform.position;
		vehicleBaseRotation = vehicleToStole.transform.rotation;
	}

	public override void Reset () {
		FoodProvidingPlace.SetActive(false);

		if(getVehicleLastPositionOnReseting)
		{
			vehicleBasePosition = vehicleToStole.transform.position;
			vehicleBaseRotation = vehicleToStole.transform.rotation;
		}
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

				// Both positions have y zeroed so only horizontal distance counts; e.g. target
				// (0,5,0) and player (6,0,8) give 10 rather than about 11.18.
				Vector3 placePosition = FoodProvidingPlace.transform.position;
				placePosition.y = 0;
				Vector3 playerPosition = MainManager.MAIN_MANAGER.mainCharacter.transform.position;
				playerPosition.y = 0;
				
				float distance = Vector3.Distance(placePosition, playerPosition);

				// While the player drives, the main character is the vehicle itself, so this
				// object comparison tests whether the player is in the right vehicle.
				if( MainManager.MAIN_MANAGER.mainCharacter.gameObject == vehicleToStole.gameObject )
				{
					vehicleToStole.IndicatorForcedToEnable = false;

					FoodProvidingPlace.SetActive(true);
					// A distance of 10 or less counts as arrived: the target is hidden again and
					// the state moves on. Farther away, the truncated distance is shown, e.g. 23.7
					// shows "23 m".
					if(distance > 10)
					{
						UIManager.Instance.Mission.ShowMissionInformation( (int) distance + " m" );
					}
					else
					{
						FoodProvidingPlace.SetActive(false);

						ownState = cOwnState.leaveTheCar;
					}
				}
				else
				{
					// On foot or in another car, the indicator is turned back on and the target is
					// hidden, which guides the player back to the vehicle.
					vehicleToStole.IndicatorForcedToEnable = true;

					FoodProvidingPlace.SetActive(false);

					if(MainManager.MAIN_MANAGER.mainCharacter.controllableType == GenericControllable.cControllableType.car)
					{
						UIManager.Instance.Mission.ShowMissionInformation("This is not the vehicle");
					}
					else
					{
						UIManager.Instance.Mission.ShowMissionInformation("Find the vehicle");
					}
				}
			break;

			case cOwnState.leaveTheCar:
				// Once the player has left the vehicle, its indicator is switched off, and the
				// finishing state calls Finish on the next tick.
				if( MainManager.MAIN_MANAGER.mainCharacter.gameObject != vehicleToStole.gameObject )
				{
					vehicleToStole.IndicatorForcedToDisable = true;
					vehicleToStole.IndicatorForcedToEnable = false;

					ownState = cOwnState.finishing;
				}
				else
				{
					InputManager.INPUT_MANAGER.ShowGenericInformation("LEAVE THE VEHICLE!", 1.0f);
					UIManager.Instance.Mission.ShowMissionInformation("Leave the vehicle!");
				}
			break;

			case cOwnState.finishing:
				Finish();
			break;
			
		}
	}

}


}
