/*
 * Follows a mission from its trigger through contract, work, payment or failure, and checks the
 * side effects each step must leave: sounds, analytics log lines, panels, ad requests, map markers
 * and saved progress. Only one mission may run at a time, and a done mission stays closed. Several
 * tests pin these rules by entering a second trigger and looking for its start line in
 * Host.Logged.
 */
using System.Linq;
using CRPC;
using UnityEngine;
using Xunit;

public class MissionLifecycleTests : SceneTest
{
    [Fact]
    public void EnteringTheTriggerShowsTheContractAndAcceptingStartsTheWork()
    {
        Enter(S.story.gameObject);
        Frames(2);

        // Entering plays MissionStarted, logs the start line with the mission's number and shows
        // the contract. Accepting closes the contract and makes one in-house ad request.
        Assert.Contains(S.missionAudio.Played, clip => clip.name == "MissionStarted");
        Assert.Contains("Analytics: mission 1 started", Host.Logged);
        Assert.True(S.contractPanel.activeSelf);
        Assert.Equal("StoryMission: do the job.\n", S.contractText.text);

        S.panel.OnAcceptClick();
        Frames();
        Assert.False(S.contractPanel.activeSelf);
        Assert.Equal(1, SolveDor.Ad.InHouseAd.Instance.Requests);
    }

    [Fact]
    public void FinishPaysMarksDoneAndStartsTheLinkedMission()
    {
        // The info panel is opened first so the test can see that finishing closes it.
        S.infoPanel.SetActive(true);
        StartMission(S.story);
        Frames(4);

        Assert.False(S.infoPanel.activeSelf);
        Assert.Equal(1, SolveDor.Ad.InHouseAd.Instance.Requests);
        // The sound order shows the linked mission starting straight after payment, since its
        // MissionStarted follows GetMoney.
        Assert.Equal(new[] { "MissionStarted", "MissionCompleted", "GetMoney", "MissionStarted" },
            S.missionAudio.Played.Select(clip => clip.name));
        Assert.True(S.completedPanel.activeSelf);
        Assert.Equal("StoryMission done.\n", S.completedText.text);
        Assert.Equal(500, Saved.actualTotalCash);
        Assert.Equal(1, Saved.listOfDoneMissions[1]);
        Assert.Contains("Analytics: mission 1 over", Host.Logged);
        Assert.Same(S.linkedStory, MissionManager.MISSION_MANAGER.actualEnabledMission);
        Assert.Equal("StoryMissionPart2: do the job.\n", S.contractText.text);

        // Accepting the linked contract pays a second 500, for 1000 in total. A reload from disk
        // shows that both the cash and the linked mission's done flag were saved.
        S.panel.OnAcceptClick();
        Frames(6);
        Assert.Equal(1000, Saved.actualTotalCash);
        var save = Reloaded();
        Assert.Equal(1000, save.actualTotalCash);
        Assert.Equal(1, save.listOfDoneMissions[S.linkedStory.index]);
    }

    [Fact]
    public void DeathFailsTheMissionForFourSecondsAndItCanBeStartedAgain()
    {
        StartMission(S.buyAGun);
        S.infoPanel.SetActive(true);
        S.player.TakeDamage(100);
        Frames();

        Assert.Equal("MISSION FAILED!", S.genericInfo.text);
        Assert.False(S.infoPanel.activeSelf);
        // The failure text stays up for about four seconds: still shown at 3.8, gone by 4.1.
        Host.Run(3.8f);
        Assert.True(S.genericInfo.gameObject.activeSelf);
        Host.Run(0.3f);
        Assert.False(S.genericInfo.gameObject.activeSelf);

        // Entering again must start the same mission a second time, so its start line appears
        // twice.
        Enter(S.buyAGun.gameObject);
        Frames(2);
        Assert.Equal(2, Host.Logged.Count(line => line == "Analytics: mission 18 started"));
        Assert.True(S.contractPanel.activeSelf);
    }

    [Fact]
    public void MarkerShowsTheLetterNearOrTowardTheMissionAndHidesWhileAnotherRunsOrDone()
    {
        var a = S.story.Indicator.GetComponent<TextMesh>();
        Assert.Equal("A", a.text);
        Assert.Equal(FontStyle.Bold, a.fontStyle);
        Assert.Equal("C", S.buyWeapon.Indicator.GetComponent<TextMesh>().text);
        // With the player at the origin, the story marker is at x 0, z 100; with the player at z
        // -200 it is drawn at z -30 instead.
        AssertMarker(S.story, 0, 100);
        S.player.transform.position = new Vector3(0, 0, -200);
        Frames();
        AssertMarker(S.story, 0, -30);
        S.player.transform.position = Vector3.zero;

        // While the story runs, other markers are hidden. Once both story parts are done their
        // markers stay hidden, and the buy-weapon marker returns at x 100, z 100.
        StartMission(S.story);
        Frames(4);
        AssertHidden(S.buyWeapon);
        S.panel.OnAcceptClick();
        Frames(6);
        AssertHidden(S.story);
        AssertHidden(S.linkedStory);
        AssertMarker(S.buyWeapon, 100, 100);
    }

    [Fact]
    public void MissionsStartOnlyWhenNoneRunsAndNotDone()
    {
        StartMission(S.story);
        Frames(4);
        // A trigger entered while the linked part runs must neither start its mission nor replace
        // the contract text.
        Enter(S.buyAGun.gameObject);
        Frames(2);
        Assert.DoesNotContain("Analytics: mission 18 started", Host.Logged);
        Assert.Equal("StoryMissionPart2: do the job.\n", S.contractText.text);

        S.panel.OnAcceptClick();
        Frames(6);
        // After both parts are done, entering story again must not log a second start, and while
        // buyAGun runs the buyWeapon trigger is ignored.
        Enter(S.story.gameObject);
        StartMission(S.buyAGun);
        Enter(S.buyWeapon.gameObject);
        Frames(2);
        Assert.Single(Host.Logged, "Analytics: mission 1 started");
        Assert.DoesNotContain("Analytics: mission 3 started", Host.Logged);
        Assert.Same(S.buyAGun, MissionManager.MISSION_MANAGER.actualEnabledMission);
    }

    [Fact]
    public void StoryIsPaidOnlyOnceItsContractIsAccepted()
    {
        Enter(S.story.gameObject);
        Host.Run(10);
        Assert.Equal(0, Saved.actualTotalCash);

        S.panel.OnAcceptClick();
        Frames(4);
        Assert.Equal(500, Saved.actualTotalCash);
    }

    [Fact]
    public void ARewardedVideoReadyIsShownInsteadOfTheInHouseAd()
    {
        // When a rewarded video reports ready, one is shown on start and the in-house ad is not
        // requested.
        IronSource.Agent.SetRewardedVideoAvailable(true);
        StartMission(S.story);

        Assert.Equal(1, IronSource.Agent.ShownRewardedVideos);
        Assert.Equal(0, SolveDor.Ad.InHouseAd.Instance.Requests);
    }

    [Fact]
    public void ANewConfigSaverReadsBackTheSavedProgress()
    {
        Saved.actualTotalCash = 1234;
        Saved.listOfDoneMissions[4] = 1;
        Saved.listOfUnlockedWeapons[6] = 1;
        ConfigSaver.CONFIG_SAVER.SaveConfig();
        var old = Saved;

        // A new ConfigSaver must replace the saved object with one read from disk that holds the
        // same cash and flags.
        new GameObject("Saver").AddComponent<ConfigSaver>();
        Assert.NotSame(old, Saved);
        Assert.Equal(1234, Saved.actualTotalCash);
        Assert.Equal(old.listOfDoneMissions, Saved.listOfDoneMissions);
        Assert.Equal(old.listOfUnlockedWeapons, Saved.listOfUnlockedWeapons);
    }

    private static void AssertMarker(GenericMission m, float x, float z)
    {
        // A shown marker needs the indicator, renderer, collider and MissionBase child all active,
        // with the indicator at the given x and z compared exactly.
        Assert.True(m.Indicator.activeSelf && m.GetComponent<Renderer>().enabled && m.GetComponent<Collider>().enabled);
        Assert.True(BasicFunctions.GetTransformInChildsByName(m.transform, "MissionBase").gameObject.activeSelf);
        Assert.Equal((x, z), (m.Indicator.transform.position.x, m.Indicator.transform.position.z));
    }

    private static void AssertHidden(GenericMission m)
    {
        // A hidden marker has its indicator and renderer off, with the indicator parked at
        // TOO_FAR_POSITION in x and z.
        Assert.False(m.Indicator.activeSelf || m.GetComponent<Renderer>().enabled);
        Assert.Equal(BasicDefines.TOO_FAR_POSITION.x, m.Indicator.transform.position.x);
        Assert.Equal(BasicDefines.TOO_FAR_POSITION.z, m.Indicator.transform.position.z);
    }
}
