// Stand-in for the billing SDK (PaySdk): every payment request is answered "unpaid" through its callback;
// only a test's own call to PayNextForTest makes the next answer "paid".
using System;

namespace PaySdk
{
    public static class Billing
    {
        static bool payNext;

        /// <summary>For tests only: the next payment request is answered "paid".</summary>
        public static void PayNextForTest()
        {
            payNext = true;
        }

        /// <summary>Asks the player to pay for a pay point (position and level go with the order); onResult gets true when paid.</summary>
        public static void Pay(int payPoint, int position, int levelId, Action<bool> onResult)
        {
            bool paid = payNext;
            payNext = false;
            onResult(paid);
        }
    }
}
