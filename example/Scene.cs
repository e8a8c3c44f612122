/*
 * Builds the whole game scene in code and keeps a reference to every object, component, panel and
 * mission it creates, so they can be reached after Build returns. BuildScene runs in a fixed
 * order: prefab templates, the player and its seven guns, vehicles and people, then managers,
 * screens, buildings, world props and missions. Later steps read what earlier ones made, such as
 * the player's weapon count and the mission list. Every object comes from Obj, and inspector
 * values go in through Add and Set as name and value pairs handed to Host.Set.
 */
using System.Collections.Generic;
using CRPC;
using TalleTra.LowPolyPoliceOfficersPack;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// The game's scene, built in code as a Unity scene file would hold it: the objects, their
/// components and the values and references set in the inspector. The host's part only: no
/// gameplay is scripted here.
/// </summary>
public class Scene
{
    /// <summary>
    /// The player character, built first because the managers, screens and buildings all hand it
    /// references or read its weapon list.
    /// </summary>
    public Pedestrian player;
    public GenericVehicle car, helicopter, deliveryVan, sportsCar, parkedCar;
    public Pedestrian civilian, policeman, gangster, worker;
    public MissionPanel panel;
    public GameObject infoPanel, contractPanel, completedPanel;
    public Text infoText, contractText, completedText, genericInfo, specialInfo;
    public AudioSource missionAudio, soundAudio;
    public GameObject miniMap, fadeBG, gameUI, purchaseScreen, bloodOverlay;
    public GunStore gunStore;
    public GameObject notEnoughCash;
    public WeaponUI gunPurchaseUI;
    public Building gunStoreBuilding, danceBar;
    public DanceBarEntryUI danceBarEntry;
    public GameObject entryPopUp, notEnoughPopUp;
    public IAPScreen iapScreen;
    public InteractiveButton interactiveButton;
    public GameObject[] interactionButtons;
    public PoliceIcon policeIcon;
    public Ocean ocean;
    public RagdollConfigurator ragdoll;
    public Rotator siren;
    public GenericSimpleStoryMission story, linkedStory;
    public GenericBuyWeapon buyWeapon;
    public GenericBlastObject blast;
    /// <summary>
    /// Filled in BuildMissions with three targets under one container, and that container's
    /// transform goes to the blast mission.
    /// </summary>
    public List<BlastObj> blastTargets = new List<BlastObj>();
    public GenericDriveSomethingMission drive;
    public GenericGetCashMission getCash;
    public GenericKillPeopleMission killPeople;
    public GenericMetContactFindObjectMission contact;
    public GenericObject contactObject;
    public GenericParkVehicle park;
    public GameObject parkingSpot;
    public GenericProvideFoodMission deliver;
    public GameObject deliveryPlace;
    public GenericStoleAVehicleMission steal;
    public GenericTimeBombBlastMission timeBomb;
    public BlastObj bombTarget;
    /// <summary>
    /// Two gangsters whose spawn points are also copied into the time bomb mission's base
    /// positions, index for index.
    /// </summary>
    public List<Pedestrian> bombEnemies = new List<Pedestrian>();
    public Pedestrian bombCrowd;
    public MissionKillAndCutScene killAndCutscene;
    public Pedestrian target;
    public PlayableDirector killTimeline;
    public MissionCutscene cutscene;
    public GameObject cutscenePoint;
    public PlayableDirector cutsceneTimeline, cutsceneTimeline2;
    public MissionDropPed dropPed;
    public PedFriend pedFriend;
    public Transform pickPoint, dropPoint;
    public MissionKillPeds killPeds;
    public MissionTimeline timeline;
    public GameObject timelinePoint;
    public GenericMission buyAGun;
    /// <summary>
    /// Every mission in creation order, appended by Mission and copied to the mission manager's
    /// array only after all missions are built.
    /// </summary>
    public List<GenericMission> missions = new List<GenericMission>();

    /// <summary>
    /// Inactive root holding the prefab templates, so they stay out of the live scene.
    /// </summary>
    private GameObject m_Prefabs;
    /// <summary>
    /// Set in BuildManagers and read at the end of BuildScene to receive the mission array.
    /// </summary>
    private MissionManager m_MissionManager;

    /// <summary>
    /// Creates the scene, runs its build between Host.BeginScene and Host.EndScene, and returns it
    /// with every public field filled.
    /// </summary>
    public static Scene Build()
    {
        var scene = new Scene();
        Host.BeginScene();
        scene.BuildScene();
        Host.EndScene();
        return scene;
    }

    private void BuildScene()
    {
        m_Prefabs = Obj("_Prefabs");
        // Deactivating the parent keeps every template beneath it inactive in the hierarchy, while
        // each can still be passed on as a prefab.
        m_Prefabs.SetActive(false);
        var indicatorPrefab = Obj("MissionIndicator", m_Prefabs);
        indicatorPrefab.AddComponent<MeshRenderer>();
        indicatorPrefab.AddComponent<TextMesh>();
        var debrisPrefab = Obj("CarDebris", m_Prefabs);
        var iconPrefab = Obj("MiniMapIcon", m_Prefabs);
        iconPrefab.AddComponent<SpriteRenderer>();

        // The player, the vehicles and the people of the city.
        player = Ped("MainPedestrian", Pedestrian.cVisualType.civilian, Vector3.zero);
        player.gameObject.tag = "Player";
        player.gameObject.AddComponent<CapsuleCollider>();
        // A gun's index in this array sets its stats below, so reordering the array changes prices
        // and strength.
        string[] guns = { "Pistol", "Shotgun", "Uzi", "AK47", "Sniper", "Rocket", "Minigun" };
        for (int i = 0; i < guns.Length; i++)
        {
            var gun = Obj(guns[i], player.gameObject).AddComponent<GenericWeapon>();
            gun.gunName = guns[i];
            // Stats grow with the index: the Pistol at i = 0 costs 500, deals 0.2 and has accuracy
            // 0.9, while the Minigun at i = 6 costs 3500, deals 0.8 and has accuracy of about 0.3.
            gun.price = 500 * (i + 1);
            gun.damage = 0.1f * (i + 2);
            gun.accuracy = 0.9f - 0.1f * i;
            player.weaponList.Add(gun);
        }
        // The van and the sports car are later handed to the delivery and steal missions, and the
        // parked car to the park mission as the object to enable.
        car = Vehicle("Car", GenericControllable.cControllableType.car, new Vector3(10, 0, 0));
        helicopter = Vehicle("Helicopter", GenericControllable.cControllableType.helicopter, new Vector3(-30, 0, 0));
        deliveryVan = Vehicle("DeliveryVan", GenericControllable.cControllableType.car, new Vector3(0, 0, 400));
        sportsCar = Vehicle("SportsCar", GenericControllable.cControllableType.car, new Vector3(0, 0, -400));
        parkedCar = Vehicle("ParkedCar", GenericControllable.cControllableType.car, new Vector3(300, 0, 300));
        civilian = Ped("Civilian", Pedestrian.cVisualType.civilian, new Vector3(50, 0, 50));
        policeman = Ped("Policeman", Pedestrian.cVisualType.police, new Vector3(55, 0, 50));
        gangster = Ped("Gangster", Pedestrian.cVisualType.gangster, new Vector3(60, 0, 50));
        worker = Ped("Worker", Pedestrian.cVisualType.worker, new Vector3(65, 0, 50));

        // Order matters: managers need the player, screens size the gun store from the weapon
        // list, buildings set a field on the player, and missions need the debris prefab and the
        // vehicles.
        BuildManagers(indicatorPrefab, iconPrefab);
        BuildScreens();
        BuildBuildings();
        BuildWorld();
        BuildMissions(debrisPrefab);
        // Runs last so the array holds all eighteen missions; MissionManager.Start then loads an
        // indicator into each one.
        Host.Set(m_MissionManager, "m_Missions", missions.ToArray());
    }

    private void BuildManagers(GameObject indicatorPrefab, GameObject iconPrefab)
    {
        var managers = Obj("_Managers");
        managers.AddComponent<ConfigSaver>();
        missionAudio = managers.AddComponent<AudioSource>();
        // The mission manager plays its started, completed and money sounds through this one
        // shared AudioSource.
        m_MissionManager = Add<MissionManager>(managers, "m_AudioSource", missionAudio, "m_IndicatorPrefab", indicatorPrefab,
            "m_MissionStartedSound", new AudioClip("MissionStarted"), "m_MissionCompletedSound", new AudioClip("MissionCompleted"),
            "m_GetMoneySound", new AudioClip("GetMoney"));
        managers.AddComponent<AnalyticsManager>();
        managers.AddComponent<MainManager>().mainCharacter = player;
        Add<MiniMapManager>(managers, "m_IconPrefab", iconPrefab);
        var sound = Obj("SoundManager");
        Add<SoundManager>(sound, "m_PopUpAudio", new AudioClip("PopUp"));
        soundAudio = sound.GetComponent<AudioSource>();
        var video = Obj("StreamVideo");
        video.AddComponent<StreamVideo>().adType = AdType.Amazon;
        video.GetComponent<VideoPlayer>().length = 30;
        var ads = Obj("GreedyGame");
        ads.AddComponent<initGG>();
        ads.AddComponent<refreshAds>();
    }

    private void BuildScreens()
    {
        var canvas = Obj("Canvas");
        miniMap = Obj("MiniMap", canvas);
        // The police icon sits under the mini map with a sprite renderer and two colours, red and
        // blue.
        policeIcon = Add<PoliceIcon>(Obj("PoliceIcon", miniMap, typeof(SpriteRenderer)), "m_Color1", Color.red, "m_Color2", Color.blue);
        fadeBG = Obj("FadeBG", canvas);
        fadeBG.SetActive(false);
        // The fade screen starts inactive, and its component is set to fade out at factor 2 and to
        // disable itself when done.
        Add<FadeInOut>(fadeBG, "type", FadeType.FadeOut, "m_FadeFactor", 2f, "m_AutomaticDisable", true);
        gameUI = Obj("GameUI", canvas);
        var hud = Obj("HUD", gameUI);
        // Both HUD labels start hidden; InputManager turns one on when it shows a message and off
        // again once its seconds have run out.
        genericInfo = Label("GenericInformation", hud, false);
        specialInfo = Label("SpecialInformation", hud, false);
        Add<InputManager>(hud, "m_GenericInformationText", genericInfo, "m_SpecialInformationText", specialInfo);
        purchaseScreen = Obj("PurchaseSuccess", canvas);
        purchaseScreen.SetActive(false);
        var purchaseSuccess = Add<PurchaseSuccess>(purchaseScreen, "m_CashText", Label("Cash", purchaseScreen, true));

        var panelObject = Obj("MissionPanel", gameUI);
        // Each panel is created hidden with its label inside and kept in a field, then all three
        // panels and labels go to the MissionPanel.
        infoText = Label("InfoText", infoPanel = Hidden("InfoPanel", panelObject), true);
        contractText = Label("ContractText", contractPanel = Hidden("ContractPanel", panelObject), true);
        completedText = Label("CompletedText", completedPanel = Hidden("CompletedPanel", panelObject), true);
        panel = Add<MissionPanel>(panelObject, "m_InfoPanel", infoPanel, "m_InfoText", infoText, "m_ContractPanel", contractPanel,
            "m_ContractText", contractText, "m_CompletedPanel", completedPanel, "m_CompletedText", completedText);
        var ui = Add<UIManager>(canvas, "m_Screens", new[] { miniMap, fadeBG, gameUI, purchaseScreen });
        // GenericAssassinMission reaches this panel through UIManager.Instance.Mission to play its
        // info animation and show enemy counts.
        ui.Mission = panel;

        bloodOverlay = Hidden("BloodOverlay", canvas);
        bloodOverlay.AddComponent<CanvasGroup>();
        // The blood overlay starts hidden with a CanvasGroup, and its controller is then stored on
        // the player.
        Set(player, "m_BloodController", Add<BloodController>(bloodOverlay, "m_AlphaSpeed", 2f));

        var buttonObject = Obj("InteractiveButton", gameUI);
        interactionButtons = new[] { Hidden("EnterBuilding", buttonObject), Hidden("EnterGunStore", buttonObject), Hidden("EnterDanceBar", buttonObject),
            Hidden("MiddleFinger", buttonObject), Hidden("TimeBomb", buttonObject), Hidden("Dance", buttonObject) };
        // The range [..3] gives a new array of the first three buttons, the building, gun store
        // and dance bar entries, while the other three go to their own fields by index.
        interactiveButton = Add<InteractiveButton>(buttonObject, "m_ButtonRotate", Obj("Rotate", buttonObject).transform,
            "m_ButtonRotateSpeed", 90f, "m_SubInteractiveButtons", interactionButtons[..3], "m_VehicleMiddleFinger", interactionButtons[3],
            "m_VehicleTimeBomb", interactionButtons[4], "m_DanceBar", interactionButtons[5]);
        canvas.AddComponent<FloatCaller>();

        var store = Hidden("GunStoreScreen", canvas);
        // One slot per gun, so this must run after the player's weapons are added; seven guns make
        // Slot0 to Slot6.
        var slots = new WeaponUI[player.weaponList.Count];
        for (int i = 0; i < slots.Length; i++)
            slots[i] = Slot("Slot" + i, store);
        notEnoughCash = Hidden("NotEnoughCash", store);
        // The purchase slot is built like the others and then hidden, while the list slots stay
        // active.
        gunPurchaseUI = Slot("GunPurchase", store);
        gunPurchaseUI.gameObject.SetActive(false);
        gunStore = Add<GunStore>(store, "m_CashText", Label("Cash", store, true), "m_WeaponUI", slots, "m_NotEnoughCash", notEnoughCash,
            "m_NotEnoughCashAudio", new AudioClip("NotEnoughCash"), "m_GunGodsRay", Obj("GunGodsRay", store).transform,
            "m_GunPurchaseUI", gunPurchaseUI, "m_CashGodsRay", Obj("CashGodsRay", store).transform, "m_GodsRaySpeed", 45f);

        var entry = Hidden("DanceBarEntry", canvas);
        // The entry popup stays active, the not-enough popup starts hidden, and the entry fee is
        // 100.
        danceBarEntry = Add<DanceBarEntryUI>(entry, "m_EntryPopUp", entryPopUp = Obj("EntryPopUp", entry),
            "m_NotEnoughPopUp", notEnoughPopUp = Hidden("NotEnoughPopUp", entry), "m_Entryfee", 100);
        // The IAP screen receives the purchase success component made earlier in this method.
        iapScreen = Add<IAPScreen>(Hidden("IAPScreen", canvas), "m_PurchaseSuccess", purchaseSuccess);
    }

    private void BuildBuildings()
    {
        gunStoreBuilding = Building("GunStore", InteractionButtonType.GunStore, new Vector3(-200, 0, 0));
        danceBar = Building("DanceBar", InteractionButtonType.DanceBar, new Vector3(200, 0, 0));
        // Only the dance bar building is stored on the player.
        Set(player, "m_DanceBar", danceBar);
    }

    private void BuildWorld()
    {
        ocean = Obj("Ocean", null, typeof(MeshRenderer)).AddComponent<Ocean>();
        // A small ragdoll of body, spine, head and arm, each with a Rigidbody set to mass 2, and a
        // joint on every part except the root.
        var officer = Obj("PoliceOfficer", null, typeof(Rigidbody));
        var spine = Obj("Spine", officer, typeof(Rigidbody), typeof(CharacterJoint));
        var head = Obj("Head", spine, typeof(Rigidbody), typeof(CharacterJoint));
        foreach (var body in new[] { officer, spine, head, Obj("Arm", spine, typeof(Rigidbody), typeof(CharacterJoint)) })
            body.GetComponent<Rigidbody>().mass = 2;
        ragdoll = officer.AddComponent<RagdollConfigurator>();
        siren = Obj("Siren", officer).AddComponent<Rotator>();
        // The siren child is given a rotation vector of 90 on the y axis.
        siren.rotationVector = new Vector3(0, 90, 0);
    }

    private void BuildMissions(GameObject debrisPrefab)
    {
        story = Mission<GenericSimpleStoryMission>("StoryMission", 1, new Vector3(0, 0, 100));
        linkedStory = Mission<GenericSimpleStoryMission>("StoryMissionPart2", 2, new Vector3(0, 0, 120));
        // Mission enables every mission it makes, so the second part has to be disabled
        // afterwards; the first part then links to it.
        linkedStory.missionEnabled = false;
        story.linkedMission = linkedStory;
        buyWeapon = Mission<GenericBuyWeapon>("BuyWeaponMission", 3, new Vector3(100, 0, 100));
        buyWeapon.m_UnlockRandomWeapon = true;

        var container = Obj("BlastTargets", null);
        for (int i = 0; i < 3; i++)
            blastTargets.Add(Add<BlastObj>(Obj("TargetCar" + i, container, typeof(Rigidbody)), "m_DamagedObj", debrisPrefab.transform));
        blast = Mission<GenericBlastObject>("BlastMission", 4, new Vector3(-100, 0, 100), "m_BlastContainer", container.transform);

        drive = Mission<GenericDriveSomethingMission>("DriveMission", 5, new Vector3(100, 0, -100));
        drive.weCanUseACar = true;
        drive.timeDrivingBeforeFinishing = 5;
        getCash = Mission<GenericGetCashMission>("GetCashMission", 6, new Vector3(-100, 0, -100));
        killPeople = Mission<GenericKillPeopleMission>("KillPeopleMission", 7, new Vector3(150, 0, 0));
        killPeople.peopleTarget = 2;

        contact = Mission<GenericMetContactFindObjectMission>("ContactMission", 8, new Vector3(-150, 0, 50));
        // The contact stands 200 units past its mission, with an indicator child and a trigger
        // that points back at the contact mission.
        var contactGo = Obj("Contact", null, typeof(BoxCollider));
        contactGo.transform.position = new Vector3(-150, 0, 250);
        contactObject = Add<GenericObject>(contactGo, "indicator", Obj("ContactIndicator", contactGo));
        Add<MissionTrigger>(contactGo, "m_Contact", contact);
        contact.contactOrMoneyObject = contactObject;

        // The parking spot is hidden, with a collider and a trigger that has no fields set; the
        // park mission receives it with the parked car.
        parkingSpot = Hidden("ParkingSpot", null);
        parkingSpot.transform.position = new Vector3(250, 0, -250);
        parkingSpot.AddComponent<BoxCollider>();
        parkingSpot.AddComponent<MissionTrigger>();
        park = Mission<GenericParkVehicle>("ParkMission", 9, new Vector3(250, 0, -150), "m_VehicleType", GenericControllable.cControllableType.car,
            "m_ParkingSpot", parkingSpot, "m_ObjToEnable", parkedCar.transform);

        deliveryPlace = Obj("DeliveryPlace", null);
        deliveryPlace.transform.position = new Vector3(0, 5, 700);
        deliver = Mission<GenericProvideFoodMission>("DeliveryMission", 10, new Vector3(-50, 0, 380));
        deliver.vehicleToStole = deliveryVan;
        deliver.FoodProvidingPlace = deliveryPlace;
        steal = Mission<GenericStoleAVehicleMission>("StealMission", 11, new Vector3(-50, 0, -380));
        steal.vehicleToStole = sportsCar;

        bombTarget = Obj("BombTarget", null).AddComponent<BlastObj>();
        bombTarget.transform.position = new Vector3(-400, 0, 0);
        timeBomb = Mission<GenericTimeBombBlastMission>("TimeBombMission", 12, new Vector3(-350, 0, 0), "m_BlastObj", bombTarget);
        // Spawn points and base positions use the same values: for i = 0 and 1 the enemies stand
        // on x -420 at z 0 and 10.
        for (int i = 0; i < 2; i++)
        {
            bombEnemies.Add(Ped("BombEnemy" + i, Pedestrian.cVisualType.gangster, new Vector3(-420, 0, 10 * i)));
            timeBomb.enemyList.Add(bombEnemies[i]);
            timeBomb.enemyListBasePosition.Add(new Vector3(-420, 0, 10 * i));
        }
        bombCrowd = Ped("BombCrowd", Pedestrian.cVisualType.civilian, new Vector3(-410, 0, 30));
        timeBomb.crowdList.Add(bombCrowd);
        timeBomb.crowdListBasePosition.Add(new Vector3(-410, 0, 30));
        // The mission puts the count in front of the many-enemies text, so two enemies read "2
        // enemies left", which is why that text begins with a space.
        Texts(timeBomb, "1 enemy left", " enemies left");

        target = Ped("Target", Pedestrian.cVisualType.gangster, new Vector3(400, 0, -400));
        var killTimelineObject = Hidden("KillTimeline", null);
        // The kill timeline lasts 3 seconds and sits on a hidden object that the mission receives
        // together with its director.
        killTimeline = Timeline(killTimelineObject, 3);
        killAndCutscene = Mission<MissionKillAndCutScene>("KillAndCutsceneMission", 13, new Vector3(380, 0, -380),
            "m_TimelineGameObject", killTimelineObject, "m_PlayableDirector", killTimeline);
        killAndCutscene.enemyList.Add(target);
        killAndCutscene.enemyListBasePosition.Add(new Vector3(400, 0, -400));
        Texts(killAndCutscene, "Kill the target", " targets left");

        cutscenePoint = Hidden("CutscenePoint", null);
        cutscenePoint.transform.position = new Vector3(-300, 0, -300);
        var first = Hidden("CutsceneTimeline", null);
        var second = Hidden("CutsceneTimeline2", null);
        cutsceneTimeline = Timeline(first, 2);
        cutsceneTimeline2 = Timeline(second, 2);
        // Two hidden timelines of 2 seconds each go to the cutscene mission, which is also set to
        // be time based with a value of 60.
        cutscene = Mission<MissionCutscene>("CutsceneMission", 14, new Vector3(-280, 0, -280), "m_MissionPoint", cutscenePoint,
            "m_TimelineGameObject", first, "m_PlayableDirector", cutsceneTimeline, "m_TimelineGameObject2", second,
            "m_PlayableDirector2", cutsceneTimeline2, "m_IsTimeBased", true, "m_Time", 60f);

        pickPoint = Hidden("PickPoint", null).transform;
        pickPoint.position = new Vector3(500, 0, 0);
        dropPoint = Hidden("DropPoint", null).transform;
        dropPoint.position = new Vector3(500, 0, 300);
        dropPed = Mission<MissionDropPed>("DropPedMission", 15, new Vector3(480, 0, 0), "m_PickPoint", pickPoint, "m_DropPoint", dropPoint,
            "controllableType", GenericControllable.cControllableType.car);
        // The friend is a child of the drop mission's object and stands next to the pick point;
        // the mission gets its PedFriend through Set.
        var friend = Obj("PedFriend", dropPed.gameObject, typeof(Animator), typeof(Rigidbody), typeof(CapsuleCollider));
        friend.transform.position = new Vector3(505, 0, 5);
        pedFriend = friend.AddComponent<PedFriend>();
        Set(dropPed, "m_PedFriend", pedFriend);

        // Sets a kill limit of 2, the info message, and police and gangsters as the two ped types.
        killPeds = Mission<MissionKillPeds>("KillPedsMission", 16, new Vector3(0, 0, -150), "m_MaxKills", 2,
            "m_InfoMessage", "Police and gangsters killed:", "m_PedType1", Pedestrian.cVisualType.police,
            "m_PedType2", Pedestrian.cVisualType.gangster);

        timelinePoint = Hidden("TimelinePoint", null);
        timelinePoint.transform.position = new Vector3(0, 0, 600);
        timelinePoint.AddComponent<BoxCollider>();
        timelinePoint.AddComponent<MissionTrigger>();
        // Its trigger point is hidden with a collider and a trigger, and the mission receives the
        // point's transform.
        timeline = Mission<MissionTimeline>("TimelineMission", 17, new Vector3(0, 0, 550), "m_MissionPoint", timelinePoint.transform);
        // A plain GenericMission whose type is set to PurchaseWeapon.
        buyAGun = Mission<GenericMission>("BuyAGunMission", 18, new Vector3(-200, 0, 50), "m_MissionType", MissionType.PurchaseWeapon);
    }

    /// <summary>
    /// Every mission object gets a mesh renderer, a box collider and a MissionBase child, then its
    /// component with the field pairs. The index, enabled flag and one description and summary line
    /// are set after those pairs, so they override any given in fields. Appending to missions fixes
    /// the mission's place in the manager's array.
    /// </summary>
    private T Mission<T>(string name, int index, Vector3 position, params object[] fields) where T : GenericMission
    {
        var go = Obj(name, null, typeof(MeshRenderer), typeof(BoxCollider));
        go.transform.position = position;
        Obj("MissionBase", go);
        var mission = Add<T>(go, fields);
        mission.index = index;
        mission.missionEnabled = true;
        mission.descriptionTextList.Add(name + ": do the job.");
        mission.summaryTextList.Add(name + " done.");
        missions.Add(mission);
        return mission;
    }

    /// <summary>
    /// Sets the message the assassin mission shows for one enemy left, and the one it shows after
    /// the count for several.
    /// </summary>
    private static void Texts(GenericAssassinMission mission, string one, string many)
    {
        mission.informationTextForOneEnemy = one;
        mission.informationTextForMultipleEnemy = many;
    }

    /// <summary>
    /// Adds a director and sets its duration in seconds.
    /// </summary>
    private static PlayableDirector Timeline(GameObject go, double seconds)
    {
        var director = go.AddComponent<PlayableDirector>();
        director.duration = seconds;
        return director;
    }

    /// <summary>
    /// Every pedestrian gets a capsule collider and a hidden Icon child; the assassin mission
    /// switches that icon on and off, so it must be set.
    /// </summary>
    private Pedestrian Ped(string name, Pedestrian.cVisualType kind, Vector3 position)
    {
        var go = Obj(name, null, typeof(CapsuleCollider));
        go.transform.position = position;
        var ped = go.AddComponent<Pedestrian>();
        ped.controllableType = GenericControllable.cControllableType.pedestrian;
        ped.visualType = kind;
        ped.icon = Hidden("Icon", go);
        return ped;
    }

    /// <summary>
    /// A vehicle gets a rigidbody, a box collider, a CarUser and a hidden indicator. Its passenger
    /// points are children, so their positions are relative to the vehicle: the handle 1.5 units to
    /// the side and the seat at (0.5, 0.5, 0).
    /// </summary>
    private GenericVehicle Vehicle(string name, GenericControllable.cControllableType type, Vector3 position)
    {
        var go = Obj(name, null, typeof(Rigidbody), typeof(BoxCollider), typeof(CarUser));
        go.transform.position = position;
        var vehicle = Add<GenericVehicle>(go, "indicator", Hidden("Indicator", go));
        vehicle.controllableType = type;
        vehicle.passengerHandle = Obj("PassengerHandle", go).transform;
        vehicle.passengerHandle.localPosition = new Vector3(1.5f, 0, 0);
        vehicle.passengerDoor = Obj("PassengerDoor", go).transform;
        vehicle.passengerSit = Obj("PassengerSit", go).transform;
        vehicle.passengerSit.localPosition = new Vector3(0.5f, 0.5f, 0);
        return vehicle;
    }

    /// <summary>
    /// The entry spawn point sits 5 units ahead of the building and the exit spawn point at its
    /// origin, while the interior and the purchase trigger start hidden.
    /// </summary>
    private Building Building(string name, InteractionButtonType type, Vector3 position)
    {
        var go = Obj(name, null);
        go.transform.position = position;
        var enter = Obj("EnterSpawnPoint", go).transform;
        enter.localPosition = new Vector3(0, 0, 5);
        return Add<Building>(go, "m_BuildingType", type, "m_BuildingModel", Hidden("Interior", go), "m_EnterSpawnPoint", enter,
            "m_ExitSpawnPoint", Obj("ExitSpawnPoint", go).transform, "m_PurchaseTrigger", Hidden("PurchaseTrigger", go));
    }

    /// <summary>
    /// Builds one gun slot from three active labels, two sliders and an image holding a new sprite.
    /// </summary>
    private static WeaponUI Slot(string name, GameObject parent)
    {
        var go = Obj(name, parent);
        var slot = go.AddComponent<WeaponUI>();
        slot.gunName = Label("Name", go, true);
        slot.gunPrice = Label("Price", go, true);
        slot.buyText = Label("Buy", go, true);
        slot.damageSlider = Obj("Damage", go).AddComponent<Slider>();
        slot.accuracySlider = Obj("Accuracy", go).AddComponent<Slider>();
        slot.gunImage = Obj("Image", go).AddComponent<Image>();
        slot.gunImage.sprite = new Sprite();
        return slot;
    }

    /// <summary>
    /// The object is switched on or off before the Text is added, so hidden labels still get their
    /// component.
    /// </summary>
    private static Text Label(string name, GameObject parent, bool active)
    {
        var go = Obj(name, parent);
        go.SetActive(active);
        return go.AddComponent<Text>();
    }

    private static GameObject Hidden(string name, GameObject parent)
    {
        var go = Obj(name, parent);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// A null or destroyed parent counts as false for a Unity object, so the new object then stays
    /// at the root. Components are added in the order given.
    /// </summary>
    private static GameObject Obj(string name, GameObject parent = null, params System.Type[] components)
    {
        var go = new GameObject(name);
        if (parent)
            go.transform.SetParent(parent.transform);
        foreach (var type in components)
            go.AddComponent(type);
        return go;
    }

    /// <summary>
    /// Adds a component with its inspector values: pairs of field name and value.
    /// </summary>
    private static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        var component = go.AddComponent<T>();
        Set(component, fields);
        return component;
    }

    /// <summary>
    /// Reads the fields as name and value pairs: even indexes must be strings or the cast throws,
    /// and an odd count throws on the last name because it has no value.
    /// </summary>
    private static void Set(object target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
            Host.Set(target, (string)fields[i], fields[i + 1]);
    }
}
