/// <summary>
/// What a passenger pedestrian is doing with the vehicle.
/// </summary>
public enum PedState
{
    Idle,
    GetInsideCar,
    GetOutsideCar,
    IdleInCar
}
