/*
 * Wraps two ad SDKs for the game: Heyzap for interstitial and rewarded video ads, and Tapdaq for
 * native cross-promotion images shown in the lobby and the quit menu. Init starts both. Every
 * rewarded ad goes through one shared Heyzap display listener, which is rebuilt before each show,
 * so the most recent caller's success and failure actions get the result. That listener also
 * pauses and resumes music around the ad's audio. Tapdaq native ads are requested once the config
 * loads, stored in static fields when the SDK reports them available, and later drawn onto a UI
 * Image and reported as impressions or clicks.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	public sealed class BEAds : MonoBehaviour
	{
        /// <summary>
        /// The single listener registered with Heyzap; each SetRewardAdListener call replaces it,
        /// so only the latest caller's actions run.
        /// </summary>
        private static Heyzap.HZIncentivizedAd.AdDisplayListener RewardAdsListener = null;
        public delegate void Action();
		public static void Init()
		{
            InitHeyzap();
            InitTapdaq();
		}

        #region Heyzap
        public static void InitHeyzap()
		{
            Heyzap.HeyzapAds.Start(BESetting.heyzapKey, Heyzap.HeyzapAds.FLAG_NO_OPTIONS);

            // Both ad types are fetched at start-up so that a later Show call has an ad ready.
            Heyzap.HZIncentivizedAd.Fetch();
            Heyzap.HZInterstitialAd.Fetch();
        }

        public static void Test()
        {
            Heyzap.HeyzapAds.ShowMediationTestSuite();
        }

        public static void ShowInterstitialAd()
        {
            Debug.Log("Displaying interstitial ad");
            Heyzap.HZInterstitialAd.Show();
        }

        private static void ShowRewardAd()
        {
            Heyzap.HZIncentivizedAd.Show();
        }

        /// <summary>
        /// Captured when a listener is built, so music resumes after the ad only if it was playing
        /// before the ad started.
        /// </summary>
        static bool shouldPlayMusic;
        /// <summary>
        /// Must run before ShowRewardAd so the new listener is in place when the ad reports its
        /// states. Heyzap passes each state as a string, and each branch below checks one state
        /// independently.
        /// </summary>
        private static void SetRewardAdListener(BEAds.Action success, BEAds.Action failure = null)
        {
            if(BEAudioManager.MusicIsPlaying())
            {
                shouldPlayMusic = true;
            }
            else
            {
                shouldPlayMusic = false;
            }

            RewardAdsListener = delegate (string adState, string adTag) {
                if (adState.Equals("audio_starting"))
                {
                    if(shouldPlayMusic)
                    {
                        BEAudioManager.MusicPause();
                    }
                }

                if (adState.Equals("audio_finished"))
                {
                    Debug.Log("Reward Ad audio finished");

                    if (shouldPlayMusic)
                    {
                        BEAudioManager.MusicPlay();
                    }
                }

                if (adState.Equals("incentivized_result_complete"))
                {
                    Debug.Log("Reward Ad " + adTag + " completed successfully, running success code if present.");
                    if (success != null)
                    {
                        success();
                    }
                }

                // Failure may be null, in which case an incomplete ad only logs.
                if (adState.Equals("incentivized_result_incomplete"))
                {
                    Debug.Log("Reward Ad " + adTag + " failed, running failure code if present.");
                    if (failure != null)
                    {
                        failure();
                    }
                }
            };

            Heyzap.HZIncentivizedAd.SetDisplayListener(RewardAdsListener);
        }

        public static void ShowRewardAdForFreeSpin()
        {
            SetRewardAdListener(() =>
            {
                // The reward can arrive after the player has left the slot scene; no spin starts
                // in that case.
                if (!BESetting.IsInSlotScene())
                {
                    Debug.Log("Not in slot game... strange :(");
                    return;
                }

                BEAnalytics.freeSpin(SlotGame.instance.TotalBet);

                SceneSlotGame.instance.StartSpin(true);
            }, null);

            ShowRewardAd();
        }

        public static void ShowRewardAdForCoins(BEAds.Action success, BEAds.Action failure = null)
        {
            SetRewardAdListener(success, failure);
            ShowRewardAd();
        }

        public static void ShowRewardAdForPlayMachine(int machine)
        {
            SetRewardAdListener(() =>
            {
                // Clearing the flag means any audio_finished event that follows will not resume
                // the music once the machine starts.
                shouldPlayMusic = false;
                BEAudioManager.MusicPause();
                Debug.Log("Playing machine #" + machine);
                BEAnalytics.watchedAdForOneTimeMachinePlay(machine);
                SceneLobby.instance.StartMachine(machine);
            }, null);

            ShowRewardAd();
        }
        #endregion


        #region Tapdaq
        public static void InitTapdaq()
		{
            Tapdaq.AdManager.Init();

            // The config handler removes itself after its first run, so native ads are requested
            // once. AdAvailable stays subscribed for later events.
            Tapdaq.TDCallbacks.TapdaqConfigLoaded += LoadTapdaqNativeAds;
            Tapdaq.TDCallbacks.AdAvailable += OnTapdaqAdAvailable;
        }

		static void LoadTapdaqNativeAds(string message)
		{
            Debug.Log("TAPDAQ: Config Loaded: " + message);

            Tapdaq.AdManager.LoadNativeAdvertForTag("lobby", Tapdaq.TDNativeAdType.IMAGE_FULL_AD);
            Tapdaq.AdManager.LoadNativeAdvertForTag("quitmenu", Tapdaq.TDNativeAdType.IMAGE_FULL_AD);
            
            // Unsubscribing here keeps later config loads from requesting the same tags again.
            Tapdaq.TDCallbacks.TapdaqConfigLoaded -= LoadTapdaqNativeAds;
        }

        private static Tapdaq.TDNativeAd lobbyAd;
        private static Tapdaq.TDNativeAd quitAd;
        /// <summary>
        /// Set as soon as the lobby ad object is obtained, which can be before its texture has
        /// arrived.
        /// </summary>
        public static bool lobbyAdReady;
        static void OnTapdaqAdAvailable(Tapdaq.TDAdEvent e)
        {
            Debug.Log("TAPDAQ: OnTapdaqAdAvailable: type: " + e.adType + " tag: " + e.tag + " message: " + e.message);
            // Tags other than lobby and quitmenu are ignored.
            if (e.tag == "lobby")
            {
                Debug.Log("TAPDAQ: tag is lobby");
                LoadTapdaqCrossPromo(ref lobbyAd, "lobby");
            }
            else if (e.tag == "quitmenu")
            {
                Debug.Log("TAPDAQ: tag is quitmenu");
                LoadTapdaqCrossPromo(ref quitAd, "quitmenu");
            }
        }

        /// <summary>
        /// The ref parameter lets one method fill either static field. Once a field is non-null it
        /// is never fetched again, so repeated availability events for a tag are ignored.
        /// </summary>
        private static void LoadTapdaqCrossPromo(ref Tapdaq.TDNativeAd ad, string placement)
        {
            if (ad == null)
            {
                Debug.Log("TAPDAQ: " + placement + " is null, getactivead");
                ad = Tapdaq.AdManager.GetNativeAd(Tapdaq.TDNativeAdType.IMAGE_FULL_AD, placement);
                Debug.Log(ad == null ? "TAPDAQ: couldn't get lobby ad" : "TAPDAQ: got lobby ad");

                if (ad != null)
                {
                    // The texture arrives later through this callback; DisplayTapdaqPromo shows
                    // nothing until it has.
                    ad.LoadTexture((adTexture) =>
                    {
                        Debug.Log(adTexture.texture == null ? "TAPDAQ: couldn't load " + placement + " texture" : "TAPDAQ: got " + placement + " texture");
                    });

                    if (placement == "lobby")
                    {
                        lobbyAdReady = true;
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing while the ad or its texture is missing, so it can be called again once the
        /// texture callback has fired. An impression is sent on each successful display.
        /// </summary>
        static void DisplayTapdaqPromo(ref Tapdaq.TDNativeAd ad, GameObject go)
        {
            if (ad != null && ad.texture != null)
            {
                Texture2D creativeImage = ad.texture;
                Debug.Log("TAPDAQ: 1 creativeImage is null? " + (creativeImage == null));
                Image adImage = go.GetComponent<Image>();
                Debug.Log("TAPDAQ: 2 adImage is null? " + (adImage == null));
                // The sprite covers the whole texture and uses a centred pivot (0.5, 0.5).
                adImage.sprite = Sprite.Create(creativeImage, new Rect(0, 0, creativeImage.width, creativeImage.height), new Vector2(.5f, .5f));
                Debug.Log("TAPDAQ: 3");
                Tapdaq.AdManager.SendNativeImpression(ad);
                Debug.Log("TAPDAQ: set sprite + native impression");
            }
        }

        public static void DisplayTapdaqLobbyPromo(GameObject adObject)
        {
            DisplayTapdaqPromo(ref lobbyAd, adObject);
        }

        public static void DisplayTapdaqQuitMenuPromo(GameObject adObject)
        {
            DisplayTapdaqPromo(ref quitAd, adObject);
        }

        /// <summary>
        /// A click is reported to Tapdaq only when a native ad exists; otherwise it falls back to
        /// opening the default cross-promo URL from BESetting.
        /// </summary>
        static void PromoClicked(ref Tapdaq.TDNativeAd ad, string adName)
        {
            if (ad != null)
            {
                Debug.Log("TAPDAQ: sent native click " + adName);
                Tapdaq.AdManager.SendNativeClick(ad);
            }
            else
            {
                Debug.Log("TAPDAQ: no native ad for " + adName);
                Application.OpenURL(BESetting.defaultCrossPromoAndroidURL);
            }
        }

        public static void LobbyPromoClicked()
        {
            PromoClicked(ref lobbyAd, "lobby");
        }

        public static void QuitMenuPromoClicked()
        {
            PromoClicked(ref quitAd, "quitmenu");
        }
        #endregion
    }
}
