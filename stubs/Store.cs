// Stand-in for the app store's in-app purchases (plain, written from the contract).
using System;
using System.Collections.Generic;

namespace AppStore
{
    /// <summary>
    /// The app store: purchases are answered unpaid unless a test has called the stand-in
    /// SetAnswer(true); Requests keeps the product ids asked for.
    /// </summary>
    public static class Store
    {
        static bool s_Answer;

        public static List<string> Requests { get; } = new List<string>();

        public static void Buy(string productId, Action<bool> onDone)
        {
            Requests.Add(productId);
            Console.WriteLine("[AppStore] buy " + productId + ": " + (s_Answer ? "paid" : "unpaid"));
            onDone(s_Answer);
        }

        public static void SetAnswer(bool paid) => s_Answer = paid;

        internal static void Reset()
        {
            s_Answer = false;
            Requests.Clear();
        }
    }
}
