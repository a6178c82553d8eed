/*
 * Holds the game's settings and player progress in static fields. The first BESetting to wake
 * loads them from PlayerPrefs, and they are written back by Save, which also runs when the
 * component is destroyed. Awake builds Gold, then calls Load, then IncreaseSessions, and the order
 * matters: on a fresh install Load calls Save, which reads Gold, and the session counters must be
 * bumped on top of the loaded values. Several setters write their own key to PlayerPrefs at once
 * instead of waiting for Save. There are also scene lookups against the Scene class and a helper
 * that pushes a UI rect back onto the screen.
 */
using UnityEngine;
using System;

namespace BE
{
    public class BESetting : MonoBehaviour {
	
		public static int MusicVolume = 100;
		public static int SoundVolume = 100;
		
		/* Gameplay Settings */
		public const int NumberOfMachines = 4;
		public const int MaxLines = 20;
		/// <summary>
		/// Only Load sets this, and only when no saved data exists. It is never written to
		/// PlayerPrefs, so it is true just for the run that created the save.
		/// </summary>
		public static bool isFirstRun = false;
		public static bool hasRedeemedWelcomeBonus = false;
		public static int StageRunCount = 0;
		
		/* Device Settings */
		public static int ShowInstruction = 100;
		
		/* Ad Settings */
		public static bool InterstitialAdsEnabled = true;
		public static int InterstitialSpinsRate = 15;
		
		/// <summary>
		/// Set by the first BESetting to run Awake. ChangeGoldDeltaSaveUpdate calls through it, so
		/// a BESetting must have woken before that is used.
		/// </summary>
		public static BESetting instance = null;
		public static BENumber Gold;
		/// <summary>
		/// Kept as a long but saved as its decimal string, since PlayerPrefs only has int, float
		/// and string setters. Load parses it back with Convert.ToInt64.
		/// </summary>
		public static long Experience;
		public static string currentScene = null;
		
		public static int HowManySessionsMade = 0;
		public static int SpinsCount = 0;
		public static bool isAllWorldsUnlocked = false;
		public static bool hasConnectedToFBBefore;

		/* Rate Us Stats */
        public static int RATEUS_SessionsSinceLastPopUp = 0;
        /// <summary>
        /// Persisted under the key RATEUS_LastVersionReviewed, not under its own name.
        /// </summary>
        public static string RATEUS_LastVersionRated = "0";

        /* Push Notification Stats */
        public static bool hasRequestedForPushNotification = false;
        public static bool pushNotificationEnabled = true;

        /* Menu Settings */
        public static bool isShopOpen = false;
        public static bool shouldSetShareButton = true;

        #region daily goals data
        public static int DG_Status = 0;
        public static string DG_Deadline = string.Empty;
        /// <summary>
        /// Starts at -1 rather than 0. The defaults here only last until Load reads a save.
        /// </summary>
        public static int DG_World = -1;
        public static int DG_Type = 0;
        public static int DG_Goal = 0;
        public static int DG_Progress = 0;
        public static int DG_Reward = 0;
        #endregion daily goals data

        #region Game Settings
        public static string GameName = "Sizzling Summer Hot Slots";

        /* Used for the share function */
        public static string GameOnlineImage = "http://sk.uploads.im/slVIN.png";
        public static string GameBranchIOURL = "https://app-link.example/";
        public static string FBCB_Game_ID = "3";
        public static string heyzapKey = "YOUR_HEYZAP_KEY";

        /* OneSignal Setup */
        public static string oneSignalAppIDiOS = "YOUR_ONESIGNAL_IOS_APP_ID";
        public static string oneSignalAppIDAndroid = "YOUR_ONESIGNAL_ANDROID_APP_ID";

        public static string AppsFlyerKey = "YOUR_APPSFLYER_KEY";
        public static string AppleID = "YOUR_APPLE_APP_ID";

        public static string privacyPolicy = "http://www.studio.example/privacy-policy";

        // GENERIC VALUES FOR CROSS PROMO BASED ON PLATFORM
        public static string defaultCrossPromoiOSURL = "https://itunes.apple.com/app/idYOUR_CROSS_PROMO_APP_ID";
        public static string defaultCrossPromoAndroidURL = "https://play.google.com/store/apps/details?id=com.example.crosspromoslots";
        #endregion Store Settings

        void Awake () {
            // Only the first instance sets itself up. A later one skips loading and session
            // counting, so a session is counted once per process run.
            if (instance == null)
            {
                instance = this;

                // Gold must exist before Load, because both branches of Load touch it: ChangeTo
                // for a returning player, and Save (through Gold.Target) on a fresh install.
                Gold = new BENumber(BENumber.IncType.VALUE, "#,###0", 0, int.MaxValue, 0);

                Load();

                // Runs after Load so the increment lands on the saved count. On a fresh install
                // Save has just written 0, so the first session ends up as 1.
                IncreaseSessions();
			}
		}
		
		// Update is called once per frame
		void Update () {
			// Ticks Gold once a frame. ChangeGoldDeltaSaveUpdate also calls this directly, so Gold
			// is ticked without waiting for the next frame.
			Gold.Update();
		}
		
		void OnDestroy () {
			// Persists every setting when this object is destroyed, which also happens when the
			// application quits.
			Save ();
		}

        #region Global Settings Functions
        public static void Save () {
			PlayerPrefs.SetInt ("MusicVolume", MusicVolume);
			PlayerPrefs.SetInt ("SoundVolume", SoundVolume);
			// Booleans are stored as 1 or 0 because PlayerPrefs has no bool type. Load treats only
			// 1 as true.
			PlayerPrefs.SetInt("HasRedeemedWelcomeBonus", hasRedeemedWelcomeBonus ? 1 : 0);
			PlayerPrefs.SetInt ("StageRunCount", StageRunCount);
			
			PlayerPrefs.SetInt ("ShowInstruction", ShowInstruction);
			// Credit stores Gold.Target(), and Load restores it with Gold.ChangeTo.
			PlayerPrefs.SetInt ("Credit", Gold.Target());
			PlayerPrefs.SetString ("Experience", Experience.ToString());
			PlayerPrefs.SetInt ("IsAllWorldsUnlocked", isAllWorldsUnlocked ? 1 : 0);
            PlayerPrefs.SetInt("ShouldSetShareButton", shouldSetShareButton ? 1 : 0);
            PlayerPrefs.SetInt("HasConnectedToFBBefore", hasConnectedToFBBefore ? 1 : 0);
            PlayerPrefs.SetInt("SessionsMade", HowManySessionsMade);
			// On the next launch Load compares this with Application.version to detect that the
			// app was updated.
			PlayerPrefs.SetString("LastVersionPlayed", Application.version);
			PlayerPrefs.SetString("RATEUS_LastVersionReviewed", RATEUS_LastVersionRated);
            PlayerPrefs.SetInt("RATEUS_SessionsSinceLastPopUp", RATEUS_SessionsSinceLastPopUp);
            PlayerPrefs.SetInt("hasRequestedForPushNotification", hasRequestedForPushNotification ? 1 : 0);
            PlayerPrefs.SetInt("pushNotificationEnabled", pushNotificationEnabled ? 1 : 0);

            PlayerPrefs.SetInt("DG_Status", DG_Status);
            PlayerPrefs.SetString("DG_Deadline", DG_Deadline);
            PlayerPrefs.SetInt("DG_World", DG_World);
            PlayerPrefs.SetInt("DG_Type", DG_Type);
            PlayerPrefs.SetInt("DG_Goal", DG_Goal);
            PlayerPrefs.SetInt("DG_Progress", DG_Progress);
            PlayerPrefs.SetInt("DG_Reward", DG_Reward);
		}

		public static void Load () {
			// MusicVolume marks an existing save. If it is missing, none of the other keys are
			// read and the current defaults are saved instead.
			if (PlayerPrefs.HasKey ("MusicVolume")) {
				// After an update, or with a save that lacks LastVersionPlayed, the stored rate-us
				// session counter is zeroed. Doing this before the reads below means the
				// RATEUS_SessionsSinceLastPopUp read picks up that 0.
				if (!PlayerPrefs.HasKey ("LastVersionPlayed") || Application.version != PlayerPrefs.GetString ("LastVersionPlayed")) {
					ResetRateUsCounts();
				}
				
				MusicVolume = PlayerPrefs.GetInt ("MusicVolume");
				SoundVolume = PlayerPrefs.GetInt ("SoundVolume");
				hasRedeemedWelcomeBonus = PlayerPrefs.GetInt("HasRedeemedWelcomeBonus") == 1 ? true : false;
				StageRunCount = PlayerPrefs.GetInt ("StageRunCount");
				ShowInstruction = PlayerPrefs.GetInt ("ShowInstruction");
				Experience = Convert.ToInt64(PlayerPrefs.GetString ("Experience"));
				isAllWorldsUnlocked = PlayerPrefs.GetInt ("IsAllWorldsUnlocked") == 1 ? true : false;
                shouldSetShareButton = PlayerPrefs.GetInt("ShouldSetShareButton") == 1 ? true : false;
                hasConnectedToFBBefore = PlayerPrefs.GetInt("HasConnectedToFBBefore") == 1 ? true : false;
                HowManySessionsMade = PlayerPrefs.GetInt("SessionsMade");
				RATEUS_SessionsSinceLastPopUp = PlayerPrefs.GetInt("RATEUS_SessionsSinceLastPopUp");
				RATEUS_LastVersionRated = PlayerPrefs.GetString("RATEUS_LastVersionReviewed");
                hasRequestedForPushNotification = PlayerPrefs.GetInt("hasRequestedForPushNotification") == 1 ? true : false;
                pushNotificationEnabled = PlayerPrefs.GetInt("pushNotificationEnabled") == 1 ? true : false;

                DG_Deadline = PlayerPrefs.GetString("DG_Deadline");
                DG_World = PlayerPrefs.GetInt("DG_World");
                DG_Type = PlayerPrefs.GetInt("DG_Type");
                DG_Goal = PlayerPrefs.GetInt("DG_Goal");
                DG_Progress = PlayerPrefs.GetInt("DG_Progress");
                DG_Reward = PlayerPrefs.GetInt("DG_Reward");
                DG_Status = PlayerPrefs.GetInt("DG_Status");

				Gold.ChangeTo(PlayerPrefs.GetInt ("Credit"));
			}
			else {
				// On a fresh install, writing the current defaults creates the MusicVolume key, so
				// the next launch takes the loading branch.
				Save();

				isFirstRun = true;
			}
		}

		public static void IncreaseSessions () {
			// Each counter is written straight to PlayerPrefs, so the count sticks even if Save
			// never runs.
			HowManySessionsMade++;
			PlayerPrefs.SetInt("SessionsMade", HowManySessionsMade);

			RATEUS_SessionsSinceLastPopUp++;
			PlayerPrefs.SetInt("RATEUS_SessionsSinceLastPopUp", RATEUS_SessionsSinceLastPopUp);
		}
		
		public static void ResetRateUsCounts () {
			RATEUS_SessionsSinceLastPopUp = 0;
			PlayerPrefs.SetInt("RATEUS_SessionsSinceLastPopUp", RATEUS_SessionsSinceLastPopUp);
		}

        /// <summary>
        /// Stores the flag and writes it immediately, as IncreaseSessions does.
        /// </summary>
        public static void ChangeHasConnectedToFBBefore(bool hasConnectedBefore) {
            hasConnectedToFBBefore = hasConnectedBefore;
            PlayerPrefs.SetInt("HasConnectedToFBBefore", hasConnectedToFBBefore ? 1 : 0);
        }
		#endregion Global Settings Function
		
		#region Store Functions
		/* Credits related */
        public static void ChangeGoldDeltaSaveUpdate(int target) {
            // Gold.ChangeDelta receives the argument. The new target is then written to Credit at
            // once, and Gold is ticked through instance, which must already be set.
            Gold.ChangeDelta(target);
            PlayerPrefs.SetInt ("Credit", Gold.Target());

            instance.Update ();
        }


		#endregion Store Functions

		#region Slot Setting Functions
		public static bool IsInSlotScene () {
			// Any current scene other than Scene.Lobby counts as a slot scene. The name is not
			// checked against Scene.Machines.
			return currentScene != Scene.Lobby;
		}
		
		public static int GetCurrentMachineNumber () {
			// Array.IndexOf returns -1 when the name is not in Scene.Machines, so the lobby or an
			// unknown scene gives 0. Machines are numbered from 1, so the first entry gives 1.
			return Array.IndexOf (Scene.Machines, currentScene) + 1;
		}
		#endregion Slot Setting Functions

        #region Push Notification Functions
        public static void RequestedPushNotifications () {
            hasRequestedForPushNotification = true;
            // Recorded at once so the request is remembered even if Save never runs later.
            PlayerPrefs.SetInt("hasRequestedForPushNotification", 1);
        }
        #endregion Push Notification Functions

        #region Misc
        //makes sure ui element is inside the screen.
        public bool MakeUIInsideScreen(Transform tr) {
            Vector3[] corners = new Vector3[4];
            // Fills in the four world-space corners of the RectTransform. Below they are compared
            // with Screen.width and Screen.height, that is, as pixel positions.
            tr.gameObject.GetComponent<RectTransform>().GetWorldCorners(corners);

            bool action = false;

            Vector3 translate = Vector3.zero;

            foreach (Vector3 corner in corners) {
                // translate.x only grows here, so the corner furthest left decides the push. On an
                // 800-pixel-wide screen, corners at x = -30 and x = 70 give translate.x = 30,
                // which moves the left edge to 0.
                if (corner.x < 0 && translate.x < -corner.x) {
                    translate.x = -(corner.x);
                    action = true;
                }

                // Mirror case on the right: translate.x becomes the most negative shift needed.
                // For example, a corner at x = 820 on an 800-wide screen gives -20.
                if (corner.x > Screen.width && translate.x > Screen.width - corner.x) {
                    translate.x = Screen.width - corner.x;
                    action = true;
                }

                // The same rule for the vertical axis, with y = 0 as the bottom edge of the
                // screen.
                if (corner.y < 0 && translate.y < -corner.y) {
                    translate.y = -(corner.y);
                    action = true;
                }

                if (corner.y > Screen.height && translate.y > Screen.height - corner.y) {
                    translate.y = Screen.height - corner.y;
                    action = true;
                }
            }

            // Every corner is checked first, so an element off two sides is moved back across both.
            if (action) {
                // Applies the shift to the world position and returns true. A false return means
                // the element already fit and was left where it was.
                tr.position += translate;
                return true;
            }

            return false;
        }
        #endregion Misc
    }
}
