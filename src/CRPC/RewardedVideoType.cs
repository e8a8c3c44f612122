namespace CRPC
{
    /// <summary>
    /// What a rewarded video was watched for.
    /// </summary>
    public enum RewardedVideoType
    {
        MissionOver,
        CashPurchase
    }
}
