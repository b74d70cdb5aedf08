// Stand-in for the app store's in-app billing, which these machines cannot reach. It answers every
// purchase unpaid. Only a test's own call may make it answer paid: the switch is internal, seen by
// the test assembly alone, and no key, setting or start turns it on.
using System;

namespace Billing
{
	public static class AppStore
	{
		internal static bool answerPaid;

		/// <summary>Asks the store to buy a product; the answer says whether it was paid.</summary>
		public static void Purchase(string productId, Action<bool> onAnswer)
		{
			Console.WriteLine("App store: " + productId + (answerPaid ? " paid" : " not paid"));
			onAnswer(answerPaid);
		}
	}
}
