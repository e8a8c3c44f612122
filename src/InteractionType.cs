/// <summary>
/// The action buttons InteractiveButton shows and hides.
/// </summary>
public enum InteractionType
{
    ShowMiddleFinger,
    PlantTimerBomb,
    Dance
}
