/*
 * Builds the lobby as three inactive roots: "DisplayManager" (BESetting and BEDisplayManager),
 * "GameManager" (made only while GameManager.instance is null) and the "Lobby" canvas. The canvas
 * holds the sound, labels, machine buttons, trail, message box, the dialogs under
 * UISGGenericPopUp, and the shop. Every button listener is a lambda that reads the lobby variable
 * when clicked, not when built. That variable is filled at the end, after the controller is made
 * and given its fields, and then the roots are switched on.
 */
using UnityEngine;
using UnityEngine.UI;
using static BE.SceneBuilder;

namespace BE
{
	/// <summary>
	/// The "Lobby" scene written in code, in its plainest working form: its objects, the fields
	/// that their components read and their buttons' listeners. Roots are activated in the order
	/// made, and the lobby's controller is made last, so the components it uses are awake.
	/// </summary>
	public static class LobbyScene
	{
		public static void Build()
		{
			// BEDisplayManager keeps its object across scenes, and BESetting with it, so that only
			// the first BESetting of a run loads the settings and counts the session.
			GameObject display = Root("DisplayManager");
			display.AddComponent<BESetting>();
			display.AddComponent<BEDisplayManager>();

			GameObject game = null;
			// On a later build GameManager.instance is already set, so game stays null and the
			// activation at the end skips it.
			if (GameManager.instance == null)
			{
				game = Root("GameManager");
				game.AddComponent<GameManager>();
				game.AddComponent<BEAnalytics>();
				game.AddComponent<BESocial>();
				game.AddComponent<BENotifications>();
			}

			// The controller is made last, so its button listeners find it through this variable.
			SceneLobby lobby = null;
			GameObject canvas = Root("Lobby");
			// The lobby's music, missing art, is a blank placeholder.
			Audio(canvas, typeof(LobbySoundsFX)).AudioSourceBGM.clip = Clip("Lobby music");
			Text title = Label(canvas, "Title");
			Text gold = Label(canvas, "Gold");
			GameObject experienceBar = ExperienceBar(canvas);
			Image picture = Picture(canvas, "FBProfilePicture");
			picture.tag = "FBProfilePicture";
			picture.gameObject.AddComponent<Button>().onClick.AddListener(() => lobby.OnFBProfilePictureClick());

			GameObject[] machines = new GameObject[BESetting.NumberOfMachines];
			for (int i = 0; i < machines.Length; i++)
			{
				// A copy made inside the loop gives each listener its own number; capturing i
				// would make every button see the loop's final value. Machine 1 pairs with
				// Scene.Machines[0].
				int machine = i + 1;
				Button select = Add<Button>(canvas, Scene.Machines[i]);
				select.onClick.AddListener(() => lobby.OnButtonSelected(machine));
				select.gameObject.AddComponent<Image>().sprite = Blank("MachineFrame");
				Picture(select.gameObject, "Picture", Scene.Machines[i]);
				Label(select.gameObject, "Name", "Machine " + machine);
				Label(select.gameObject, "Info");
				Image locked = Picture(select.gameObject, "Lock", "Lock");
				locked.tag = "Lock";
				// The watch-ad button sits under the Lock picture, which is tagged "Lock".
				Button(locked.gameObject, "WatchAd" + machine, "Watch an ad to play", () => lobby.OnButtonWatchAdToPlayMachine(machine));
				machines[i] = select.gameObject;
			}

			Button(canvas, "Shop", "Shop", () => lobby.OnButtonShop());
			Button(canvas, "Options", "Options", () => lobby.OnButtonOption());
			Button(canvas, "FreeGame", "Free game", () => lobby.OnFreeGameClick());
			GameObject spinningCoins = Picture(canvas, "SpinningCoins", "SpinningCoins").gameObject;
			Add<DailyRewards>(canvas, "DailyRewards");
			TimedRewards timed = Add<TimedRewards>(canvas, "TimedRewards");
			// Button adds a Text with an empty label to the claim button's object, and that same
			// Text is used as the timer display.
			timed.ClaimButton = Button(timed.gameObject, "HourlyBonus", "", timed.OnClaim);
			timed.TimerText = timed.ClaimButton.GetComponent<Text>();
			Trail(canvas, gold, experienceBar);
			Message(canvas);

			UISGGenericPopUp popUp = Add<UISGGenericPopUp>(canvas, "Dialogs");
			GameObject dialogs = popUp.gameObject;
			// Each dialog below is stored in this array at the index of its LobbyGenericMsgType.
			GameObject[] lobbyDialogs = popUp.LobbyDialogs;

			GameObject quitDialog = Hidden(dialogs, "QuitDialog");
			Quit quit = quitDialog.AddComponent<Quit>();
			Label(quitDialog, "QuitQuestion", "Do you want to quit?");
			quit.ad = Picture(quitDialog, "QuitAd").gameObject;
			quit.ad.AddComponent<Button>().onClick.AddListener(quit.OnClickAd);
			Button(quitDialog, "QuitGame", "Quit", () => lobby.QuitGame());
			Button(quitDialog, "QuitClose", "Keep playing", quit.OnClose);
			lobbyDialogs[(int)LobbyGenericMsgType.Quit] = quitDialog;

			lobbyDialogs[(int)LobbyGenericMsgType.Options] = Options(dialogs);

			GameObject facebookDialog = Hidden(dialogs, "FacebookDialog");
			FacebookConnect facebook = facebookDialog.AddComponent<FacebookConnect>();
			Label(facebookDialog, "FacebookOffer", "Connect to Facebook for bonus coins!");
			facebook.ConnectButton = Button(facebookDialog, "FBConnect", "Connect", facebook.onConnect);
			Button(facebookDialog, "FBCancel", "Not now", facebook.OnCancel);
			lobbyDialogs[(int)LobbyGenericMsgType.FacebookLogin] = facebookDialog;

			lobbyDialogs[(int)LobbyGenericMsgType.RateUs] = RateUs(dialogs);

			GameObject dailyBonusDialog = Hidden(dialogs, "DailyBonusDialog");
			DailyBonus dailyBonus = dailyBonusDialog.AddComponent<DailyBonus>();
			// Both components share the dialog's object. DailyRewardsInterface fills BonusText in
			// OnEnable, so the amount is shown only when the hidden dialog is opened. BonusText is
			// set just below, before that can happen.
			dailyBonus.DailyRewardInterfaceScript = dailyBonusDialog.AddComponent<DailyRewardsInterface>();
			Label(dailyBonusDialog, "DailyBonusTitle", "Your daily bonus:");
			dailyBonus.DailyRewardInterfaceScript.BonusText = Label(dailyBonusDialog, "DailyBonusAmount");
			dailyBonus.ClaimButton = Button(dailyBonusDialog, "ClaimDailyBonus", "Claim", dailyBonus.OnButtonClaim);
			lobbyDialogs[(int)LobbyGenericMsgType.DailyBonus] = dailyBonusDialog;

			GameObject pushDialog = Hidden(dialogs, "EnablePushDialog");
			EnableNotifications push = pushDialog.AddComponent<EnableNotifications>();
			Label(pushDialog, "EnablePushOffer", "Turn on notifications to hear of free coins!");
			push.BonusText = Label(pushDialog, "EnablePushBonus");
			push.EnableButton = Button(pushDialog, "EnablePush", "Turn on", push.onEnableNotifications);
			Button(pushDialog, "PushLater", "Later", push.onLater);
			lobbyDialogs[(int)LobbyGenericMsgType.EnablePush] = pushDialog;

			GameObject welcomeDialog = Hidden(dialogs, "WelcomeBonusDialog");
			WelcomeBonus welcome = welcomeDialog.AddComponent<WelcomeBonus>();
			Label(welcomeDialog, "WelcomeTo", "Welcome to");
			welcome.GameName = Label(welcomeDialog, "WelcomeGameName");
			// welcomeBonus is read once, while the scene is built, so the label keeps the value
			// the field holds at that moment.
			Label(welcomeDialog, "WelcomeBonus", "Here are " + welcome.welcomeBonus.ToString("#,###0") + " coins to start!");
			welcome.ClaimButton = Button(welcomeDialog, "ClaimWelcomeBonus", "Claim", welcome.OnClaim);
			lobbyDialogs[(int)LobbyGenericMsgType.WelcomeBonus] = welcomeDialog;

			GameObject promoDialog = Hidden(dialogs, "CrossPromoDialog");
			CrossPromo promo = promoDialog.AddComponent<CrossPromo>();
			promo.ad = Picture(promoDialog, "PromoAd").gameObject;
			promo.ad.AddComponent<Button>().onClick.AddListener(promo.OnClickAd);
			Button(promoDialog, "PromoClose", "Close", promo.OnClose);
			lobbyDialogs[(int)LobbyGenericMsgType.CrossPromo] = promoDialog;

			GameObject goalDialog = Hidden(dialogs, "DailyGoalDialog");
			DailyGoal goal = goalDialog.AddComponent<DailyGoal>();
			// The spins page is a hidden child of the hidden goal dialog, so opening the dialog
			// alone does not show the page.
			goal.Spins = Hidden(goalDialog, "DailyGoalSpins");
			goal.SpinsHeader = Label(goal.Spins, "DailyGoalHeader");
			goal.SpinsMachineImage = Picture(goal.Spins, "DailyGoalMachine");
			goal.SpinsFooterValues = Label(goal.Spins, "DailyGoalProgress");
			Button(goal.Spins, "GoToMachine", "Go to machine", goal.OnGoToMachine);
			lobbyDialogs[(int)LobbyGenericMsgType.DailyGoal] = goalDialog;

			GameObject loadingDialog = Hidden(dialogs, "LoadingDialog");
			Label(loadingDialog, "Loading", "Loading...");
			lobbyDialogs[(int)LobbyGenericMsgType.Loading] = loadingDialog;

			// The shop comes after the dialogs and hides itself when it wakes.
			Shop(canvas);

			// This assignment is what the listeners above reach through the captured variable; a
			// click before it would find null.
			lobby = Child(canvas, "SceneLobby").AddComponent<SceneLobby>();
			lobby.UpperTitle = title.gameObject;
			lobby.textGold = gold;
			lobby.ExperienceBar = experienceBar;
			lobby.Machines = machines;
			lobby.SpinningCoins = spinningCoins;

			// Roots are switched on in this order, so the settings and display components wake
			// before the canvas's components. When game is null, the GameManager root from an
			// earlier build is left untouched.
			display.SetActive(true);
			if (game != null)
				game.SetActive(true);
			canvas.SetActive(true);
		}
	}
}
