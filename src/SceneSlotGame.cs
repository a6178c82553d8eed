/*
 * Controls the slot-machine scene around its SlotGame instance. Buttons set lines and bet, and
 * StartSpin launches a spin and locks the UI. The slot then calls back through OnReelStop,
 * OnSpinEnd, OnSplashShow, OnSplashHide and OnSplashEnd as the reels stop and pending splashes
 * play. SplashCount entries are set here for the daily goal and level up, and cleared by
 * SlotSplashHide or by the coin-trail callback. Update keeps auto and free spins going, lets any
 * input end the win-line display and blinks the double button. OnSplashEnd returns uiState to
 * idle, which re-enables Escape.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace BE
{
	public class SceneSlotGame : MonoBehaviour
	{
		public static SceneSlotGame instance = null;

		public SlotGame Slot;
		public Text textLine;
		public Text textBet;
		public Text textTotalBet;
		public Text textGold;
		public Text textInfo;
		public Text textTotalWin;
		public GameObject CoinsTrailStartOnWin;

		public Button btnBuy;
		public Button btnMenu;
		public Button btnBackToLobby;
		public Button btnPayTable;
		public Button btnMaxLine;
		public Button btnLines;
		public Button btnBet;
		public Button btnDouble;
		public Button btnSpin;
		public Button btnFreeSpin;
		public Toggle toggleAutoSpin;

		public GameObject FreeSpinBackground;

		/// <summary>
		/// 0 means idle, 1 that a spin runs, from StartSpin to OnSplashEnd; Escape only returns to
		/// the lobby while idle. Reset by the lobby before loading this scene and again in Start.
		/// </summary>
		public static int uiState = 0;
		public static BENumber Win;
		private float btnDoubleDeltaTime = 0;
		private bool areCoinsTrailing = false;

		//If disabled = true -> dont activate the lobby back feature
		public static bool BackDisabled = false;

		void Awake()
		{
			instance = this;
		}
		void Start()
		{
			BEDisplayManager.instance.ResetAll(null,null);
			SkinHandler.instance.UpdateBackground();
			SkinHandler.instance.UpdateFreeSpinsBackground();
			SkinHandler.instance.UpdateSounds();


			BESetting.Gold.AddUIText(textGold);

			// Win ranges from 0 to int.MaxValue, is formatted with thousands separators, and has
			// its display advanced each frame by Update.
			Win = new BENumber(BENumber.IncType.VALUE, "#,###0", 0, int.MaxValue, 0);
			Win.AddUIText(textTotalWin);
			Win.ChangeTo(0);

			uiState = 0;
			UpdateUI();
			btnDouble.gameObject.SetActive(false);
			FreeSpinBackground.gameObject.SetActive(false);
			textInfo.text = string.Empty;

			// Each machine opens with all lines active and the highest bet that the player's
			// experience allows.
			MaxBet();

			BEAnimatedTrail.instance.InitExperience();

			BEAudioManager.SoundPlay(SlotsSoundsFX.SlotStart);
			// Music is started and then paused; StartSpin fades it in and OnSpinEnd fades it out.
			BEAudioManager.MusicPlay();
			BEAudioManager.MusicPause();
		}
		void Update()
		{
			if (!BackDisabled) {
				if (uiState == 0 && Input.GetKeyDown(KeyCode.Escape)) {
					BackToLobby();
				}
			}
			else {
				Debug.Log("Lobby backdisable is true");
				BackDisabled = false;
			}

			Win.Update();
			// A free-spin round keeps spinning even with auto spin off, while plain auto spin
			// waits for the coin trail to land. Spinable gates both, so a spin starts only when
			// the slot allows it.
			if ((toggleAutoSpin.isOn && !areCoinsTrailing) || Slot.gameResult.InFreeSpin())
			{
				if (Slot.Spinable()) {
					StartSpin();
				}
			}

			if (Slot.IsInLinesShow())
			{
				// Any touch or key press cuts the win-line display short.
				if(Input.touchCount > 0 || Input.anyKeyDown)
					Slot.EndLinesSplash();
			}

			if(btnDouble.gameObject.activeSelf)
			{
				// The timer runs in one-second cycles: DoubleOn shows for the first half,
				// DoubleOff for the second, then the timer goes back to 0.
				btnDoubleDeltaTime += Time.deltaTime;

				if(btnDoubleDeltaTime <= 0.5f)
				{
					btnDouble.transform.Find("DoubleOn").gameObject.SetActive(true);
					btnDouble.transform.Find("DoubleOff").gameObject.SetActive(false);
				}
				else
				{
					btnDouble.transform.Find("DoubleOn").gameObject.SetActive(false);
					btnDouble.transform.Find("DoubleOff").gameObject.SetActive(true);
				}

				if(btnDoubleDeltaTime > 1f)
				{
					btnDoubleDeltaTime = 0;
				}
			}
		}
		public void OnButtonShop()
		{
			BEAudioManager.PlayShortClick();
			BEDisplayManager.instance.DisplayShop(DisplayPriority.Low);
			BEAnalytics.storeOpen();
		}
		public void OnButtonOption()
		{
			BEAudioManager.PlayShortClick();
			BEDisplayManager.instance.DisplaySlotGenericPopUp(SlotGenericMsgType.Options, SlotWinType.None, DisplayPriority.Low);
		}
		public void OnButtonPayTable()
		{
			BEAudioManager.SoundPlay(SlotsSoundsFX.ButtonClick);
			BEDisplayManager.instance.DisplayPayTable(Slot, DisplayPriority.Low);
		}
		public void OnButtonMaxLine()
		{
			BEAudioManager.SoundPlay(SlotsSoundsFX.ButtonClick);
			Slot.LineSet(Slot.Lines.Count);
			UpdateUI();
		}
		public void OnButtonMaxBet()
		{
			BEAudioManager.SoundPlay(SlotsSoundsFX.ButtonClick);
			MaxBet();
		}
		void MaxBet() {
			Slot.LineSet(Slot.Lines.Count);
			Slot.BetSet(BEExperienceManager.GetMaxBetIndexPerLine(BESetting.Experience));
			UpdateUI();
		}
		public void OnButtonLines()
		{
			BEAudioManager.SoundPlay(SlotsSoundsFX.ButtonClick);
			Slot.LineSet(Slot.Line + 1);
			UpdateUI();
		}
		public void OnButtonBet()
		{
			int maxIndex = BEExperienceManager.GetMaxBetIndexPerLine(BESetting.Experience);
			int newIndex = Slot.Bet + 1;
			// The bet index wraps: with a max index of 3, pressing at index 3 goes back to 0.
			if (newIndex > maxIndex) {
				newIndex = 0;
			}

			BEAudioManager.SoundPlay(SlotsSoundsFX.ButtonClick);
			Slot.BetSet(newIndex);
			UpdateUI();
		}
		public void OnButtonDouble()
		{
			BEAudioManager.SoundPlay(SlotsSoundsFX.ButtonClick);

			BEAnalytics.doubleOpen(Slot.gameResult.GameWin);

			BEDisplayManager.instance.DisplayDON(Slot.gameResult.GameWin, DisplayPriority.Low);
			btnDouble.gameObject.SetActive(false);
		}
		public bool StartSpin(bool isFreeSpin = false)
		{
			// The flag passed is true for every spin except those started as free spins.
			SlotReturnCode value = Slot.Spin(!isFreeSpin);
			if (value == SlotReturnCode.Success)
			{
				uiState = 1;
				// Only spins that run count toward the daily goal, and not those inside a
				// free-spin round; a completed goal queues its splash.
				if (!Slot.gameResult.InFreeSpin() && BEDailyGoal.UpdateSpins(1)) {
					Slot.SplashCount[(int)PopUpMsgType.DailyGoalCompleted] = 1;
				}
				// The experience counted is this spin's total bet.
				IncreaseExperience(Slot.TotalBet);
				ButtonEnable(false);
				btnDouble.gameObject.SetActive(false);
				UpdateUI();
				BEAudioManager.MusicFadeIn();

				if (Slot.gameResult.InFreeSpin()) {
					textInfo.text = "Free Spin " + Slot.gameResult.FreeSpinCount.ToString() + " of " + Slot.gameResult.FreeSpinTotalCount.ToString();
				}
				else { 
					BESetting.SpinsCount++;
					textInfo.text = "Spinning...";
					Debug.Log("This is spin #" + BESetting.SpinsCount);
				}
			}
			else if(value == SlotReturnCode.InSpin)
			{
				UISGMessage.Show("Error", "The Machine is spinning now", MsgType.Ok, null);
			}
			else if (value == SlotReturnCode.NoGold) 
			{
				// Auto spin is switched off so that Update does not retry the spin every frame
				// without gold.
				toggleAutoSpin.isOn = false;
				BEDisplayManager.instance.DisplaySlotGenericPopUp(SlotGenericMsgType.NotEnoughCoins, SlotWinType.None, DisplayPriority.Low);
			}

			// Any other return code shows nothing and returns false.
			return SlotReturnCode.Success == value;
		}
		public void OnButtonSpin()
		{
			BEAudioManager.SoundPlay(SlotsSoundsFX.ButtonClick);
			if (StartSpin()) {
				BEAnalytics.spinPressed(Slot.TotalBet);
			}
		}
		public void OnButtonFreeSpin() {
			BEAnalytics.freeSpinClicked(Slot.TotalBet);
			BEAudioManager.SoundPlay(SlotsSoundsFX.ButtonClick);
			BEAds.ShowRewardAdForFreeSpin();
		}
		public void IncreaseExperience(int delta) {
			// BESetting.Experience is not changed here; the new total is only used to detect a
			// level change, which queues the level-up splash.
			long currentExperience = BESetting.Experience + delta;
			
			BEAnimatedTrail.instance.PlayStarsTrailAnim(delta, btnSpin.gameObject, null);

			// The comparison is between the balance before and after adding the bet.
			if(BEExperienceManager.HasLevelChanged(currentExperience - delta, currentExperience))
			{
				Slot.SplashCount[(int)PopUpMsgType.LevelUp] = 1;
			}
		}
		public void AutoSpinToggled(bool value)
		{
			BEAudioManager.SoundPlay(SlotsSoundsFX.ButtonClick);
			// Auto spin kept the buttons disabled after its last spin; OnSplashEnd gives them back
			// while a spin runs.
			if (!value && uiState == 0 && !btnSpin.interactable)
				ButtonEnable(true);
		}
		public void UpdateUI()
		{
			textLine.text = Slot.Line.ToString();
			textBet.text = Slot.RealBet.ToString("#,###0");
			textTotalBet.text = Slot.TotalBet.ToString("#,###0");
			Win.ChangeTo(Slot.gameResult.GameWin);
		}
		public void ButtonEnable(bool bEnable)
		{
			btnBuy.interactable = bEnable;
			btnMenu.interactable = bEnable;
			btnBackToLobby.interactable = bEnable;
			btnPayTable.interactable = bEnable;
			btnMaxLine.interactable = bEnable;
			btnLines.interactable = bEnable;
			btnBet.interactable = bEnable;
			btnSpin.interactable = bEnable;
			btnFreeSpin.interactable = bEnable;
			// The free-spin button's tween plays while the buttons are enabled and pauses while not.
			DG.Tweening.DOTweenAnimation freeSpinTween = btnFreeSpin.gameObject.GetComponentsInParent<DG.Tweening.DOTweenAnimation>() [0];
			if (bEnable)
				freeSpinTween.DOPlay();
			else
				freeSpinTween.DOPause();
		}

		public void OnDoubleGameEnd(int delta)
		{
			// The doubled or lost amount changes GameWin; only a loss is also taken from gold
			// here.
			Slot.gameResult.GameWin += delta;
			if(delta > 0)
			{
				BEAnalytics.doubleCollected(delta);
				textInfo.text = "Excellent! You won <color=#2BAFE4FF>" + Slot.gameResult.GameWin + "</color> coins!";
			}
			else
			{
				BEAnalytics.doubleLost(Mathf.Abs(delta));
				textInfo.text = "Lost " + Mathf.Abs(delta).ToString("#,###0") + " coins...";
				BESetting.ChangeGoldDeltaSaveUpdate(delta);
			}
		
			Win.ChangeTo(Slot.gameResult.GameWin);
			btnDouble.gameObject.SetActive(false);
		}
		public void OnReelStop(int value)
		{
			// A reel showing the WildFC symbol plays the machine's start sound instead of the stop
			// sound.
			if (Slot.Reels[value].isWildFCExists()) {
				BEAudioManager.SoundPlay(SlotsSoundsFX.SlotStart);
			}
			else
			{
				BEAudioManager.SoundPlay(SlotsSoundsFX.ReelStop);
			}
		}
		public void OnSpinEnd()
		{
			// Message order: line wins first, then a free-spin trigger without a line win,
			// otherwise the consolation text.
			if (Slot.gameResult.Wins.Count != 0)
			{
				textInfo.text = "Won <color=#2BAFE4FF>" + Slot.gameResult.GameWin.ToString("#,###0") + "</color> coins in <color=#2BAFE4FF>" + Slot.gameResult.Wins.Count.ToString() + "</color> lines";
			}
			else if(Slot.gameResult.FreeSpinCount > 0) {
				textInfo.text = "Free spins!";
			}
			else
			{
				textInfo.text = "Better luck next time...";
			}

			UpdateUI();

			BEAudioManager.MusicFadeOut();
		}
		public void OnSplashShow(int value)
		{
			// Splash indices: 0-3 win tiers, 4 coin trail, 5 bonus round, 6-7 free-spin start and
			// end, 8 daily goal, 9 level up, 10 new machine, 11 rate us.
			switch (value)
			{
				case 4:
					areCoinsTrailing = true;
					BEAnimatedTrail.instance.PlayCoinsTrailAnim(  Slot.gameResult.SpinWin,
						CoinsTrailStartOnWin, null, 
						() => {
							areCoinsTrailing = false;
							// The coin trail clears its own splash slot once its coins have
							// landed instead of going through SlotSplashHide.
							SlotGame.instance.SplashCount[4] = 0;
							SlotGame.instance.InSplashShow = false;
						}
					);
					break;
				case 5:
					BEDisplayManager.instance.DisplaySlotGenericPopUp(SlotGenericMsgType.WinSplash, SlotWinType.BonusRound, DisplayPriority.Low);
					break;
				case (int)PopUpMsgType.FreeSpinsStart:
					BEDisplayManager.instance.DisplaySlotGenericPopUp(SlotGenericMsgType.FreeSpinsStart, SlotWinType.None, DisplayPriority.Low);
					FreeSpinBackground.SetActive(true);
					SkinHandler.instance.UpdateFreeSpinsBackground();
					break;
				case (int)PopUpMsgType.FreeSpinsEnd:
					BEDisplayManager.instance.DisplaySlotGenericPopUp(SlotGenericMsgType.FreeSpinsEnd, SlotWinType.None, DisplayPriority.Low);
					FreeSpinBackground.SetActive(false);
					break;
				case (int)PopUpMsgType.DailyGoalCompleted:
					BEDisplayManager.instance.DisplaySlotGenericPopUp(SlotGenericMsgType.DailyGoalCompleted, SlotWinType.None, DisplayPriority.Low);
					break;
				case (int)PopUpMsgType.LevelUp:
					BEDisplayManager.instance.DisplaySlotGenericPopUp(SlotGenericMsgType.LevelUp, SlotWinType.None, DisplayPriority.Low);
					break;
				case (int)PopUpMsgType.NewMachineUnlocked:
					BEDisplayManager.instance.DisplaySlotGenericPopUp(SlotGenericMsgType.NewMachineUnlocked, SlotWinType.None, DisplayPriority.Low);
					break;
				case (int)PopUpMsgType.RateUs:
					BEAnalytics.RateUsAutoPopUp();
					BEDisplayManager.instance.DisplaySlotGenericPopUp(SlotGenericMsgType.RateUs, SlotWinType.None, DisplayPriority.Low);
					break;
				case 0:
					BEDisplayManager.instance.DisplaySlotGenericPopUp(SlotGenericMsgType.WinSplash, SlotWinType.FiveOfAKind, DisplayPriority.Low);
					break;
				case 1:
					BEDisplayManager.instance.DisplaySlotGenericPopUp(SlotGenericMsgType.WinSplash, SlotWinType.BigWin, DisplayPriority.Low);
					break;
				case 2:
					BEDisplayManager.instance.DisplaySlotGenericPopUp(SlotGenericMsgType.WinSplash, SlotWinType.MegaWin, DisplayPriority.Low);
					break;
				case 3:
					BEDisplayManager.instance.DisplaySlotGenericPopUp(SlotGenericMsgType.WinSplash, SlotWinType.SuperMegaWin, DisplayPriority.Low);
					break;
			}
		}
		public void OnSplashHide(int value)
		{
			// A hidden splash frees its slot half a second later through SlotSplashHide.
			StartCoroutine(SlotSplashHide(value, 0.5f));
		}
		public void OnSplashEnd()
		{
			if (Slot.gameResult.InFreeSpin()) {
				textInfo.text = "Free Spin " + Slot.gameResult.FreeSpinCount.ToString() + " of " + Slot.gameResult.FreeSpinTotalCount.ToString();
			}
			else {
				//Interstitial ads
				if (BESetting.InterstitialAdsEnabled && BESetting.SpinsCount % BESetting.InterstitialSpinsRate == 0) {
					toggleAutoSpin.isOn = false;
					BEAds.ShowInterstitialAd();
				}

				// While auto spin stays on, the buttons remain disabled and Update starts the next
				// spin; during free spins they also stay disabled.
				if (!toggleAutoSpin.isOn) {
					if (Slot.gameResult.GameWin > 0) {
						btnDouble.gameObject.SetActive(true);
					}
					else {
						btnDouble.gameObject.SetActive(false);
					}
					ButtonEnable(true);
				}
			}
			uiState = 0;
		}

		public IEnumerator SlotSplashHide(int value, float fDelay)
		{
			// A delay of 0.01 seconds or less skips the wait.
			if(fDelay > 0.01f) {
				yield return new WaitForSeconds(fDelay);
			}

			// Clears the splash's pending flag, advances SplashActive and releases InSplashShow.
			Slot.SplashCount[value] = 0;
			Slot.SplashActive++;
			Slot.InSplashShow = false;
		}

		public void BackToLobby()
		{
			BEAudioManager.MusicStop();

			//play interstitial ad if enabled and random probability
			if (BESetting.InterstitialAdsEnabled && UnityEngine.Random.value < 0.5f) {
				BEAds.ShowInterstitialAd();
			}

			SceneManager.LoadScene("Lobby");
			BEAnalytics.leaveScene();
			// This still runs after LoadScene, because the scene switch takes effect only at the
			// end of the frame.
			BEDisplayManager.instance.ResetAll(null,null);
		}
		public void OnBackToLobby()
		{
			BEAudioManager.SoundPlay(SlotsSoundsFX.ShortClick);
			BackToLobby();
		}
	}
}
