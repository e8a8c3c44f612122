namespace CRPC
{
    /// <summary>
    /// Keeps the count of pedestrians killed since the game started.
    /// </summary>
    public static class PedestrianManager
    {
        public static int KILLED_PEOPLE_SINCE_LAST_RESTART;
    }
}
