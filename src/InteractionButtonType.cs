/// <summary>
/// The building a player can enter. InteractiveButton indexes its sub-buttons with value - 1,
/// so None (0) has no sub-button.
/// </summary>
public enum InteractionButtonType
{
    None,
    Building,
    GunStore,
    DanceBar
}
