// Stand-in for the app store's billing service (not a real store): it answers unpaid. Only a
// test's own call to AnswerPaidInTests makes it answer paid.
namespace Billing
{
    public static class Store
    {
        static bool answerPaid;

        /// <summary>Asks the store to buy a product: true when it was paid for.</summary>
        public static bool Buy(string productId)
        {
            UnityEngine.Debug.Log("Billing: " + productId + (answerPaid ? " paid" : " not paid"));
            return answerPaid;
        }

        public static void AnswerPaidInTests(bool paid) => answerPaid = paid;
    }
}
