/*
 * Builds the slot game scene entirely in code and wires it to its scripts. Build makes a settings
 * root and a canvas root, then fills the canvas with the skin art and sounds, the backgrounds, the
 * machine with five reels and a marker template, the labels and buttons, the pay table, double or
 * nothing and two bonus dialogs, and the generic dialogs filed by message type. Buttons and
 * machine events call into the controller or their dialog through lambdas or method groups. Both
 * roots are switched on only at the end.
 */
using DG.Tweening;
using TextFx;
using UnityEngine;
using UnityEngine.UI;
using static BE.SceneBuilder;

namespace BE
{
	/// <summary>
	/// The "SlotGame" scene written in code, in its plainest working form: its objects, the fields
	/// that their components read and their buttons' listeners. The scene's controller is made
	/// last, so the components it uses are awake and the dialogs see the back key first.
	/// </summary>
	public static class SlotGameScene
	{
		public static void Build()
		{
			// This root is switched on before the canvas, so BESetting's Awake has run before the
			// machine and dialogs wake.
			GameObject settings = Root("Settings");
			settings.AddComponent<BESetting>();

			// The controller is made last, so its button listeners find it through this variable.
			SceneSlotGame scene = null;
			GameObject canvas = Root("SlotGame");
			Audio(canvas, typeof(SlotsSoundsFX));

			// The symbol fields match the names SlotGame.Awake gives its symbols. The three
			// treasure pictures match the tags the treasure bonus puts on its boxes.
			SkinHandler skin = Add<SkinHandler>(canvas, "Skin");
			skin.Background = Art("Background");
			skin.Symbol_S1 = Art("Symbol_S1");
			skin.Symbol_S2 = Art("Symbol_S2");
			skin.Symbol_S3 = Art("Symbol_S3");
			skin.Symbol_S4 = Art("Symbol_S4");
			skin.Symbol_A = Art("Symbol_A");
			skin.Symbol_J = Art("Symbol_J");
			skin.Symbol_Q = Art("Symbol_Q");
			skin.Symbol_K = Art("Symbol_K");
			skin.Symbol_Bonus = Art("Symbol_Bonus");
			skin.Symbol_Scatter = Art("Symbol_Scatter");
			skin.Symbol_Wild = Art("Symbol_Wild");
			skin.TreasureClosed = Art("TreasureClosed");
			skin.TreasureOpenEmpty = Art("TreasureOpenEmpty");
			skin.TreasureOpenFull = Art("TreasureOpenFull");
			// There is one start sound and one spin sound for each machine, named after
			// Scene.Machines and stored at that machine's index.
			for (int i = 0; i < BESetting.NumberOfMachines; i++)
			{
				skin.StartSounds[i] = Clip("SlotStart " + Scene.Machines[i]);
				skin.SpinSounds[i] = Clip("Spin " + Scene.Machines[i]);
			}
			Picture(canvas, "Background").tag = "Background";
			// Active at first, so that SkinHandler finds it by its tag when the scene starts.
			GameObject freeSpinBackground = Picture(canvas, "BackgroundFreeSpins").gameObject;
			freeSpinBackground.tag = "BackgroundFreeSpins";

			// SlotGame.Awake fills each reel's strip and copies MarkerPrefab BESetting.MaxLines
			// times, so Reels and MarkerPrefab must be set before that Awake runs.
			SlotGame slot = Add<SlotGame>(canvas, "Machine");
			// Exactly five reels, because every line in SlotGame gives a row for five reels, and
			// Pay reads Slots[n] for each reel n.
			for (int i = 1; i <= 5; i++)
				slot.Reels.Add(Add<Reel>(slot.gameObject, "Reel" + i));
			// The template for the line markers is an Image with a child label named Text.
			// SlotGame parents the copies to the machine and names them Marker1 onward.
			slot.MarkerPrefab = Hidden(canvas, "Marker");
			slot.MarkerPrefab.AddComponent<Image>();
			Label(slot.MarkerPrefab, "Text");
			// OnReelStop passes the index, 0 to 4, of the reel that has just stopped. OnSplashShow
			// passes the SplashCount slot whose splash is due.
			slot.OnReelStop.AddListener(value => scene.OnReelStop(value));
			slot.OnSpinEnd.AddListener(() => scene.OnSpinEnd());
			slot.OnSplashShow.AddListener(value => scene.OnSplashShow(value));
			slot.OnSplashEnd.AddListener(() => scene.OnSplashEnd());

			Text gold = Label(canvas, "Gold");
			GameObject experienceBar = ExperienceBar(canvas);
			Text line = Label(canvas, "Line");
			Text bet = Label(canvas, "BetPerLine");
			Text totalBet = Label(canvas, "TotalBet");
			Text totalWin = Label(canvas, "TotalWin");
			Text info = Label(canvas, "Info");
			GameObject winCoinsStart = Child(canvas, "WinCoinsStart");

			Button shop = Button(canvas, "Shop", "Shop", () => scene.OnButtonShop());
			Button options = Button(canvas, "Options", "Options", () => scene.OnButtonOption());
			Button backToLobby = Button(canvas, "BackToLobby", "Lobby", () => scene.OnBackToLobby());
			Button payTable = Button(canvas, "PayTable", "Pay table", () => scene.OnButtonPayTable());
			Button maxLine = Button(canvas, "MaxLine", "Max lines", () => scene.OnButtonMaxLine());
			Button lines = Button(canvas, "Lines", "Lines", () => scene.OnButtonLines());
			Button betButton = Button(canvas, "Bet", "Bet", () => scene.OnButtonBet());
			Button maxBet = Button(canvas, "MaxBet", "Max bet", () => scene.OnButtonMaxBet());
			Button spin = Button(canvas, "Spin", "Spin", () => scene.OnButtonSpin());
			Toggle autoSpin = Toggle(canvas, "AutoSpin", "Auto spin", value => scene.AutoSpinToggled(value));
			Button doubleButton = Button(canvas, "Double", "Double or nothing", () => scene.OnButtonDouble());
			Child(doubleButton.gameObject, "DoubleOn");
			Child(doubleButton.gameObject, "DoubleOff");
			GameObject freeSpinTween = Child(canvas, "FreeSpinTween");
			freeSpinTween.AddComponent<DOTweenAnimation>();
			Button freeSpin = Button(freeSpinTween, "FreeSpin", "Free spin", () => scene.OnButtonFreeSpin());

			Trail(canvas, gold, experienceBar);

			UISGPayTable payTableDialog = Add<UISGPayTable>(canvas, "PayTableDialog");
			payTableDialog.Pays = Label(payTableDialog.gameObject, "Pays");
			Button(payTableDialog.gameObject, "PayTableClose", "Close", payTableDialog.OnClose);

			UIDoubleGame doubleGame = Add<UIDoubleGame>(canvas, "DoubleGameDialog");
			// This matches UIDoubleGame: a right colour doubles the stake and a right suit
			// quadruples it. Collect runs OnClose, which pays the stake minus the win already
			// paid. For example, a 100 win followed by two right colours gives a stake of 400, and
			// collecting adds 300.
			Label(doubleGame.gameObject, "DoubleRule", "Colour pays x2, suit pays x4");
			doubleGame.StakeText = Label(doubleGame.gameObject, "DoubleStake");
			doubleGame.CardText = Label(doubleGame.gameObject, "DoubleCard");
			// UIDoubleGame counts cards 0 and 1 of Suits, hearts and diamonds, as red.
			Button(doubleGame.gameObject, "Red", "Red", () => doubleGame.OnColour(true));
			Button(doubleGame.gameObject, "Black", "Black", () => doubleGame.OnColour(false));
			for (int i = 0; i < UIDoubleGame.Suits.Length; i++)
			{
				// The copy gives each button its own index. Without it, every lambda would share
				// the loop variable and call OnSuit(4), the value i holds after the loop.
				int suit = i;
				Button(doubleGame.gameObject, UIDoubleGame.Suits[i], UIDoubleGame.Suits[i], () => doubleGame.OnSuit(suit));
			}
			Button(doubleGame.gameObject, "DoubleCollect", "Collect", doubleGame.OnClose);

			// Show tags the boxes TreasureClosed and OnChoose retags them as open. Each box gets
			// an Image to show that treasure art.
			UISGBonus1 treasure = Add<UISGBonus1>(canvas, "TreasureBonusDialog");
			treasure.Prize = Label(treasure.gameObject, "TreasurePrize");
			treasure.Boxes = new Button[3];
			for (int i = 0; i < treasure.Boxes.Length; i++)
			{
				// Copied for the same reason as suit above.
				int box = i;
				treasure.Boxes[i] = Button(treasure.gameObject, "Box" + (i + 1), "Box " + (i + 1), () => treasure.OnChoose(box));
				treasure.Boxes[i].gameObject.AddComponent<Image>();
			}

			// OnSpin disables SpinButton, and only the next Show enables it again. After SpinTime
			// seconds the coin trail pays, and UISGBonus1.End frees bonus splash slot 5 so the
			// machine's splashes go on.
			UISGBonus2 wheel = Add<UISGBonus2>(canvas, "WheelBonusDialog");
			Picture(wheel.gameObject, "Wheel", "Wheel");
			wheel.Prize = Label(wheel.gameObject, "WheelPrize");
			wheel.SpinButton = Button(wheel.gameObject, "SpinWheel", "Spin the wheel", wheel.OnSpin);

			Message(canvas);

			// Each dialog below is stored in SlotDialogs at the index of its SlotGenericMsgType.
			UISGGenericPopUp popUp = Add<UISGGenericPopUp>(canvas, "Dialogs");
			GameObject dialogs = popUp.gameObject;
			GameObject[] slotDialogs = popUp.SlotDialogs;

			slotDialogs[(int)SlotGenericMsgType.Options] = Options(dialogs);

			GameObject levelUpDialog = Hidden(dialogs, "LevelUpDialog");
			LevelUp levelUp = levelUpDialog.AddComponent<LevelUp>();
			Label(levelUpDialog, "LevelUpTitle", "Level up!");
			levelUp.LevelLabel = Label(levelUpDialog, "NewLevel");
			levelUp.MaxBetLabel = Label(levelUpDialog, "NewMaxBet");
			levelUp.BonusLabel = Label(levelUpDialog, "LevelUpBonus", "Bonus:");
			levelUp.BonusCoinsLabel = Label(levelUpDialog, "LevelUpBonusCoins");
			levelUp.CoinsImage = Picture(levelUpDialog, "LevelUpCoins", "Coins");
			levelUp.CollectButton = Button(levelUpDialog, "Collect", "Collect", levelUp.OnCollect).gameObject;
			levelUp.CollectGoldImage = Picture(levelUp.CollectButton, "CollectGold", "Gold").gameObject;
			levelUp.ShareButton = Button(levelUpDialog, "Share", "Share", levelUp.OnShare).gameObject;
			levelUp.ShareMark = Picture(levelUp.ShareButton, "ShareMark", "Check").gameObject;
			levelUp.ShareBonusText = Add<TextFxUGUI>(levelUp.ShareButton, "ShareBonus");
			slotDialogs[(int)SlotGenericMsgType.LevelUp] = levelUpDialog;

			GameObject freeSpinsStartDialog = Hidden(dialogs, "FreeSpinsStartDialog");
			freeSpinsStartDialog.AddComponent<FreeSpinsStart>();
			Label(freeSpinsStartDialog, "FreeSpinsWon");
			slotDialogs[(int)SlotGenericMsgType.FreeSpinsStart] = freeSpinsStartDialog;

			GameObject freeSpinsEndDialog = Hidden(dialogs, "FreeSpinsEndDialog");
			freeSpinsEndDialog.AddComponent<FreeSpinsEnd>();
			Label(freeSpinsEndDialog, "FreeSpinsTotal");
			slotDialogs[(int)SlotGenericMsgType.FreeSpinsEnd] = freeSpinsEndDialog;

			GameObject winDialog = Hidden(dialogs, "WinSplashDialog");
			GenericTimedPopup win = winDialog.AddComponent<GenericTimedPopup>();
			win.textFXObject = Add<TextFxTextMeshProUGUI>(winDialog, "WinSplash");
			// The same TextFx component serves as both the animated text and the message holder.
			win.msgHolder = win.textFXObject;
			win.CoinsFountain = Hidden(winDialog, "CoinsFountain").AddComponent<ParticleSystem>();
			slotDialogs[(int)SlotGenericMsgType.WinSplash] = winDialog;

			slotDialogs[(int)SlotGenericMsgType.RateUs] = RateUs(dialogs);

			GameObject notEnoughCoinsDialog = Hidden(dialogs, "NotEnoughCoinsDialog");
			NotEnoughCoins notEnoughCoins = notEnoughCoinsDialog.AddComponent<NotEnoughCoins>();
			Label(notEnoughCoinsDialog, "NotEnoughCoinsMessage", "Not enough coins!");
			// This button starts with an empty label. AdButtonText keeps the Text found on the
			// returned button's object for NotEnoughCoins.
			notEnoughCoins.AdButtonText = Button(notEnoughCoinsDialog, "WatchAdForCoins", "", notEnoughCoins.onWatchAd).GetComponent<Text>();
			Button(notEnoughCoinsDialog, "BuyCoins", "Buy coins", notEnoughCoins.onBuyCoins);
			Button(notEnoughCoinsDialog, "NotEnoughCoinsClose", "Close", notEnoughCoins.OnClose);
			slotDialogs[(int)SlotGenericMsgType.NotEnoughCoins] = notEnoughCoinsDialog;

			GameObject newMachineDialog = Hidden(dialogs, "NewMachineDialog");
			NewMachineUnlocked newMachine = newMachineDialog.AddComponent<NewMachineUnlocked>();
			Label(newMachineDialog, "NewMachineTitle", "New machine unlocked!");
			newMachine.S1 = Picture(newMachineDialog, "NewMachineS1");
			newMachine.S2 = Picture(newMachineDialog, "NewMachineS2");
			newMachine.S3 = Picture(newMachineDialog, "NewMachineS3");
			newMachine.S4 = Picture(newMachineDialog, "NewMachineS4");
			Button(newMachineDialog, "GoToNewMachine", "Play it now", newMachine.OnGoToNewMachine);
			Button(newMachineDialog, "NewMachineDismiss", "Later", newMachine.OnDismiss);
			slotDialogs[(int)SlotGenericMsgType.NewMachineUnlocked] = newMachineDialog;

			GameObject goalCompletedDialog = Hidden(dialogs, "DailyGoalCompletedDialog");
			goalCompletedDialog.AddComponent<DailyGoalCompleted>();
			Label(goalCompletedDialog, "DailyGoalCompleted");
			slotDialogs[(int)SlotGenericMsgType.DailyGoalCompleted] = goalCompletedDialog;

			Shop(canvas);

			scene = Child(canvas, "SceneSlotGame").AddComponent<SceneSlotGame>();
			// Slot is the machine whose four events the lambdas above route into this controller.
			scene.Slot = slot;
			scene.textLine = line;
			scene.textBet = bet;
			scene.textTotalBet = totalBet;
			scene.textGold = gold;
			scene.textInfo = info;
			scene.textTotalWin = totalWin;
			scene.CoinsTrailStartOnWin = winCoinsStart;
			scene.btnBuy = shop;
			scene.btnMenu = options;
			scene.btnBackToLobby = backToLobby;
			scene.btnPayTable = payTable;
			scene.btnMaxLine = maxLine;
			scene.btnLines = lines;
			scene.btnBet = betButton;
			scene.btnDouble = doubleButton;
			scene.btnSpin = spin;
			scene.btnFreeSpin = freeSpin;
			scene.toggleAutoSpin = autoSpin;
			scene.FreeSpinBackground = freeSpinBackground;

			settings.SetActive(true);
			canvas.SetActive(true);
		}
	}
}
