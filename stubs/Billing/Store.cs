// Stand-in for the app store's billing behind StoreManager's purchases. There is no store here:
// every purchase answers unpaid. Only a test's own call to answerPaid can make it pay.
using UnityEngine;

namespace Billing
{
	public static class Store
	{
		static bool _paid;

		/// <summary>For tests only: what the following purchases answer.</summary>
		public static void answerPaid(bool paid) { _paid = paid; }

		public static bool purchase(string productId)
		{
			Debug.Log("billing: " + productId + (_paid ? " paid" : " unpaid"));
			return _paid;
		}
	}
}
