// Stand-in for the in-house ad service (plain, written from the game's calls).
using System;

namespace SolveDor.Ad
{
    /// <summary>The in-house ad service. Stand-in: Requests counts the ad requests (each is printed).</summary>
    public class InHouseAd
    {
        public static InHouseAd Instance { get; } = new InHouseAd();

        public int Requests { get; private set; }

        public void SendAdRequest()
        {
            Requests++;
            Console.WriteLine("[InHouseAd] ad request sent");
        }

        internal void Reset() => Requests = 0;
    }
}
