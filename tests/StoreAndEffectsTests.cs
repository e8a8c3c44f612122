/*
 * Covers the shops, purchase screens, interaction buttons and visual effects. Each test sets cash
 * or flags, opens or toggles an object and calls the click handler the UI would call. It then
 * checks texts, active states, played sounds and what a reload from disk returns. Time-driven
 * effects are sampled with Frames, Host.Run or Peak at set points, so the expected numbers encode
 * their rates.
 */
using CRPC;
using GreedyGame.Runtime;
using UnityEngine;
using Xunit;

public class StoreAndEffectsTests : SceneTest
{
    [Fact]
    public void GunStoreListsTheWeaponsAndSellsOneForCash()
    {
        // With 1200 cash and the pistol slot already owned, buying the 1000 shotgun leaves 200,
        // marks it Equipped and opens the purchase popup with its sound. The reload shows that
        // both the cash and the flag were saved.
        Saved.actualTotalCash = 1200;
        Saved.listOfUnlockedWeapons[0] = 1;
        S.gunStore.gameObject.SetActive(true);

        Assert.Equal("$ 1200", Child(S.gunStore, "Cash").GetComponent<UnityEngine.UI.Text>().text);
        var pistol = Slot(0);
        var shotgun = Slot(1);
        Assert.Equal("Shotgun", shotgun.gunName.text);
        Assert.Equal("$ 1000", shotgun.gunPrice.text);
        // The slider values are compared to three decimal places.
        Assert.Equal(0.3f, shotgun.damageSlider.value, 3);
        Assert.Equal(0.8f, shotgun.accuracySlider.value, 3);
        Assert.Equal("Equipped", pistol.buyText.text);
        Assert.NotEqual("Equipped", shotgun.buyText.text);

        S.gunStore.OnBuyClick(shotgun);

        Assert.Equal("Equipped", shotgun.buyText.text);
        Assert.Equal("$ 200", Child(S.gunStore, "Cash").GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(S.gunPurchaseUI.gameObject.activeSelf);
        Assert.Contains(S.soundAudio.Played, clip => clip.name == "PopUp");
        var save = Reloaded();
        Assert.Equal(200, save.actualTotalCash);
        Assert.Equal(1, save.listOfUnlockedWeapons[1]);
    }

    [Fact]
    public void GunStoreWithoutEnoughCashShowsThePopupAndAnEquippedSlotDoesNothing()
    {
        Saved.actualTotalCash = 900;
        Saved.listOfUnlockedWeapons[0] = 1;
        S.gunStore.gameObject.SetActive(true);

        // Clicking the equipped pistol does nothing, not even a sound. With 900 cash, the 1000
        // shotgun shows the not-enough popup and changes nothing.
        S.gunStore.OnBuyClick(Slot(0));
        Assert.Empty(S.soundAudio.Played);

        S.gunStore.OnBuyClick(Slot(1));
        Assert.True(S.notEnoughCash.activeSelf);
        Assert.Contains(S.soundAudio.Played, clip => clip.name == "NotEnoughCash");
        Assert.Equal(900, Saved.actualTotalCash);
        Assert.Equal(0, Saved.listOfUnlockedWeapons[1]);
        Assert.False(S.gunPurchaseUI.gameObject.activeSelf);
    }

    [Fact]
    public void PurchaseSuccessFinishesAPurchaseWeaponMission()
    {
        StartMission(S.buyAGun);
        // Purchase success finishes a running buy-a-gun mission and pays the usual 500.
        S.gunStore.OnPurchaseSuccessClick();
        Frames(6);

        Assert.Equal(500, Saved.actualTotalCash);
        Assert.Equal(1, Saved.listOfDoneMissions[S.buyAGun.index]);
    }

    [Fact]
    public void PurchaseSuccessLeavesOtherMissionsAndNoMissionAlone()
    {
        // With no mission running, and again with a different mission running, purchase success
        // must pay nothing, request no ad and end nothing.
        S.gunStore.OnPurchaseSuccessClick();
        StartMission(S.killPeople);
        S.gunStore.OnPurchaseSuccessClick();
        Frames(6);

        Assert.True(S.killPeople.GetWeAreInsideAMission());
        Assert.Equal(0, SolveDor.Ad.InHouseAd.Instance.Requests);
        Assert.Equal(0, Saved.actualTotalCash);
    }

    [Fact]
    public void DanceBarTakesTheFeeAndLetsThePlayerIn()
    {
        Saved.actualTotalCash = 150;
        S.danceBarEntry.gameObject.SetActive(true);
        // 150 cash pays the entry and leaves 50, so the fee is 100. The player is moved into the
        // bar, its interior is shown and the minimap is hidden.
        S.danceBarEntry.OnOKClick();

        Assert.Equal(50, Saved.actualTotalCash);
        Assert.Contains(S.missionAudio.Played, clip => clip.name == "GetMoney");
        Assert.False(S.danceBarEntry.gameObject.activeSelf);
        // == is used instead of Assert.Equal because Vector3 == is approximate, while Equals
        // compares exactly.
        Assert.True(S.player.transform.position == S.danceBar.EnterPosition);
        Assert.True(Child(S.danceBar, "Interior").activeSelf);
        Assert.False(S.miniMap.activeSelf);
        Assert.Equal(50, Reloaded().actualTotalCash);
    }

    [Fact]
    public void DanceBarWithoutEnoughCashShowsItsPopup()
    {
        // 50 is below the fee, so only the not-enough popup shows and the player stays at the
        // origin.
        Saved.actualTotalCash = 50;
        S.danceBarEntry.gameObject.SetActive(true);
        S.danceBarEntry.OnOKClick();

        Assert.False(S.entryPopUp.activeSelf);
        Assert.True(S.notEnoughPopUp.activeSelf);
        Assert.Equal(50, Saved.actualTotalCash);
        Assert.True(S.player.transform.position == Vector3.zero);
    }

    [Fact]
    public void WatchingTheVideoPaysOnceAtItsEnd()
    {
        // The screen is enabled, disabled and enabled again before one video is watched; a single
        // 1000 credit then shows that re-enabling does not pay twice.
        S.iapScreen.gameObject.SetActive(true);
        S.iapScreen.gameObject.SetActive(false);
        S.iapScreen.gameObject.SetActive(true);
        S.iapScreen.OnWatchVideoClick();
        // Nothing is paid at 29 seconds; by 30.1 the video has ended and paid.
        Host.Run(29);
        Assert.Equal(0, Saved.actualTotalCash);
        Host.Run(1.1f);

        Assert.Equal(1000, Reloaded().actualTotalCash);
        Assert.True(S.purchaseScreen.activeSelf);
        Assert.Equal("$ 1000", Child(S.purchaseScreen.transform, "Cash").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(1, PlayerPrefs.GetInt("ads"));
    }

    [Fact]
    public void CashPacksCreditOnlyWhatTheStorePaid()
    {
        // Each pack click records a store request but credits nothing while the store does not
        // answer success. After SetAnswer(true), the 4999 pack credits exactly 4999 and opens the
        // purchase screen.
        S.iapScreen.gameObject.SetActive(true);
        S.iapScreen.On1000CashClick();
        S.iapScreen.On4999CashClick();
        S.iapScreen.On10000CashClick();
        Assert.Equal(new[] { "cash_1000", "cash_4999", "cash_10000" }, AppStore.Store.Requests);
        Assert.Equal(0, Saved.actualTotalCash);
        Assert.False(S.purchaseScreen.activeSelf);

        AppStore.Store.SetAnswer(true);
        S.iapScreen.On4999CashClick();
        Assert.Equal(4999, Reloaded().actualTotalCash);
        Assert.True(S.purchaseScreen.activeSelf);
    }

    [Fact]
    public void BuildingsToggleTheirInteriorAndOnlyTheGunStoreItsPurchaseTrigger()
    {
        // Toggling a building shows or hides its interior and does the opposite to the minimap.
        S.gunStoreBuilding.ToggleBuilding(true);
        Assert.True(Child(S.gunStoreBuilding, "Interior").activeSelf);
        Assert.False(S.miniMap.activeSelf);
        S.gunStoreBuilding.ToggleBuilding(false);
        Assert.False(Child(S.gunStoreBuilding, "Interior").activeSelf);
        Assert.True(S.miniMap.activeSelf);

        // Only the gun store shows its purchase trigger; the dance bar's stays off.
        S.gunStoreBuilding.TogglePurchaseTrigger(true);
        S.danceBar.TogglePurchaseTrigger(true);
        Assert.True(Child(S.gunStoreBuilding, "PurchaseTrigger").activeSelf);
        Assert.False(Child(S.danceBar, "PurchaseTrigger").activeSelf);
    }

    [Fact]
    public void InteractionButtonShowsTheBuildingsSubButtonAndTheVehicleButtons()
    {
        var b = S.interactionButtons;
        var rotate = Child(S.interactiveButton, "Rotate");
        // The GunStore type shows only the second sub-button and hides Rotate. Disabling the
        // button hides that sub-button and brings Rotate back.
        S.interactiveButton.ToggleInteractionButton(InteractionButtonType.GunStore, true);
        S.interactiveButton.OnButtonClick();
        Assert.False(rotate.activeSelf);
        Assert.Equal(new[] { false, true, false }, new[] { b[0].activeSelf, b[1].activeSelf, b[2].activeSelf });

        S.interactiveButton.gameObject.SetActive(false);
        Assert.False(b[1].activeSelf);
        Assert.True(rotate.activeSelf);

        // The three interaction types map to buttons 3, 4 and 5, and each can be switched off on
        // its own.
        foreach (var type in new[] { InteractionType.ShowMiddleFinger, InteractionType.PlantTimerBomb, InteractionType.Dance })
            S.interactiveButton.ToggleButton(type, true);
        Assert.True(b[3].activeSelf && b[4].activeSelf && b[5].activeSelf);
        S.interactiveButton.ToggleButton(InteractionType.PlantTimerBomb, false);
        Assert.False(b[4].activeSelf);
    }

    [Fact]
    public void BloodRisesWithTheWoundAndFadesOut()
    {
        // 20 damage peaks the overlay at alpha 0.5, and it ends inactive at alpha 0. A further 60
        // damage peaks it at 0.8, so the peak rises with the hit.
        S.player.TakeDamage(20);
        var blood = S.bloodOverlay.GetComponent<CanvasGroup>();
        Assert.Equal(0.5f, Peak(blood), 3);
        Assert.False(S.bloodOverlay.activeSelf);
        Assert.Equal(0f, blood.alpha);

        S.player.TakeDamage(60);
        Assert.Equal(0.8f, Peak(blood), 3);
    }

    [Fact]
    public void FadeBGFadesOutAndOffAndAFadeInStaysWhenNotSetToSwitchOff()
    {
        var fade = S.fadeBG.GetComponent<CanvasGroup>();
        UIManager.Instance.ToggleScreen(ScreenType.FadeBG, true);
        // Fading out from full alpha takes half the alpha away in 0.25 seconds and switches the
        // object off by 0.55 seconds.
        Host.Run(0.25f);
        Assert.Equal(0.5f, fade.alpha, 3);
        Host.Run(0.3f);
        Assert.False(S.fadeBG.activeSelf);

        var script = S.fadeBG.GetComponent<FadeInOut>();
        // As a fade-in with automatic disable off, it starts at 0, reaches 0.5 at 0.25 seconds,
        // holds at 1 and stays active.
        Host.Set(script, "type", FadeType.FadeIn);
        Host.Set(script, "m_AutomaticDisable", false);
        S.fadeBG.SetActive(true);
        Assert.Equal(0f, fade.alpha);
        Host.Run(0.25f);
        Assert.Equal(0.5f, fade.alpha, 3);
        Host.Run(1);
        Assert.Equal(1f, fade.alpha);
        Assert.True(S.fadeBG.activeSelf);
    }

    [Fact]
    public void PoliceIconAlternatesItsColoursEveryHalfSecond()
    {
        var icon = S.policeIcon.GetComponent<SpriteRenderer>();
        // The icon is red after 12 frames, blue after 23 and red again after 35.
        Frames(12);
        Assert.True(icon.color == Color.red);
        Frames(11);
        Assert.True(icon.color == Color.blue);
        Frames(12);
        Assert.True(icon.color == Color.red);
    }

    [Fact]
    public void OceanScrollsItsTextures()
    {
        // After 9.95 seconds the bump map is offset 1 in y and the main texture -0.01 in x.
        Host.Run(9.95f);
        var material = S.ocean.GetComponent<Renderer>().material;
        Assert.Equal(1f, material.GetTextureOffset("_BumpMap").y, 3);
        Assert.Equal(-0.01f, material.GetTextureOffset("_MainTex").x, 4);
    }

    [Fact]
    public void RagdollMassesAreMultipliedAndTheSirenTurns()
    {
        // Every ragdoll body has mass 12, and the head joint uses projection.
        foreach (var body in new[] { "PoliceOfficer", "Spine", "Head", "Arm" })
            Assert.Equal(12f, GameObject.Find(body).GetComponent<Rigidbody>().mass);
        Assert.True(GameObject.Find("Head").GetComponent<CharacterJoint>().enableProjection);

        // One second turns the siren 90 degrees about its local y axis; Quaternion == is the
        // approximate dot comparison.
        var start = S.siren.transform.localRotation;
        Host.Run(1);
        Assert.True(S.siren.transform.localRotation == start * Quaternion.Euler(0, 90, 0));
    }

    [Fact]
    public void AdsAreInitialisedRefreshedAndOpenTheFloatWindow()
    {
        var agent = GreedyGameAgent.Instance;
        // The agent gets the three unit names, AdMob mediation and a listener. Refreshes come
        // every 75 seconds: none at 74.9, one at 75.1 and two at 150.1.
        Assert.Equal(new[] { "unit-3905", "float-3251", "float-3252" }, agent.Config.Units);
        Assert.True(agent.Config.AdmobMediation);
        Assert.NotNull(agent.Config.Listener);
        Host.Run(74.9f);
        Assert.Equal(0, agent.Refreshes);
        Host.Run(0.2f);
        Assert.Equal(1, agent.Refreshes);
        Host.Run(75);
        Assert.Equal(2, agent.Refreshes);

        // The second float click opens only the window of the third configured unit.
        GameObject.Find("Canvas").GetComponent<FloatCaller>().OnClickFloat2();
        Assert.Equal(new[] { "float-3252" }, agent.OpenedWindows);
    }

    /// <summary>
    /// Slot i is looked up by the object name Slot followed by i.
    /// </summary>
    private static WeaponUI Slot(int i) => GameObject.Find("Slot" + i).GetComponent<WeaponUI>();

    /// <summary>
    /// Searches only direct children and returns the first one whose name matches, or null when
    /// none does.
    /// </summary>
    private static GameObject Child(Component parent, string name)
    {
        foreach (Transform child in parent.transform)
            if (child.name == name)
                return child.gameObject;
        return null;
    }

    /// <summary>
    /// Samples alpha before each of 40 frames and keeps the largest, so a brief rise is caught even
    /// after it has faded.
    /// </summary>
    private static float Peak(CanvasGroup group)
    {
        float peak = 0;
        for (int i = 0; i < 40; i++, Frames())
            peak = System.Math.Max(peak, group.alpha);
        return peak;
    }
}
