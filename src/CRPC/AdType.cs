namespace CRPC
{
    /// <summary>
    /// The ad network rewarded videos come from.
    /// </summary>
    public enum AdType
    {
        Amazon,
        IronSource
    }
}
