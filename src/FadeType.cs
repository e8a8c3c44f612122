/// <summary>
/// The direction a FadeInOut fades: in (alpha 0 to 1) or out (1 to 0).
/// </summary>
public enum FadeType
{
    FadeIn,
    FadeOut
}
