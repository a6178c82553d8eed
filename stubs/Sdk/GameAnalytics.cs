// Stand-in for GameAnalytics (an analytics service): prints each event with its values.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAResourceFlowType
	{
		Source,
		Sink
	}

	public enum GAProgressionStatus
	{
		Start,
		Complete,
		Fail
	}

	/// <summary>
	/// Events are only printed, and nothing has to be initialized first, unlike the SDK, which
	/// needs GameAnalytics.Initialize before it sends events.
	/// </summary>
	public static class GameAnalytics
	{
		public static void NewDesignEvent(string eventName, float eventValue)
		{
			Debug.Log("GameAnalytics: design " + eventName + " " + eventValue);
		}

		public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
		{
			Debug.Log("GameAnalytics: resource " + flowType + " " + amount + " " + currency + " " + itemType + " " + itemId);
		}

		public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
		{
			Debug.Log("GameAnalytics: business " + amount + " " + currency + " " + itemType + " " + itemId + " " + cartType);
		}

		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
		{
			Debug.Log("GameAnalytics: progression " + status + " " + progression01 + " " + progression02 + " " + progression03 + " " + score);
		}
	}
}
