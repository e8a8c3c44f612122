/*
 * Provides the base MonoBehaviour for a mission marker. It shows or hides the marker and its
 * indicator, starts the mission when the main pedestrian enters its trigger, and drives a state
 * machine from inactive through the contract, working, finishing and paying states to done. Update
 * handles the automatic states, one per frame, while readingSummary waits for ChangeMissionState.
 * Subclasses plug in through Reset before each working phase, DoWorkingThings on every working
 * frame, and Finish or Fail. Completion and pay are kept in ConfigSaver, and MissionManager holds
 * the currently enabled mission.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CRPC
{
    [System.Serializable]
    public class GenericMission : MonoBehaviour
    {

        [SerializeField] private MissionType m_MissionType;

        /// <summary>
        /// GetWeAreInsideAMission and GetActualMissionWorking treat every state strictly between
        /// inactive and done as a running mission.
        /// </summary>
        private enum MissionState
        {
            inactive = 0,
            initialising = 1,
            showingContract = 2,
            readingSummary = 3,
            working = 4,
            finishing = 5,
            paying = 6,
            done = 7
        }

        /// <summary>
        /// This must be true for the trigger to start the mission and for Update to show the
        /// marker.
        /// </summary>
        public bool missionEnabled;
        [HideInInspector]
        public bool superSimpleMission; //super simple mission is when you don't have to get out of the car to complete it!
        [HideInInspector]
        public bool missionForcedEnabled;
        [HideInInspector]
        public bool alwaysEnabledMission;
        /// <summary>
        /// After paying, a linked mission is initialised with force, so it can start while the
        /// manager still reports a mission working.
        /// </summary>
        [HideInInspector]
        public GenericMission linkedMission;


        public int missionPayment = 500;
        private MissionState missionState;

        /// <summary>
        /// This is the slot in listOfDoneMissions, the analytics id and the source of the indicator
        /// letter. It must name a valid slot before Update or the trigger reads it.
        /// </summary>
        public int index = -1;
        public bool addsOnFinish = true;
        [HideInInspector]
        public bool mainStoryMission = true;
        private bool rendererEnabledAtStarting;
        private float showingContractCounter;
        /// <summary>
        /// Start builds this from summaryTextList. A subclass may overwrite it before calling
        /// Finish, and the finishing step shows whatever it holds.
        /// </summary>
        protected string m_SummaryText;
        [HideInInspector]
        public bool hasIndicator = true;

        [HideInInspector]
        public bool startingTextOn = true;
        [HideInInspector]
        public bool startingSoundOn = true;
        public List<string> descriptionTextList = new List<string>();

        public List<string> summaryTextList = new List<string>();

        public GameObject indicator;

        private Transform MissionBase;

        private GenericSplineFunction splineForVisuals;

        private float counterFinishingAndPaying = 2;


        /// <summary>
        /// The mission description text created from descriptionTextList
        /// </summary>
        private string descriptionText = string.Empty;

        /// <summary>
        /// The video subscription follows the component's enabled state. Deactivating the game
        /// object, as Finish does, also unsubscribes it.
        /// </summary>
        private void OnEnable()
        {
            StreamVideo.OnVideoFinished += OnVideoAdFinished;
        }

        private void OnDisable()
        {
            StreamVideo.OnVideoFinished -= OnVideoAdFinished;
        }


        /// <summary>
        /// The marker needs a Renderer and a child named MissionBase. The subclass hooks run before
        /// the texts are built, and Reset runs last, so a subclass's Reset sees the captured
        /// values.
        /// </summary>
        private void Start()
        {
            splineForVisuals = new GenericSplineFunction();
            splineForVisuals.AddPoint(transform.localScale, false);
            splineForVisuals.AddPoint(transform.localScale * 1.5f, false);
            splineForVisuals.AddPoint(transform.localScale, true);



            // Update restores this initial enabled flag whenever the marker becomes visible again.
            rendererEnabledAtStarting = GetComponent<Renderer>().enabled;


            MissionBase = BasicFunctions.GetTransformInChildsByName(transform, "MissionBase");
            MissionBase.gameObject.SetActive(false);

            LoadGenericSpecifics();
            LoadSpecifics();
            ProcessDescriptionText();
            ProcessSummaryText();
            Reset();
        }

        public GameObject Indicator { get { return indicator; } }
        /// <summary>
        /// The mission description text created from descriptionTextList
        /// </summary>
        public string DescriptionText { get { return descriptionText; } }

        /// <summary>
        /// Each entry gets a trailing newline, so ["Go", "Now"] becomes "Go\nNow\n" and an empty
        /// list gives an empty string.
        /// </summary>
        private void ProcessDescriptionText()
        {
            descriptionText = string.Empty;
            for (int i = 0; i < descriptionTextList.Count; i++)
            {
                descriptionText += (descriptionTextList[i] + "\n"); 
            }
        }

        private void ProcessSummaryText()
        {
            m_SummaryText = string.Empty;
            for (int i = 0; i < summaryTextList.Count; i++)
            {
                m_SummaryText += (summaryTextList[i] + "\n");
            }
        }

        protected virtual void LoadGenericSpecifics()
        {

        }

        protected virtual void LoadSpecifics()
        {

        }

        public virtual void ContactTriggerReached()
        {

        }

        /// <summary>
        /// Only a collider whose game object is named exactly MainPedestrian or Crocodrile starts
        /// the mission.
        /// </summary>
        private void OnTriggerEnter(Collider col)
        {
            if (col.name == "MainPedestrian" || col.name == "Crocodrile")
            {
                if (missionEnabled)
                {
                    InitialiseMissionIfIsPossible(false);
                }
            }
        }

        /// <summary>
        /// The mission starts only if it is not done, is inactive and a MissionManager exists.
        /// Without force it also waits until no mission is running. It registers itself with the
        /// manager and leaves the rest of the start to Update.
        /// </summary>
        private void InitialiseMissionIfIsPossible(bool force)
        {
            if (ConfigSaver.CONFIG_SAVER.parameters.listOfDoneMissions[index] == 0)
            {
                if (missionState == MissionState.inactive)
                {
                    if (MissionManager.MISSION_MANAGER)
                    {
                        if (!MissionManager.MISSION_MANAGER.GetActualMissionWorking() || force)
                        {
                            MissionManager.MISSION_MANAGER.SetActualEnabledMission(this);
                            missionState = MissionState.initialising;
                        }
                    }
                }
            }
        }

        //Mission is to do when is in the inactive mode
        public bool GetToDoMission()
        {
            return (missionState == MissionState.inactive);
        }

        public bool GetWeAreShowingContract()
        {
            return (missionState == MissionState.showingContract);
        }

        //Different that GetToDoMission, If mission is finished it will return false; 
        public bool GetWeAreInsideAMission()
        {
            return (missionState != MissionState.inactive && missionState != MissionState.done);
        }

        /// <summary>
        /// Subclasses clear their own state here. It runs at Start, whenever working begins and on
        /// Fail.
        /// </summary>
        public virtual void Reset()
        {

        }

        /// <summary>
        /// The indicator instance is parented under a shared "_MISSIONS_INDICATORS" container. Its
        /// letter counts from index 1, so index 1 gives "A" and 3 gives "C".
        /// </summary>
        public void LoadIndicator(GameObject indicatorPrefab)
        {
            indicator = Instantiate(indicatorPrefab);

            var indicatorContainer = BasicFunctions.CreateContainerIfNotExists("_MISSIONS_INDICATORS");
            indicator.transform.parent = indicatorContainer.transform;

            var indicatorText = indicator.GetComponent<TextMesh>();
            if (indicatorText)
            {
                indicatorText.GetComponent<Renderer>().material.color = Color.yellow;
                indicatorText.text = ((char)('A' + index - 1)).ToString();


                indicatorText.fontStyle = FontStyle.Bold;
                indicatorText.color = Color.blue;
            }

        }

        /// <summary>
        /// This goes from showingContract straight to working, skipping readingSummary, and unlike
        /// ChangeMissionState it does not call OnMissionStart. Update moves showingContract on to
        /// readingSummary in one frame, so this only acts before that happens.
        /// </summary>
        public void GoToWorkingState()
        {
            if (missionState == MissionState.showingContract)
            {
                if(startingTextOn && InputManager.INPUT_MANAGER)
                {
                    InputManager.INPUT_MANAGER.ShowGenericInformation("MISSION STARTED!", 2.0f);
                }

                Reset();
                missionState = MissionState.working;
            }
        }



        /// <summary>
        /// GetActualMissionWorking used to know if there a mission mission working.
        /// </summary>
        public bool GetActualMissionWorking()
        {
            return (missionState != MissionState.inactive && missionState != MissionState.done);
        }

        /// <summary>
        /// Unlike Fail, this does not check the current state. It sets finishing and deactivates
        /// the game object, then shows a rewarded video if IronSource has one ready and otherwise
        /// sends an in-house ad request.
        /// </summary>
        public void Finish()
        {

            UIManager.Instance.Mission.PlayMissionInfoAnimation(true);

            counterFinishingAndPaying = 2.0f;
            missionState = MissionState.finishing;
            gameObject.SetActive(false);


            if (IronSource.Agent.isRewardedVideoAvailable())
            {
                IronSource.Agent.showRewardedVideo();
            }else
            {
                SolveDor.Ad.InHouseAd.Instance.SendAdRequest();
            }
        }

        /// <summary>
        /// This only acts while working. It announces the failure, resets subclass state and
        /// returns to inactive so the marker can be offered again. A second call in the same frame
        /// does nothing.
        /// </summary>
        public virtual void Fail()
        {
            if (missionState == MissionState.working)
            {
                InputManager.INPUT_MANAGER.ShowGenericInformation("MISSION FAILED!", 4.0f);
                UIManager.Instance.Mission.PlayMissionInfoAnimation(true);
                Reset();
                missionState = MissionState.inactive;
            }

        }

        private void Update()
        {
            //Before everything, we check if the mission is visible to the player
            if (indicator)
            {
                // The marker is shown only when it has an indicator, is inactive, is not done and
                // is enabled, and no other mission is running. Otherwise it is hidden and the
                // indicator is parked at TOO_FAR_POSITION's x and z.
                if (hasIndicator && missionState == MissionState.inactive && ConfigSaver.CONFIG_SAVER.parameters.listOfDoneMissions[index] == 0)
                {
                    if (MissionManager.MISSION_MANAGER && !MissionManager.MISSION_MANAGER.GetActualMissionWorking() && missionEnabled)
                    {
                        GetComponent<Renderer>().enabled = rendererEnabledAtStarting;
                        GetComponent<Collider>().enabled = true;
                        MissionBase.gameObject.SetActive(true);
                        indicator.gameObject.SetActive(true);


                        //Now, as we are visible in this method we call a function to make the indicator "follow" the player
                        if (indicator)
                        {
                            if (MainManager.MAIN_MANAGER)
                            {
                                var mainCharTransform = MainManager.MAIN_MANAGER.mainCharacter.transform;

                                //Lest make the lowest y != to check correctly only for the XZ
                                Vector3 xzPosition = mainCharTransform.position;
                                xzPosition.y = transform.position.y;
                                // Within 170 units on the XZ plane the indicator sits over the
                                // mission. Farther away it is placed 170 units from the character
                                // toward the mission, so a mission 300 units east at equal height
                                // puts it 170 units east.
                                if (Vector3.Distance(transform.position, xzPosition) < 170.0f)
                                {
                                    Vector3 indicatorPosition = transform.position;
                                    indicatorPosition.y = indicator.transform.position.y;
                                    indicator.transform.position = indicatorPosition;
                                }
                                else
                                {
                                    var direction = (transform.position - mainCharTransform.position).normalized;
                                    var setPosition = mainCharTransform.position + (170.0f * direction);
                                    setPosition.y = indicator.transform.position.y;
                                    indicator.transform.position = setPosition;
                                }
                            }
                        }
                    }
                    else if (indicator.transform.position != BasicDefines.TOO_FAR_POSITION)
                    {
                        GetComponent<Renderer>().enabled = false;
                        GetComponent<Collider>().enabled = false;
                        MissionBase.gameObject.SetActive(false);


                        indicator.transform.position = new Vector3(BasicDefines.TOO_FAR_POSITION.x, indicator.transform.position.y, BasicDefines.TOO_FAR_POSITION.z);
                        indicator.gameObject.SetActive(false);
                    }
                }
                else if (indicator.transform.position != BasicDefines.TOO_FAR_POSITION)
                {
                    GetComponent<Renderer>().enabled = false;
                    GetComponent<Collider>().enabled = false;
                    MissionBase.gameObject.SetActive(false);


                    indicator.transform.position = new Vector3(BasicDefines.TOO_FAR_POSITION.x, indicator.transform.position.y, BasicDefines.TOO_FAR_POSITION.z);
                    indicator.gameObject.SetActive(false);
                }
            }


            switch (missionState)
            {
                case MissionState.inactive:

                    break;
                // This state lasts one frame. The start sound plays only when both the starting
                // sound and starting text are on.
                case MissionState.initialising:
                    showingContractCounter = 2.0f;

                    if (startingSoundOn && startingTextOn)
                    {
                        MissionManager.MISSION_MANAGER.PlayMissionStartedSound();
                    }

                    AnalyticsManager.Instance.OnMissionStarted(index);

                    missionState = MissionState.showingContract;
                    break;
                // Waits in readingSummary until ChangeMissionState is called, which resets the
                // mission and starts the working state.
                case MissionState.showingContract:
                    UIManager.Instance.Mission.MissionStart(descriptionText);
                    missionState = MissionState.readingSummary;
                    break;
                case MissionState.readingSummary:

                    break;
                case MissionState.working:

                    DoWorkingThings();

                    break;
                // Finishing and paying each last a single frame.
                case MissionState.finishing:

                    MissionManager.MISSION_MANAGER.PlayMissionCompletedSound();

                    UIManager.Instance.Mission.MissionCompleted(m_SummaryText);
                    missionState = MissionState.paying;
                    break;
                case MissionState.paying:
                    MissionManager.MISSION_MANAGER.PlayGetMoneySound();
                    // Pay and the done flag are saved together before any linked mission starts.
                    // From then on the done flag keeps the marker hidden and the trigger inert.
                    ConfigSaver.CONFIG_SAVER.parameters.actualTotalCash += missionPayment;
                    ConfigSaver.CONFIG_SAVER.parameters.listOfDoneMissions[index] = 1;
                    SaveMissionProgress();
                    if (linkedMission)
                    {
                        linkedMission.InitialiseMissionIfIsPossible(true);
                    }

                    AnalyticsManager.Instance.OnMissionOver(index);
                    missionState = MissionState.done;
                    break;
                case MissionState.done:
                    // The manager's current mission is cleared only while it is this one, not a
                    // linked mission started in paying.
                    if (MissionManager.MISSION_MANAGER.actualEnabledMission == this)
                        MissionManager.MISSION_MANAGER.actualEnabledMission = null;
                    break;
            }
        }

        public void ChangeMissionState()
        {
            if (missionState == MissionState.readingSummary)
            {
                Reset();
                missionState = MissionState.working;

                OnMissionStart();
            }
        }

        protected virtual void OnMissionStart()
        {
            
        }

        /// <summary>
        /// Subclasses call this first. A dead main pedestrian fails the mission and leaves it
        /// inactive.
        /// </summary>
        protected virtual void DoWorkingThings()
        {
            if (!Pedestrian.MAIN_PEDESTRIAN.GetAlive())
            {
                Fail();

                missionState = MissionState.inactive;
            }
        }

        void OnVideoAdFinished(int cash, RewardedVideoType rewardedVideoType)
        {
            if (rewardedVideoType == RewardedVideoType.MissionOver)
            {
            }
        }

        public void SaveMissionProgress()
        {
            ConfigSaver.CONFIG_SAVER.SaveConfig();
        }

        //Some missions uses this in order to add parameter to it
        public virtual void OnCollision()
        {

        }

        public virtual void OnKill(Pedestrian.cVisualType pedType)
        {

        }

        public MissionType MissionType
        {
            get
            {
                return m_MissionType;
            }
        }
    }
}
