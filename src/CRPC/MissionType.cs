namespace CRPC
{
    /// <summary>
    /// Kind of mission: PurchaseWeapon missions are finished by buying a weapon in the gun store.
    /// </summary>
    public enum MissionType
    {
        Generic,
        PurchaseWeapon
    }
}
