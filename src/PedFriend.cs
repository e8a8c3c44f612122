/*
 * Moves a companion pedestrian into and out of the passenger seat of MainManager's
 * lastRealVehicle, as two per-frame state machines. pedState picks the sequence in Update, and
 * m_PedCarStatus tracks the step within it. Each step waits for the current animator clip to reach
 * normalizedTime 1, then sets the next CarStatus value. While boarding or leaving, the vehicle's
 * drive component is switched off and its body made kinematic, and both are restored at the end.
 * Entry ends at Sit, which is where exit begins, so an exit must follow a finished entry.
 */
using UnityEngine;
using CRPC;

public class PedFriend : MonoBehaviour
{
    private Animator m_Animator;
    private Rigidbody m_Rigidbody;
    private CapsuleCollider m_Collider;

    /// <summary>
    /// Captured in Awake so that leaving the car and Reset can return the ped to its scene parent
    /// and starting pose.
    /// </summary>
    private Transform m_MainParent;
    private Vector3 m_OriginalPosition;
    private Quaternion m_OriginalRotation;

    [HideInInspector]
    public PedState pedState;
    /// <summary>
    /// Starts as Idle, the first member; GetInsideCar begins from Idle and GetOutsideCar ends back
    /// at it.
    /// </summary>
    private PedCarStatus m_PedCarStatus;

    private enum PedCarStatus
    {
        Idle,
        OpenDoor,
        inCar,
        RollDoor,
        Sit,
        OutCar,
        CloseDoor
    }

    /// <summary>
    /// m_TurnSpeed is a per-second Slerp factor toward the handle, and m_MoveSpeed is in units per
    /// second along the ped's forward while walking to the car.
    /// </summary>
    [SerializeField]
    private float m_TurnSpeed = 2f;
    [SerializeField]
    private float m_MoveSpeed = 2f;
    [HideInInspector]
    public float health = 100f;

    void Awake()
    {
        m_Animator = GetComponent<Animator>();
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Collider = GetComponent<CapsuleCollider>();

        m_MainParent = transform.parent;
        m_OriginalPosition = transform.position;
        m_OriginalRotation = transform.rotation;

        pedState = PedState.Idle;
    }

    // Update is called once per frame
    void Update()
    {
        // pedState is public, so setting it to GetInsideCar or GetOutsideCar from outside starts a
        // sequence. Idle and IdleInCar do no work each frame.
        switch (pedState)
        {
            case PedState.Idle:
                break;
            case PedState.GetInsideCar:
                GetInsideCar();
                break;
            case PedState.GetOutsideCar:
                GetOutsideCar();
                break;
            case PedState.IdleInCar:
                break;
        }
    }

    private void GetInsideCar()
    {
        // With no vehicle the sequence pauses this frame and keeps its current step, resuming once
        // a vehicle is set.
        if (MainManager.MAIN_MANAGER.lastRealVehicle == null)
            return;

        switch (m_PedCarStatus)
        {
            case PedCarStatus.Idle:
                // Within 5 units of the passenger handle the ped snaps onto it and starts sitting;
                // farther away it keeps walking.
                if (Vector3.Distance(transform.position, MainManager.MAIN_MANAGER.lastRealVehicle.passengerHandle.position) < 5f)
                {
                    switch (MainManager.MAIN_MANAGER.lastRealVehicle.controllableType)
                    {
                        case GenericControllable.cControllableType.car:
                            // The car path sets CarStatus 1 and restarts the clip at time 0, so
                            // the next normalizedTime checks measure from the start. A motorcycle
                            // sets 2 with no restart.
                            m_Animator.SetFloat("CarStatus", 1f);
                            ForceNormalizeTime();
                            break;
                        case GenericControllable.cControllableType.motorcycle:
                            m_Animator.SetFloat("CarStatus", 2f);
                            break;
                    }
                    m_Animator.SetBool("Move", false);
                    m_Animator.SetTrigger("SitInCar");

                    transform.position = MainManager.MAIN_MANAGER.lastRealVehicle.passengerHandle.position;
                    m_PedCarStatus = PedCarStatus.OpenDoor;

                    // With the collider off and the body kinematic, physics cannot push the ped
                    // while the animation and code place it.
                    m_Collider.enabled = false;
                    m_Rigidbody.isKinematic = true;
                }
                else 
                {
                    switch (MainManager.MAIN_MANAGER.lastRealVehicle.controllableType)
                    {
                        case GenericControllable.cControllableType.car:
                            // Until the ped arrives, the vehicle's drive is switched off and its
                            // body frozen so it stays put. The enabled check makes this happen
                            // once rather than every frame.
                            if (MainManager.MAIN_MANAGER.lastRealVehicle.GetComponent<CarUser>().enabled)
                            {
                                MainManager.MAIN_MANAGER.lastRealVehicle.GetComponent<CarUser>().enabled = false;
                                MainManager.MAIN_MANAGER.lastRealVehicle.GetComponent<Rigidbody>().isKinematic = true;
                            }
                            break;
                        case GenericControllable.cControllableType.motorcycle:
                            if (MainManager.MAIN_MANAGER.lastRealVehicle.GetComponent<BikeUser>().enabled)
                            {
                                MainManager.MAIN_MANAGER.lastRealVehicle.GetComponent<BikeUser>().enabled = false;
                                MainManager.MAIN_MANAGER.lastRealVehicle.GetComponent<Rigidbody>().isKinematic = true;
                            }
                            break;
                    }
                    m_Animator.SetBool("Move", true);
                    // The ped walks along its own forward while turning to face the handle, so its
                    // path curves in; m_MoveSpeed 2 at 60 fps moves about 0.033 units a frame.
                    transform.position += transform.forward * Time.deltaTime * m_MoveSpeed;
                    Quaternion targetRotation = Quaternion.LookRotation(MainManager.MAIN_MANAGER.lastRealVehicle.passengerHandle.position - transform.position);
                    transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * m_TurnSpeed);
                }
                break;
            case PedCarStatus.OpenDoor:
                // normalizedTime counts clip plays, so 1 means the current clip has played through
                // once.
                if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
                {
                    ForceNormalizeTime();
                    switch (MainManager.MAIN_MANAGER.lastRealVehicle.controllableType)
                    {
                        case GenericControllable.cControllableType.car:
                            m_Animator.SetFloat("CarStatus", 2f);
                            break;
                        case GenericControllable.cControllableType.motorcycle:
                            break;
                    }
                    // A motorcycle keeps its CarStatus here and only the step advances.
                    m_PedCarStatus = PedCarStatus.inCar;
                }
                else
                {
                    // Past 60% of the clip the door turns toward -45 degrees about Y at 300
                    // degrees per second; before that it stays as it is.
                    if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.6f)
                    {
                        Quaternion doorTarget = Quaternion.Euler(0f, -45f, 0f);
                        MainManager.MAIN_MANAGER.lastRealVehicle.passengerDoor.localRotation = Quaternion.RotateTowards(MainManager.MAIN_MANAGER.lastRealVehicle.passengerDoor.localRotation, doorTarget, Time.deltaTime * 300f);
                    }
                }
                break;
            case PedCarStatus.inCar:
                if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
                {
                    switch (MainManager.MAIN_MANAGER.lastRealVehicle.controllableType)
                    {
                        case GenericControllable.cControllableType.car:
                            m_Animator.SetFloat("CarStatus", 3f);
                            ForceNormalizeTime();
                            break;
                        case GenericControllable.cControllableType.motorcycle:
                            break;
                    }
                    m_PedCarStatus = PedCarStatus.RollDoor;
                }
                else
                {
                    // After 30% of the clip the ped slides to the seat at 3 units per second and
                    // turns toward its rotation. Before that it only straightens its local
                    // rotation.
                    if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.3f)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, MainManager.MAIN_MANAGER.lastRealVehicle.passengerSit.position, Time.deltaTime * 3f);
                        transform.rotation = Quaternion.RotateTowards(transform.rotation, MainManager.MAIN_MANAGER.lastRealVehicle.passengerSit.rotation, Time.deltaTime * 250f);
                    }
                    else
                    {
                        transform.localRotation = Quaternion.RotateTowards(transform.localRotation, Quaternion.Euler(0f, 0f, 0f), Time.deltaTime * 500f);
                    }
                }
                break;
            case PedCarStatus.RollDoor:
                if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
                {
                    // Boarding finishes here. IdleInCar stops further Update work, and Sit is the
                    // step GetOutsideCar expects to start from.
                    pedState = PedState.IdleInCar;
                    m_PedCarStatus = PedCarStatus.Sit;
                    switch (MainManager.MAIN_MANAGER.lastRealVehicle.controllableType)
                    {
                        case GenericControllable.cControllableType.car:
                            MainManager.MAIN_MANAGER.lastRealVehicle.GetComponent<CarUser>().enabled = true;
                            ForceNormalizeTime();
                            break;
                        case GenericControllable.cControllableType.motorcycle:
                            MainManager.MAIN_MANAGER.lastRealVehicle.GetComponent<BikeUser>().enabled = true;
                            break;
                    }
                    // The vehicle's physics and drive come back on. The ped stays kinematic and is
                    // parented to the seat with zero local offset, so it rides with the vehicle.
                    MainManager.MAIN_MANAGER.lastRealVehicle.GetComponent<Rigidbody>().isKinematic = false;
                    m_Rigidbody.isKinematic = true;

                    transform.SetParent(MainManager.MAIN_MANAGER.lastRealVehicle.passengerSit);
                    transform.localPosition = Vector3.zero;
                    transform.localRotation = Quaternion.identity;
                    // Snaps the door shut in case the rotation below had not reached zero when the
                    // clip ended.
                    MainManager.MAIN_MANAGER.lastRealVehicle.passengerDoor.localRotation = Quaternion.identity;
                    m_Animator.SetFloat("CarStatus", 4f);
                }
                else
                {
                    // From 50% of the clip the door closes at 250 degrees per second.
                    if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.5f)
                    {
                        Quaternion doorTarget = Quaternion.Euler(0f, 0f, 0f);
                        MainManager.MAIN_MANAGER.lastRealVehicle.passengerDoor.localRotation = Quaternion.RotateTowards(MainManager.MAIN_MANAGER.lastRealVehicle.passengerDoor.localRotation, doorTarget, Time.deltaTime * 250f);
                    }
                }
                break;
        }
    }
    private void GetOutsideCar()
    {
        if (MainManager.MAIN_MANAGER.lastRealVehicle == null)
            return;

        switch (m_PedCarStatus)
        {
            case PedCarStatus.Sit:
                // Exit waits for the current clip to play through once before freezing the vehicle
                // and starting the step.
                if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
                {
                    switch (MainManager.MAIN_MANAGER.lastRealVehicle.controllableType)
                    {
                        case GenericControllable.cControllableType.car:
                            if (MainManager.MAIN_MANAGER.lastRealVehicle.GetComponent<CarUser>().enabled)
                            {
                                MainManager.MAIN_MANAGER.lastRealVehicle.GetComponent<CarUser>().enabled = false;
                                MainManager.MAIN_MANAGER.lastRealVehicle.GetComponent<Rigidbody>().isKinematic = true;
                            }
                            ForceNormalizeTime();
                            break;
                        case GenericControllable.cControllableType.motorcycle:
                            if (MainManager.MAIN_MANAGER.lastRealVehicle.GetComponent<BikeUser>().enabled)
                            {
                                MainManager.MAIN_MANAGER.lastRealVehicle.GetComponent<BikeUser>().enabled = false;
                                MainManager.MAIN_MANAGER.lastRealVehicle.GetComponent<Rigidbody>().isKinematic = true;
                            }
                            break;
                    }
                    // CarStatus 5 is set for both vehicle types, but only a car restarts the clip
                    // at time 0.
                    m_Animator.SetFloat("CarStatus", 5f);
                    m_PedCarStatus = PedCarStatus.OutCar;
                }
                break;
            case PedCarStatus.OutCar:
                if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
                {
                    switch (MainManager.MAIN_MANAGER.lastRealVehicle.controllableType)
                    {
                        case GenericControllable.cControllableType.car:
                            m_Animator.SetFloat("CarStatus", 6f);
                            ForceNormalizeTime();
                            break;
                        case GenericControllable.cControllableType.motorcycle:
                            // A motorcycle goes back to CarStatus 1 here, while a car moves on to
                            // 6.
                            m_Animator.SetFloat("CarStatus", 1f);
                            break;
                    }
                    m_PedCarStatus = PedCarStatus.CloseDoor;
                }
                else
                {
                    // After 30% of the clip the ped moves back to the passenger handle. Between
                    // 10% and 30% only the door opens, to -45 degrees.
                    if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.3f)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, MainManager.MAIN_MANAGER.lastRealVehicle.passengerHandle.position, Time.deltaTime * 3);
                        transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.identity, Time.deltaTime * 250f);
                    }
                    else
                    {
                        if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.1f)
                        {
                            Quaternion doorTarget = Quaternion.Euler(0f, -45f, 0f);
                            MainManager.MAIN_MANAGER.lastRealVehicle.passengerDoor.localRotation = Quaternion.RotateTowards(MainManager.MAIN_MANAGER.lastRealVehicle.passengerDoor.localRotation, doorTarget, Time.deltaTime * 250f);
                        }
                    }
                }
                break;
            case PedCarStatus.CloseDoor:
                if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
                {
                    // CarStatus 0 is set, then the vehicle's drive and physics are restored and
                    // the ped rejoins its scene parent with its collider and physics on. Both
                    // state fields return to Idle, so a new GetInsideCar can start.
                    m_Animator.SetFloat("CarStatus", 0f);
                    switch (MainManager.MAIN_MANAGER.lastRealVehicle.controllableType)
                    {
                        case GenericControllable.cControllableType.car:
                            MainManager.MAIN_MANAGER.lastRealVehicle.GetComponent<CarUser>().enabled = true;
                            break;
                        case GenericControllable.cControllableType.motorcycle:
                            MainManager.MAIN_MANAGER.lastRealVehicle.GetComponent<BikeUser>().enabled = true;
                            break;
                    }
                    MainManager.MAIN_MANAGER.lastRealVehicle.GetComponent<Rigidbody>().isKinematic = false;

                    transform.SetParent(m_MainParent);
                    m_Collider.enabled = true;
                    m_Rigidbody.isKinematic = false;
                    m_PedCarStatus = PedCarStatus.Idle;
                    pedState = PedState.Idle;
                }
                else
                {
                    // From 20% of the clip the door turns back toward closed at 250 degrees per
                    // second; unlike on entry, it is not snapped shut at the end.
                    if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.2f)
                    {
                        Quaternion doorTarget = Quaternion.Euler(0f, 0f, 0f);
                        MainManager.MAIN_MANAGER.lastRealVehicle.passengerDoor.localRotation = Quaternion.RotateTowards(MainManager.MAIN_MANAGER.lastRealVehicle.passengerDoor.localRotation, doorTarget, Time.deltaTime * 250f);
                    }
                }
                break;
        }
    }

    private void ForceNormalizeTime()
    {
        // A state hash of 0 replays the current state on layer 0 from normalized time 0, so the
        // following normalizedTime checks start from the beginning.
        m_Animator.Play(0, 0, 0f);
    }

    /// <summary>
    /// Setting pedState to Idle halts both sequences in Update. m_PedCarStatus and the parent stay
    /// unchanged until Reset.
    /// </summary>
    public void Die()
    {
        m_Animator.SetTrigger("Die");
        health = 0f;
        pedState = PedState.Idle;
        m_Collider.enabled = false;
        m_Rigidbody.isKinematic = true;
    }

    /// <summary>
    /// Safe to call before Awake: it returns while the Animator is still unassigned. Rebind clears
    /// all animator parameters, CarStatus included. The ped leaves the seat for its Awake parent, and
    /// a vehicle left frozen by getting in or out (its drive component off) is released.
    /// </summary>
    public void Reset()
    {
        if (m_Animator == null)
            return;
        transform.SetParent(m_MainParent);
        GenericVehicle vehicle = MainManager.MAIN_MANAGER.lastRealVehicle;
        // Picks CarUser for a car and BikeUser for any other type; the Behaviour cast lets both
        // share one variable.
        Behaviour driver = vehicle == null ? null : vehicle.controllableType == GenericControllable.cControllableType.car ? (Behaviour)vehicle.GetComponent<CarUser>() : vehicle.GetComponent<BikeUser>();
        if (driver != null && !driver.enabled)
        {
            driver.enabled = true;
            vehicle.GetComponent<Rigidbody>().isKinematic = false;
        }
        transform.position = m_OriginalPosition;
        transform.rotation = m_OriginalRotation;
        m_Animator.Rebind();
        m_Collider.enabled = true;
        m_Rigidbody.isKinematic = false;
        // Health and both state fields return to their Awake values, so the ped can board again
        // from the start.
        health = 100f;
        pedState = PedState.Idle;
        m_PedCarStatus = PedCarStatus.Idle;
    }
}
