/*
 * Drives the lobby scene. Awake resets the popup manager, binds the gold display, refreshes the
 * experience bar and machine locks, and queues the welcome, Facebook and daily-goal prompts.
 * Update turns the Escape key into a quit prompt and shows a cross-promo popup once per run of the
 * app, after a short delay and only when an ad is ready. Machine buttons pass a 1-based machine
 * number, which is checked against the experience-based unlock count; StartMachine then records
 * the chosen machine and loads the slot scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace BE
{
	public class SceneLobby : MonoBehaviour
	{
		public static SceneLobby instance;

		public GameObject prefabSceneItem;
		public RectTransform rtScrollContent;
		public Text textGold;

		public GameObject ExperienceBar;
		public GameObject UpperTitle;

		public GameObject[] Machines;

		public GameObject SpinningCoins;

		public Text Test;

		public static bool BackDisabled;

		private BEExperienceManager ExperienceManager;

		/// <summary>
		/// Both fields are static, so the countdown and the shown flag carry over between lobby
		/// loads. The promo therefore appears at most once per run, after three seconds of lobby
		/// time in total have passed with an ad ready.
		/// </summary>
		private static float displayLobbyAdDelay = 3f;
		private static bool hasDisplayedLobbyPromo = false;

		void Awake ()
		{
			instance = this;
			BEDisplayManager.instance.ResetAll(() => {
				SpinningCoins.SetActive(false);
			}, () => {
				TimedRewards.instance.ForceUpdate();
			});

			Debug.Log("This is session #" + BESetting.HowManySessionsMade);

			Time.timeScale = 1;
			BESetting.Gold.AddUIText(textGold);
			BESetting.currentScene = Scene.Lobby;

			ExperienceManager = ExperienceBar.GetComponent<BEExperienceManager>();
			ExperienceManager.UpdateExperienceBar(BESetting.Experience);

			//enable/disable the according machines
			SetMachinesAvailability();

			//display the welcome popup until the bonus is redeemed
			if (!BESetting.hasRedeemedWelcomeBonus) {
				BEDisplayManager.instance.DisplayLobbyGenericPopUp(LobbyGenericMsgType.WelcomeBonus, DisplayPriority.Medium);
			}

			//refresh the FB picture, or offer to connect on the first run
			if (BESocial.isConnected()) {
				BESocial.UpdateLocalFBPicture();
			} else if (BESetting.isFirstRun) {
				BESocial.PopUpFBConnect (true);
			}

			BEDailyGoal.CheckInLobby();

			UpperTitle.GetComponent<Text>().text = "Welcome to " + BESetting.GameName;

			BEAudioManager.MusicPlay();
		}

		void Update ()
		{
			// BackDisabled swallows Escape for exactly one frame: it is cleared here instead of
			// the quit prompt being opened.
			if (!BackDisabled) {
				if (!BEDisplayManager.instance.IsDisplaying() && Input.GetKeyDown(KeyCode.Escape)) {
					BEDisplayManager.instance.DisplayLobbyGenericPopUp(LobbyGenericMsgType.Quit, DisplayPriority.Low);
				}
			}
			else {
				BackDisabled = false;
			}

			if (!hasDisplayedLobbyPromo) {
				displayLobbyAdDelay -= Time.deltaTime;
				if (displayLobbyAdDelay <= 0 && BEAds.lobbyAdReady) {
					BEDisplayManager.instance.DisplayLobbyGenericPopUp(LobbyGenericMsgType.CrossPromo, DisplayPriority.Low);
					hasDisplayedLobbyPromo = true;
				}
			}
		}
		public void SetMachinesAvailability() {
			// mask is the highest unlocked 0-based machine index. If three machines are unlocked,
			// mask is 2, so machines 0, 1 and 2 lose their lock icon and get white text while
			// later machines get red text; 9999999 unlocks every machine.
			int mask = BESetting.isAllWorldsUnlocked ? 9999999 : BEExperienceManager.GetUnlockedMachines(BESetting.Experience) - 1;
			for (int i=0; i<Machines.Length; i++) {
				GameObject machine = Machines[i];
				foreach(Component component in machine.GetComponentsInChildren(typeof(Component))) {
					if (component.tag == "Lock") {
						component.gameObject.SetActive( i <= mask ? false : true);
					}
					if (component.name == "Info" || component.name == "Name") {
 						component.gameObject.GetComponent<Text>().color = i <= mask ? Color.white : Color.red; 
						if (component.name == "Info") {
 							// GetRequiredLevelForMachine takes a 1-based machine number, hence i +
 							// 1.
 							component.GetComponent<Text>().text = "Level " + BEExperienceManager.GetRequiredLevelForMachine(i + 1) + "+";
						}
					}
				}
			}
		}
		public void QuitGame()
		{
			DailyRewards.instance.SetDailyRewardLocalNotification();
			TimedRewards.instance.SetHourlyRewardLocalNotification();
			Application.Quit();
		}
		public void OnButtonUser()
		{
			BEAudioManager.PlayShortClick();
		}
		public void OnButtonShop()
		{
			BEAudioManager.PlayShortClick();
			BEAnalytics.storeOpen();
			BEDisplayManager.instance.DisplayShop(DisplayPriority.Low);
		}
		public void OnButtonOption()
		{
			BEAudioManager.PlayShortClick();
			BEDisplayManager.instance.DisplayLobbyGenericPopUp(LobbyGenericMsgType.Options, DisplayPriority.Low);
		}
		public void OnButtonPlay()
		{
			BEAudioManager.PlayShortClick();
		}
		public void OnButtonGet()
		{
			BEAudioManager.PlayShortClick();
		}
		public void OnButtonSelected(int value)
		{
			// value is 1-based, so with three machines unlocked, a press with value 4 is ignored.
			if (!BESetting.isAllWorldsUnlocked && BEExperienceManager.GetUnlockedMachines(BESetting.Experience) < value)
				return;
			StartMachine(value);
		}
		public void StartMachine(int value) {
			BEDisplayManager.instance.DisplayLobbyGenericPopUp(LobbyGenericMsgType.Loading, DisplayPriority.Nested);
			BEAudioManager.MusicPause();
			BEAudioManager.PlayShortClick();
			BEAnalytics.leaveScene();
			// Scene.Machines is 0-based, while button values start at 1.
			BESetting.currentScene = Scene.Machines[value - 1];
			SceneManager.LoadScene("SlotGame");
			SceneSlotGame.uiState = 0;
		}

		public void OnButtonWatchAdToPlayMachine(int value) {
			// Only locked machines offer the reward ad; a machine that is already playable returns
			// here.
			if (BESetting.isAllWorldsUnlocked || BEExperienceManager.GetUnlockedMachines(BESetting.Experience) >= value)
				return;
			BEAds.ShowRewardAdForPlayMachine(value);
		}
		
		public void OnFBProfilePictureClick () {
			BESocial.PopUpFBConnect(false);
		}
		public void onAdTest()
		{
			Debug.Log("tapped onAdTest");
			BEAds.Test();
		}

		public void OnFreeGameClick() {
			BEDisplayManager.instance.DisplayLobbyGenericPopUp(LobbyGenericMsgType.CrossPromo, DisplayPriority.Low);
		}
	}
}
