namespace CRPC
{
    /// <summary>
    /// The saved progress: cash, a done flag per mission index and an unlocked flag per weapon slot.
    /// </summary>
    [System.Serializable]
    public class ConfigParameters
    {
        public int actualTotalCash;
        public int[] listOfDoneMissions = new int[50];
        public int[] listOfUnlockedWeapons = new int[10];
    }
}
