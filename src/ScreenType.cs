/// <summary>
/// The screens UIManager can show or hide; each value indexes UIManager's screen list.
/// </summary>
public enum ScreenType
{
    MiniMap,
    FadeBG,
    GameUI,
    PurchaseSuccess
}
