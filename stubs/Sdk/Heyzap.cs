// Stand-in for Heyzap (an ad network): prints its calls, and a rewarded ad plays to the end at
// once.
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		public static void Start(string publisherId, int options)
		{
			Debug.Log("Heyzap: started with key " + publisherId);
		}

		public static void ShowMediationTestSuite()
		{
			Debug.Log("Heyzap: mediation test suite");
		}
	}

	public static class HZInterstitialAd
	{
		public static void Fetch()
		{
			Debug.Log("Heyzap: interstitial fetched");
		}

		public static void Show()
		{
			Debug.Log("Heyzap: interstitial shown");
		}
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string state, string tag);

		static AdDisplayListener listener;

		public static void Fetch()
		{
			Debug.Log("Heyzap: incentivized ad fetched");
		}

		public static void SetDisplayListener(AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		/// <summary>
		/// The ad is watched to the end at once: the listener hears its audio start and finish,
		/// then a complete result.
		/// </summary>
		public static void Show()
		{
			Debug.Log("Heyzap: incentivized ad shown");
			AdDisplayListener heard = listener;
			if (heard == null)
				return;
			heard("audio_starting", "default");
			heard("audio_finished", "default");
			heard("incentivized_result_complete", "default");
		}
	}
}
