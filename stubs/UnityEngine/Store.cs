// Plain stand-in for the Unity engine's API: the store (billing); every purchase is answered unpaid, only a test's own call changes that.
using System;

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        private static bool paidForTests;

        public static void Purchase(string productId, Action<string, bool> onResult) => onResult?.Invoke(productId, paidForTests);
        public static void RestorePurchases(Action<string[]> onRestored) => onRestored?.Invoke(new string[0]);
        // Only tests call this.
        public static void AnswerPaidForTests(bool paid) => paidForTests = paid;
    }
}
