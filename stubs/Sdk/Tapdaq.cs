// Stand-in for Tapdaq (an ad network for native cross-promo ads): its config loads on the next
// frame, and each native ad asked for is available at once with a blank image.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tapdaq
{
	public enum TDNativeAdType
	{
		IMAGE_FULL_AD
	}

	public class TDAdEvent
	{
		public string adType;
		public string tag;
		public string message;
	}

	public class TDNativeAd
	{
		internal string tag;
		public Texture2D texture;

		public void LoadTexture(Action<TDNativeAd> onLoaded)
		{
			texture = new Texture2D(64, 64);
			if (onLoaded != null)
				onLoaded(this);
		}
	}

	public static class TDCallbacks
	{
		public static event Action<string> TapdaqConfigLoaded;
		public static event Action<TDAdEvent> AdAvailable;

		internal static void ConfigLoaded(string message)
		{
			if (TapdaqConfigLoaded != null)
				TapdaqConfigLoaded(message);
		}

		internal static void Available(TDAdEvent e)
		{
			if (AdAvailable != null)
				AdAvailable(e);
		}
	}

	public static class AdManager
	{
		static Dictionary<string, TDNativeAd> ads = new Dictionary<string, TDNativeAd>();

		/// <summary>
		/// The config arrives on the next frame, so handlers added right after Init hear it.
		/// </summary>
		public static void Init()
		{
			Debug.Log("Tapdaq: init");
			Player.Later(() => TDCallbacks.ConfigLoaded("config loaded"));
		}

		public static void LoadNativeAdvertForTag(string tag, TDNativeAdType type)
		{
			ads[tag] = new TDNativeAd { tag = tag };
			TDCallbacks.Available(new TDAdEvent { adType = type.ToString(), tag = tag, message = "loaded" });
		}

		/// <summary>
		/// The ad loaded for that tag, or null if none was.
		/// </summary>
		public static TDNativeAd GetNativeAd(TDNativeAdType type, string tag)
		{
			TDNativeAd ad;
			ads.TryGetValue(tag, out ad);
			return ad;
		}

		public static void SendNativeImpression(TDNativeAd ad)
		{
			Debug.Log("Tapdaq: impression of " + ad.tag);
		}

		public static void SendNativeClick(TDNativeAd ad)
		{
			Debug.Log("Tapdaq: click on " + ad.tag);
		}
	}
}
