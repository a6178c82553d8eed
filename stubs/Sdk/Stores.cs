// Stand-in for the app store's billing: prints each purchase request and answers it at once.
using System;
using UnityEngine;

namespace Stores
{
	public static class AppStore
	{
		// Only tests set this, to answer paid; otherwise every purchase is unpaid.
		public static bool AnswerPaid;

		public static void Purchase(string productId, Action<bool> onResult)
		{
			Debug.Log("AppStore: purchase of " + productId + " requested");
			if (onResult != null)
				onResult(AnswerPaid);
		}
	}
}
