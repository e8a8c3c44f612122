/*
 * Drives each mission type through the shared scene fixture. A test starts or enters a mission,
 * moves or damages objects, advances frames or simulated seconds, then reads UI texts, object
 * states and saved progress. Frames and Host.Run move time forward, so an assertion placed between
 * them fixes when a change must already have happened. Paid is the common finishing check, and
 * most tests reach it after a few extra frames that let the completion run.
 */
using CRPC;
using UnityEngine;
using Xunit;

public class CharacterMissionTests : SceneTest
{
    /// <summary>
    /// Shortcut to the main manager, used here to enter and leave vehicles.
    /// </summary>
    static MainManager M => MainManager.MAIN_MANAGER;

    /// <summary>
    /// Checks that the mission's slot in the done list is set and that total cash equals the
    /// expected amount. The default of 500 is the reward seen when the player starts with no cash.
    /// </summary>
    static void Paid(GenericMission mission, int cash = 500)
    {
        Assert.Equal(1, Saved.listOfDoneMissions[mission.index]);
        Assert.Equal(cash, Saved.actualTotalCash);
    }

    [Fact]
    public void BlastCountsTheTargetsDownThenPays()
    {
        StartMission(S.blast);
        Assert.True(S.blastTargets.TrueForAll(t => t.gameObject.activeSelf));
        // All three targets start active; each DisableOnDamage removes one and lowers the count in
        // the text, here from 3 to 2.
        Assert.Equal("3 Car Remaining", S.infoText.text);

        var first = S.blastTargets[0];
        first.transform.position = new Vector3(1, 2, 3);
        first.DisableOnDamage();
        Frames();
        var debris = GameObject.Find("CarDebris(Clone)");
        // The debris clone must appear exactly where the target was placed just before the damage,
        // (1, 2, 3).
        Assert.Equal(new Vector3(1, 2, 3), debris.transform.position);
        Assert.False(first.gameObject.activeSelf);
        Assert.Equal("2 Car Remaining", S.infoText.text);

        S.blastTargets[1].DisableOnDamage();
        S.blastTargets[2].DisableOnDamage();
        Frames(6);
        Paid(S.blast);
    }

    [Fact]
    public void UnlockingAWeaponSavesOneLockedSlotAndNamesIt()
    {
        // The contract is shown on entering, but the player dies before accepting. Accepting
        // afterwards must therefore fail the mission without unlocking or paying: the sum of the
        // weapon flags plus cash stays 0.
        Enter(S.buyWeapon.gameObject);
        Frames(2);
        S.player.TakeDamage(100);
        S.panel.OnAcceptClick();
        Frames(3);
        Assert.Equal("MISSION FAILED!", S.genericInfo.text);
        Assert.Equal(0, System.Linq.Enumerable.Sum(Saved.listOfUnlockedWeapons) + Saved.actualTotalCash);
        // The player is resurrected at the origin so that the next start runs with a living
        // player.
        S.player.Resurrect(Vector3.zero);

        StartMission(S.buyWeapon);
        Frames(3);
        // Exactly one of the seven slots, indices 0 to 6, must be flagged. config.json must
        // already hold the same array, so the unlock is saved at once, and the completed text
        // names the gun in that slot.
        int slot = System.Array.IndexOf(Saved.listOfUnlockedWeapons, 1);
        Assert.InRange(slot, 0, 6);
        Assert.Equal(1, System.Linq.Enumerable.Sum(Saved.listOfUnlockedWeapons));
        Assert.Contains("\"listOfUnlockedWeapons\":[" + string.Join(",", Saved.listOfUnlockedWeapons) + "]",
            System.IO.File.ReadAllText(System.IO.Path.Combine(Application.persistentDataPath, "config.json")));
        Assert.Equal("You have unlocked " + S.player.weaponList[slot].gunName, S.completedText.text);
    }

    [Fact]
    public void WithEveryWeaponUnlockedTheUnlockMissionStillPays()
    {
        // With all seven slots already flagged there is nothing left to unlock, yet the mission
        // must still finish with its plain completed text and the usual 500.
        for (int i = 0; i < 7; i++)
            Saved.listOfUnlockedWeapons[i] = 1;
        StartMission(S.buyWeapon);
        Frames(3);
        Paid(S.buyWeapon);
        Assert.Equal("BuyWeaponMission done.\n", S.completedText.text);
    }

    [Fact]
    public void DrivingACarForFiveSecondsPays()
    {
        StartMission(S.drive);
        M.EnterVehicle(S.car);
        // 5.5 seconds in a car is past the five-second goal; the extra frames let the payment run.
        Host.Run(5.5f);
        Frames(3);
        Paid(S.drive);
    }

    [Fact]
    public void DriveCountsNothingOnFootOrInTheWrongVehicleAndFailsWhenLeftAfterASecond()
    {
        StartMission(S.drive);
        // Ten seconds on foot count for nothing, and the mission keeps running.
        Host.Run(10);
        Assert.Equal(0, Saved.actualTotalCash);
        Assert.True(S.drive.GetWeAreInsideAMission());

        // In a helicopter the wrong-vehicle text is shown, and leaving it neither pays nor fails
        // the mission.
        M.EnterVehicle(S.helicopter);
        Host.Run(10);
        Assert.Equal("This is not a car", S.infoText.text);
        M.ExitVehicle();
        Frames();
        Assert.Equal(0, Saved.actualTotalCash);
        Assert.True(S.drive.GetWeAreInsideAMission());

        M.EnterVehicle(S.car);
        // Leaving a car after two seconds, before the goal is reached, fails the mission.
        Host.Run(2);
        M.ExitVehicle();
        Frames();
        Assert.Equal("MISSION FAILED!", S.genericInfo.text);
        Assert.False(S.drive.GetWeAreInsideAMission());
    }

    [Fact]
    public void EarningCashCountsDownToTheTargetWithATipAfterThirtySeconds()
    {
        // The goal is 2500 earned cash: after 1000 more the text reads 1500 left, and the
        // remaining 1500 completes it. The expected total is therefore 1000 + 1500 + 500 reward =
        // 3000.
        StartMission(S.getCash);
        Frames();
        Assert.Equal("2500$ left!", S.infoText.text);
        Saved.actualTotalCash += 1000;
        Frames();
        Assert.Equal("1500$ left!", S.infoText.text);
        // After thirty seconds the special info text must begin with a tip pointing elsewhere.
        Host.Run(30);
        Assert.StartsWith("YOU ALSO CAN GO TO", S.specialInfo.text);
        Saved.actualTotalCash += 1500;
        Frames(4);
        Paid(S.getCash, 3000);
    }

    [Fact]
    public void KillingTwoPedestriansPays()
    {
        StartMission(S.killPeople);
        Frames();
        Assert.Equal("2 pedestrian left!", S.infoText.text);
        // A second hit on an already dead civilian must not count again, so the text goes from 2
        // only to 1.
        S.civilian.TakeDamage(100);
        S.civilian.TakeDamage(100);
        Frames();
        Assert.Equal("1 pedestrian left!", S.infoText.text);
        S.worker.TakeDamage(100);
        Frames(4);
        Paid(S.killPeople);
    }

    [Fact]
    public void WalkingUpToTheContactPays()
    {
        StartMission(S.contact);
        // One second in, the countdown reads 119, which makes the limit 120 seconds; a later test
        // runs the mission past 121.
        Host.Run(1);
        var contact = S.contactObject.gameObject;
        Assert.True(contact.activeSelf);
        Assert.Equal("YOU HAVE 119 SECONDS LEFT!", S.infoText.text);

        // The minimap icon clone sits on the contact, and a ContactIndicator object exists until
        // the contact is reached.
        var icon = GameObject.Find("MiniMapIcon(Clone)");
        Assert.Equal(contact.transform.position, icon.transform.position);
        Assert.True(GameObject.Find("ContactIndicator"));

        // Five units from the contact is close enough to finish: the indicator object is gone and
        // the icon is hidden.
        S.player.transform.position = contact.transform.position + new Vector3(5, 0, 0);
        Frames(5);
        Assert.False(GameObject.Find("ContactIndicator"));
        Assert.False(icon.activeSelf);
        Paid(S.contact);
    }

    [Fact]
    public void TheContactGoesAfterTwoMinutesAndItsTriggerFinishesTheRetry()
    {
        StartMission(S.contact);
        // Past the 120 seconds the mission fails, and both the contact and its minimap icon are
        // removed.
        Host.Run(121);
        Assert.Equal("MISSION FAILED!", S.genericInfo.text);
        Assert.False(S.contactObject.gameObject.activeSelf);
        Assert.False(GameObject.Find("MiniMapIcon(Clone)"));

        // On the retry, entering the contact's trigger directly also finishes the mission.
        StartMission(S.contact);
        Frames();
        Enter(S.contactObject.gameObject);
        Frames(5);
        Paid(S.contact);
    }

    [Fact]
    public void ParkingTheCarOnTheShownSpotPays()
    {
        StartMission(S.park);
        // The parked car is moved and disabled before the first frame; the mission must reactivate
        // it and put it back at (300, 0, 300).
        S.parkedCar.transform.position = new Vector3(1, 0, 1);
        S.parkedCar.gameObject.SetActive(false);
        Frames();
        Assert.False(S.parkingSpot.activeSelf);
        Assert.True(S.parkedCar.gameObject.activeSelf);
        Assert.Equal(new Vector3(300, 0, 300), S.parkedCar.transform.position);

        // The parking spot is shown only once the player is in a vehicle.
        M.EnterVehicle(S.car);
        Frames();
        Assert.True(S.parkingSpot.activeSelf);
        // A civilian's collider entering the spot pays nothing. Only the car's collider finishes
        // the mission, after which the spot is hidden again.
        S.parkingSpot.SendMessage("OnTriggerEnter", S.civilian.GetComponent<Collider>());
        Frames(4);
        Assert.Equal(0, Saved.actualTotalCash);
        S.parkingSpot.SendMessage("OnTriggerEnter", S.car.GetComponent<Collider>());
        Frames(4);
        Paid(S.park);
        Assert.False(S.parkingSpot.activeSelf);
    }

    [Fact]
    public void DeliveringTheVanShowsTheDistanceThenPaysOnceLeft()
    {
        StartMission(S.deliver);
        Frames();
        Assert.Equal("Find the vehicle", S.infoText.text);
        // Entering a car that is not the delivery van gives the wrong-vehicle text.
        M.EnterVehicle(S.car);
        Frames();
        Assert.Equal("This is not the vehicle", S.infoText.text);
        M.ExitVehicle();

        M.EnterVehicle(S.deliveryVan);
        // At (30, 0, 657) the delivery place is shown together with the remaining distance, 52 m.
        // At (6, 0, 692) the player is told to leave the vehicle, and leaving it pays.
        S.deliveryVan.transform.position = new Vector3(30, 0, 657);
        Frames();
        Assert.True(S.deliveryPlace.activeSelf);
        Assert.Equal("52 m", S.infoText.text);
        S.deliveryVan.transform.position = new Vector3(6, 0, 692);
        Frames(2);
        Assert.Equal("Leave the vehicle!", S.infoText.text);
        M.ExitVehicle();
        Frames(5);
        Paid(S.deliver);
    }

    [Fact]
    public void StealingTheCarDrivingItAwayAndRunningPays()
    {
        StartMission(S.steal);
        Assert.True(S.sportsCar.gameObject.activeSelf);
        // Once the player is inside, the distance text and an Indicator object parented to the
        // sports car show the goal.
        M.EnterVehicle(S.sportsCar);
        S.sportsCar.transform.position = new Vector3(0, 0, -100);
        Frames();
        Assert.Equal("300 m", S.infoText.text);
        Assert.Same(S.sportsCar.transform, GameObject.Find("Indicator").transform.parent);
        // After the car is driven to z 201, the player leaves it and moves 101 units along x; the
        // sports car must then be disabled and the mission paid.
        S.sportsCar.transform.position = new Vector3(0, 0, 201);
        Frames(2);
        M.ExitVehicle();
        Frames(2);
        S.player.transform.position += new Vector3(101, 0, 0);
        Frames(5);
        Assert.False(S.sportsCar.gameObject.activeSelf);
        Paid(S.steal);
    }

    [Fact]
    public void TimeBombPaysThreeSecondsAfterTheTargetBlows()
    {
        // The first enemy is killed and moved before the mission starts. Starting must revive it,
        // place it at (-420, 0, 0), set it to killing and show its icon.
        var enemy = S.bombEnemies[0];
        enemy.transform.position = Vector3.zero;
        enemy.TakeDamage(100);
        StartMission(S.timeBomb);
        Frames();
        Assert.True(enemy.alive);
        Assert.Equal(new Vector3(-420, 0, 0), enemy.transform.position);
        Assert.Equal(Pedestrian.cState.killing, enemy.state);
        Assert.True(enemy.icon.activeSelf);
        Assert.Equal("2 enemies left", S.infoText.text);

        S.bombTarget.DisableOnDamage();
        // Payment comes three seconds after the target blows: nothing at 2.5 seconds, paid by 3.5.
        Host.Run(2.5f);
        Assert.Equal(0, Saved.actualTotalCash);
        Host.Run(1);
        Paid(S.timeBomb);
    }

    [Fact]
    public void ACrowdDeathFailsTheTimeBombAndTheRetryBringsTheEnemiesBack()
    {
        StartMission(S.timeBomb);
        Frames();
        // A crowd member's death fails the mission, even when an enemy is killed in the same
        // frame.
        S.bombCrowd.TakeDamage(100);
        S.bombEnemies[0].TakeDamage(100);
        Frames();
        Assert.Equal("MISSION FAILED!", S.genericInfo.text);
        Assert.False(S.timeBomb.GetWeAreInsideAMission());

        // The retry must bring every enemy back alive and active at (-420, 0, 10 × i), where i is
        // its index.
        StartMission(S.timeBomb);
        Frames();
        for (int i = 0; i < S.bombEnemies.Count; i++)
        {
            Assert.True(S.bombEnemies[i].alive && S.bombEnemies[i].gameObject.activeSelf);
            Assert.Equal(new Vector3(-420, 0, 10 * i), S.bombEnemies[i].transform.position);
        }
    }

    [Fact]
    public void KillingTheTargetPlaysTheCutsceneThenPays()
    {
        // The target stays inactive until the mission starts.
        Assert.False(S.target.gameObject.activeSelf);
        StartMission(S.killAndCutscene);
        Frames();
        Assert.Equal("Kill the target", S.infoText.text);
        // The target's death starts the kill timeline and hides both the game UI and the player.
        S.target.TakeDamage(100);
        Frames(2);
        Assert.Equal(UnityEngine.Playables.PlayState.Playing, S.killTimeline.state);
        Assert.False(S.gameUI.activeSelf);
        Assert.False(S.player.gameObject.activeSelf);

        // By three seconds the fade background is on and the UI and player are back, but payment
        // waits until 0.6 seconds later.
        Host.Run(3);
        Assert.True(S.fadeBG.activeSelf);
        Assert.True(S.gameUI.activeSelf);
        Assert.True(S.player.gameObject.activeSelf);
        Assert.Equal(0, Saved.actualTotalCash);
        Host.Run(0.6f);
        Paid(S.killAndCutscene);
    }

    [Fact]
    public void ReachingTheCutscenePointPlaysBothTimelinesThenPays()
    {
        StartMission(S.cutscene);
        Frames(2);
        Assert.True(S.cutscenePoint.activeSelf);
        // The limit is 60 seconds: two frames in, the countdown text reads 59, and the next test
        // fails the mission at 61.
        Assert.Equal("Time Remaining : 59", S.infoText.text);

        // Standing one unit from the point starts the first timeline and hides the player and UI.
        // Two seconds later the second timeline is playing, and after two more the player and UI
        // return.
        S.player.transform.position = S.cutscenePoint.transform.position + new Vector3(1, 0, 0);
        Frames();
        Assert.Equal(UnityEngine.Playables.PlayState.Playing, S.cutsceneTimeline.state);
        Assert.False(S.player.gameObject.activeSelf);
        Assert.False(S.gameUI.activeSelf);
        Host.Run(2);
        Assert.Equal(UnityEngine.Playables.PlayState.Playing, S.cutsceneTimeline2.state);
        Host.Run(2);
        Assert.True(S.gameUI.activeSelf);
        Assert.True(S.player.gameObject.activeSelf);
        Frames(4);
        Paid(S.cutscene);
    }

    [Fact]
    public void CutsceneWithOneTimelineEndsWithItAndTheTimeLimitFails()
    {
        StartMission(S.cutscene);
        Host.Run(61);
        Assert.Equal("MISSION FAILED!", S.genericInfo.text);

        // Clearing the second timeline field makes the cutscene end after the first timeline, so
        // two seconds later the player is back and the mission pays.
        Host.Set(S.cutscene, "m_TimelineGameObject2", null);
        StartMission(S.cutscene);
        Frames(2);
        S.player.transform.position = S.cutscenePoint.transform.position;
        Frames();
        Host.Run(2);
        Assert.True(S.player.gameObject.activeSelf);
        Frames(4);
        Paid(S.cutscene);
    }

    [Fact]
    public void DroppingThePassengerAtTheDropPointPays()
    {
        StartMission(S.dropPed);
        M.EnterVehicle(S.car);
        // Bringing the car to the pick point shows the drop point. Ten seconds later the passenger
        // sits idle in the car, parented to its passenger seat.
        S.car.transform.position = S.pickPoint.position;
        Frames(2);
        Assert.True(S.dropPoint.gameObject.activeSelf);
        Host.Run(10);
        Assert.Equal(PedState.IdleInCar, S.pedFriend.pedState);
        Assert.Same(S.car.passengerSit, S.pedFriend.transform.parent);

        // At the drop point the passenger starts getting out, and payment comes within 2.5
        // seconds. Three seconds later the passenger is idle and parented back under the mission
        // object.
        S.car.transform.position = S.dropPoint.position;
        Frames(2);
        Assert.Equal(PedState.GetOutsideCar, S.pedFriend.pedState);
        Host.Run(2.5f);
        Paid(S.dropPed);
        Host.Run(3);
        Assert.Equal(PedState.Idle, S.pedFriend.pedState);
        Assert.Same(S.dropPed.transform, S.pedFriend.transform.parent);
    }

    [Fact]
    public void ACollisionOrThePassengersDeathFailsTheDropOff()
    {
        StartMission(S.dropPed);
        M.EnterVehicle(S.car);
        S.car.transform.position = S.pickPoint.position;
        Host.Run(10);
        // A collision on the helicopter is ignored, while one on the car fails the mission and
        // puts the passenger back under the mission object.
        S.helicopter.gameObject.SendMessage("OnCollisionEnter");
        Assert.True(S.dropPed.GetWeAreInsideAMission());
        S.car.gameObject.SendMessage("OnCollisionEnter");
        Assert.Equal("MISSION FAILED!", S.genericInfo.text);
        Assert.Same(S.dropPed.transform, S.pedFriend.transform.parent);

        // On a retry the car starts kinematic; a collision before pickup turns its CarUser on and
        // makes its rigidbody non-kinematic again.
        StartMission(S.dropPed);
        Frames(2);
        Assert.True(S.car.GetComponent<Rigidbody>().isKinematic);
        S.car.gameObject.SendMessage("OnCollisionEnter");
        Assert.True(S.car.GetComponent<CarUser>().enabled);
        Assert.False(S.car.GetComponent<Rigidbody>().isKinematic);

        StartMission(S.dropPed);
        Frames(2);
        S.pedFriend.Die();
        // The text is cleared first, so the assertion proves a new failure caused by the
        // passenger's death.
        S.genericInfo.text = "";
        Frames();
        Assert.Equal("MISSION FAILED!", S.genericInfo.text);
    }

    [Fact]
    public void KillingPoliceAndGangstersCountsOnlyThoseKinds()
    {
        StartMission(S.killPeds);
        Frames();
        Assert.Equal("Police and gangsters killed: 0", S.infoText.text);
        // Only policemen and gangsters raise the counter; the dead civilian leaves it at 0.
        S.civilian.TakeDamage(100);
        Frames();
        Assert.Equal("Police and gangsters killed: 0", S.infoText.text);
        S.policeman.TakeDamage(100);
        S.gangster.TakeDamage(100);
        Frames();
        Assert.Equal("Police and gangsters killed: 2", S.infoText.text);
        Frames(4);
        Paid(S.killPeds);
    }

    [Fact]
    public void ReachingTheTimelinePointPays()
    {
        StartMission(S.timeline);
        Assert.True(S.timelinePoint.activeSelf);
        // Entering the timeline point pays the mission and hides the point.
        Enter(S.timelinePoint);
        Frames(4);
        Paid(S.timeline);
        Assert.False(S.timelinePoint.activeSelf);
    }
}
