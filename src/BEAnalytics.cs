/*
 * Forwards game events to GameAnalytics, the Facebook SDK and AppsFlyer through static methods
 * that any game code can call. Most event IDs join the current scene and one or more Consts
 * strings with colons for GameAnalytics, and the same text with underscores for Facebook. Four
 * static timestamps measure how long the player spends in a scene, in the store, and between store
 * actions. The pause and quit callbacks, which Unity only invokes on an attached component, shift
 * those timers past paused spans and report the final scene span on quit. storeOpen should come
 * before storeClose, itemSelected and storeClickedOnRewardAd, because it starts the clocks they
 * read.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using Facebook.Unity;
using GameAnalyticsSDK;

namespace BE
{
	public sealed class BEAnalytics : MonoBehaviour
	{
		/// <summary>
		/// Start of the current scene span. leaveScene resets it after reporting, and a resume
		/// moves it forward by the paused length.
		/// </summary>
		static float sceneTimestamp = Time.time;
		/// <summary>
		/// Set only by storeOpen. storeClose reads it but does not reset it, so a second close
		/// without an open measures from the same opening.
		/// </summary>
		static float storeTimestamp;
		/// <summary>
		/// Start of the interval before the next store action. storeOpen sets it, and itemSelected
		/// and storeClickedOnRewardAd restart it each time they run.
		/// </summary>
		static float itemTimestamp;
		/// <summary>
		/// Time.time when the app was last paused. Zero means no pause is waiting for its resume.
		/// </summary>
		static float pauseTimestamp;

		/// <summary>
		/// Holds the string fragments combined into event IDs. Each value, not its field name, is
		/// what the analytics services receive.
		/// </summary>
		public static class Consts
		{
			/// <summary>
			/// Currency names the coin currency in resource events. CurrencyItemType and CartType
			/// are the item type and cart passed with purchase business events.
			/// </summary>
			public static string 	Currency 			= "Coins";
			public static string 	CurrencyItemType	= "Coins";
			public static string 	CartType			= "Store";

			// type of resource to GA
			public static string 	MachinesType		= "Machines";
			public static string 	BonusType			= "Bonus";
			public static string 	DONType				= "DON";
			public static string 	IAPItem				= "IAPItem";
			public static string 	RewardAd			= "RewardAd";
			public static string 	Store				= "Store";

			/// <summary>
			/// Currency code for purchase business events, whose amount itemPurchased converts to
			/// cents.
			/// </summary>
			public static string 	USD					= "USD";

			/// <summary>
			/// Forms the Facebook event name together with the scene, and is also the AppsFlyer
			/// event name on its own, with the scene sent as a parameter.
			/// </summary>
			public static string 	Sessions			= "Sessions";

			/// <summary>
			/// The nested classes' values already contain their own colon prefix, so store open
			/// becomes "&lt;scene&gt;:Store:Open" in GameAnalytics and "&lt;scene&gt;_Store_Open"
			/// in Facebook.
			/// </summary>
			public static class Events
			{
				public static string 	SpinPressed						= "SpinPressed";
				public static string 	FreeSpin						= "FreeSpin";
				public static string 	ClickedOnFreeSpin				= "FreeSpinClicked";
				public static string 	ClickedOnWatchAdWhenNoCoins		= "NoCoinsRewardAdClicked";
				public static string 	Win								= "Win";
				public static string 	DidntWin						= "DidntWin";
				public static string 	LevelUp							= "LevelUp";
				public static string 	FreeSpinsStart					= "FreeSpinsStart";
				public static string 	FreeSpinsEnd					= "FreeSpinsEnd";
				/// <summary>
				/// These three values differ from their field names: the services see
				/// "machineUnlocked", "goToMachineUnlocked" and "watchedAdForMachine".
				/// </summary>
				public static string    machineUnlocked					= "machineUnlocked";
				public static string    goToNewMachineUnlocked			= "goToMachineUnlocked";
				public static string    watchedAdForOneTimeMachine		= "watchedAdForMachine";
				
				public static class Store
				{
					public static string	Open					= "Store:Open";
					public static string	Close					= "Store:Close";
					public static string	ItemSelected			= "Store:ItemSelected";
					public static string	ItemPurchased			= "Store:ItemPurchased";
					public static string	ItemNotPurchased		= "Store:ItemNotPurchased";
					public static string	RewardAdClicked			= "Store:RewardAdClicked";
					public static string	RewardAdCompleted		= "Store:RewardAdCompleted";
				}
				
				public static class DON
				{
					public static string	Open					= "DON:Open";
					public static string	PlayedDouble			= "DON:PlayedDouble";
					public static string	PlayedQuad				= "DON:PlayedQuad";
					public static string	Collected				= "DON:Collected";
					public static string	Lost					= "DON:Lost";
				}
				
				public static class Notifications
				{
					/// <summary>
					/// The notification methods use these without the scene, so an ID looks like
					/// "Notif:Receive:&lt;message name&gt;".
					/// </summary>
					public static string	Received		= "Notif:Receive";
					public static string	Clicked			= "Notif:Click";
										
					public static string	PermAsked		= "Notif:PermAsked";
					public static string	PermEnable		= "Notif:PermGiven";
					public static string	PermEnableWithBonus		= "Notif:PermGivenBonus";
					public static string	PermDismiss		= "Notif:PermDismiss";
				}
				
				public static class FB
				{
					public static string	Connected		= "FB:Connected";
					public static string	Dismissed		= "FB:Dismissed";
					public static string	Failed			= "FB:Failed";
				}

				/// <summary>
				/// These values have no category prefix, so a rating event is just
				/// "&lt;scene&gt;:Pos" or "&lt;scene&gt;:RateUsAuto".
				/// </summary>
				public static class RateUs
				{
					public static string	FromMenu		= "RateUsMenu";
					public static string	Automatically	= "RateUsAuto";

					public static string	PositiveRating	= "Pos";
					public static string	NegativeRating	= "Neg";

					public static string	Later			= "Later";
					public static string	Dismiss			= "Dismiss";
					public static string	RatePressed		= "RateOnStore";
					public static string	Feedback		= "Feedback";
				}
				
				public static class DailyGoal
				{
					public static string	SpinsCompleted	= "DailyGoal:SpinsCompleted";
				}
			}

			/// <summary>
			/// bonusWon uses each of these twice: as the last part of the design event ID and as
			/// the item type of the coin resource event.
			/// </summary>
			public static class Bonuses
			{
				public static string	TreasureBonus					= "TreasureBonus";
				public static string	WheelBonus						= "WheelBonus";
				public static string	LevelUpBonus					= "LevelUpBonus";
				public static string	LevelUpBonusWithShare			= "LevelUpBonusWithShare";
				public static string	HourlyBonus						= "HourlyBonus";
				public static string	DailyBonus						= "DailyBonus";
				public static string	DailyGoal						= "DailyGoal";
				public static string	NotificationsBonus				= "NotificationsBonus";
			}

			public static class Actions
			{
				public static string	LeaveScene				= "LeaveScene";
			}
		}
		
		/// <summary>
		/// Joins the parts with a colon between neighbours and none at either end. ("A","B","C")
		/// gives "A:B:C", one part comes back unchanged, and no parts give an empty string. A null
		/// part adds nothing, so ("A", null) gives "A:".
		/// </summary>
		static string generateStringForGA(params string[] strings)
		{
			string result = string.Empty;
			
			for (var i = 0; i < strings.Length; i++)
			{
				if (i > 0)
				{
					result += ":";
				}
				
				result += strings[i];
			}
			
			return result;
		}

		/// <summary>
		/// Replaces every colon, including those inside Consts values, so ("S", "DON:Open") becomes
		/// "S_DON_Open".
		/// </summary>
		static string generateStringForFB(params string[] strings)
		{
			return generateStringForGA(strings).Replace(":", "_");
		}

		/// <summary>
		/// The scene is always added under the key "Scene" first. A desc that also holds "Scene"
		/// makes Dictionary.Add throw, so callers must use other keys. Entries from desc keep their
		/// order after it.
		/// </summary>
		static void sendEventToAppsFlyer(string name, string scene, Dictionary<string, string> desc = null)
		{
			Dictionary<string, string> eventValues = new Dictionary<string, string>();
			
			eventValues.Add("Scene", scene);
			
			if (desc != null)
			{
				foreach (KeyValuePair<string, string> b in desc)
				{
					eventValues.Add(b.Key, b.Value);
				}
			}

			AppsFlyer.trackRichEvent(name, eventValues);
		}
		
		/// <summary>
		/// Facebook receives the session count as the event's value. AppsFlyer receives it as the
		/// string parameter "Total" under the unprefixed event name.
		/// </summary>
		public static void reportSessions(int numOfSessions)
		{
			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Sessions), numOfSessions);
			
			sendEventToAppsFlyer(Consts.Sessions, BESetting.currentScene, new Dictionary<string, string>() {{"Total", numOfSessions.ToString()}});
		}

		/// <summary>
		/// Reports the seconds since the scene span began, then restarts the span so the next scene
		/// is measured from here. For example, a start at 10 and a call at 75 reports 65.
		/// OnApplicationQuit also calls it.
		/// </summary>
		public static void leaveScene()
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Actions.LeaveScene), Time.time - sceneTimestamp);

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Actions.LeaveScene));

			sceneTimestamp = Time.time;
		}
		
		/// <summary>
		/// The reported value is the current coin target, not a duration. Both store clocks restart
		/// here, so the first item selection measures from the moment of opening.
		/// </summary>
		public static void storeOpen()
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.Store.Open), BESetting.Gold.Target());

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.Store.Open));

			storeTimestamp = itemTimestamp = Time.time;
		}
		
		/// <summary>
		/// Reports the seconds since the last storeOpen. Paused spans are excluded because
		/// UpdateTimestamps shifts storeTimestamp forward.
		/// </summary>
		public static void storeClose()
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.Store.Close), Time.time - storeTimestamp);
			
			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.Store.Close));
		}

		/// <summary>
		/// Measures the time since the previous store action. The clock restarts before the
		/// empty-name check, so an empty selection still starts a new interval but sends nothing.
		/// Example: open at 100, select at 104 reports 4, next select at 110 reports 6.
		/// </summary>
		public static void itemSelected(string itemName)
		{
			float time = Time.time - itemTimestamp;
			
			itemTimestamp = Time.time;
			
			if (itemName == string.Empty)
			{
				return;
			}
			
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.Store.ItemSelected, itemName), time);
		}

		/// <summary>
		/// Shares itemSelected's interval clock. The item name goes only into the GameAnalytics ID;
		/// the Facebook and AppsFlyer events carry no item.
		/// </summary>
		public static void storeClickedOnRewardAd(string itemName)
		{
			float clickedOn = Time.time - itemTimestamp;
			
			itemTimestamp = Time.time;
			
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.Store.RewardAdClicked, itemName), clickedOn);

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.Store.RewardAdClicked));

			sendEventToAppsFlyer(Consts.Events.Store.RewardAdClicked, BESetting.currentScene);
		}
		
		/// <summary>
		/// Records the coins as a currency source of type RewardAd. It also sends a design event
		/// valued by the amount, plus Facebook and AppsFlyer events.
		/// </summary>
		public static void storeReceivedCoinsFromRewardAd(int amount)
		{
			GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, Consts.Currency, amount, Consts.RewardAd, BESetting.currentScene);

			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.Store.RewardAdCompleted), amount);

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.Store.RewardAdCompleted));

			sendEventToAppsFlyer(Consts.Events.Store.RewardAdCompleted, BESetting.currentScene);
		}

		/// <summary>
		/// An ID of -1 sends nothing. Otherwise the ID is both the last part of the event name and
		/// its value.
		/// </summary>
		public static void itemNotPurchased(int itemID)
		{
			if (itemID == -1)
			{
				return;
			}
			
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.Store.ItemNotPurchased, itemID.ToString()), itemID);
		}
		
		/// <summary>
		/// An ID of -1 sends nothing. Otherwise one call records coins gained, a cents business
		/// event, a design event, a Facebook event with the ID, a Facebook purchase of itemPrice,
		/// and an AppsFlyer event whose parameters are all strings.
		/// </summary>
		public static void itemPurchased(int itemID, float itemPrice, int itemCoins)
		{
			if (itemID == -1)
			{
				return;
			}
			
			GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, Consts.Currency, itemCoins, Consts.Store, BESetting.currentScene);
			// GameAnalytics takes the amount in cents, rounded: 1.99f * 100 can come out as
			// 198.99997.
			GameAnalytics.NewBusinessEvent(Consts.USD, Mathf.RoundToInt(itemPrice * 100), Consts.CurrencyItemType, itemID.ToString(), Consts.CartType);
			
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.Store.ItemPurchased, itemID.ToString()), itemID);
			
			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.Store.ItemPurchased, itemID.ToString()));
			FB.LogPurchase(itemPrice);

			// The price always has a dot as its decimal mark, whatever the device's culture.
			sendEventToAppsFlyer(Consts.Events.Store.ItemPurchased, BESetting.currentScene, new Dictionary<string, string>(){{"ID", itemID.ToString()}, {"Price", itemPrice.ToString(CultureInfo.InvariantCulture)}, {"Coins", itemCoins.ToString()}});
		}

		/// <summary>
		/// Records the bet as coins spent on machines. The design event's value is the current coin
		/// target, not the bet.
		/// </summary>
		public static void spinPressed(int totalBet)
		{
			GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, Consts.Currency, totalBet, Consts.MachinesType, BESetting.currentScene);
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.SpinPressed), BESetting.Gold.Target());

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.SpinPressed));
		}
		
		/// <summary>
		/// Records only the current coin target. The bet argument is not sent.
		/// </summary>
		public static void freeSpin(int totalBet)
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.FreeSpin), BESetting.Gold.Target());

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.FreeSpin));
		}

		public static void freeSpinClicked(int totalBet)
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.ClickedOnFreeSpin), BESetting.Gold.Target());

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.ClickedOnFreeSpin));
		}
		
		/// <summary>
		/// Records the win as coins gained from machines, and as the value of the design event.
		/// </summary>
		public static void win(int spinWin)
		{
			GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, Consts.Currency, spinWin, Consts.MachinesType, BESetting.currentScene);
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.Win), spinWin);
		}
		
		/// <summary>
		/// Takes a float, unlike the other spin methods, and sends it unchanged as the design
		/// value.
		/// </summary>
		public static void didntWin(float totalBet)
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.DidntWin), totalBet);
		}
		
		/// <summary>
		/// Unlike freeSpinsEnd, this ID carries no scene, so it is always just "FreeSpinsStart".
		/// </summary>
		public static void freeSpinsStart(int freeSpins)
		{
			GameAnalytics.NewDesignEvent(Consts.Events.FreeSpinsStart, freeSpins);
		}

		public static void freeSpinsEnd(int totalWin)
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.FreeSpinsEnd), totalWin);
		}

		/// <summary>
		/// Opening the DON game only sends a design event. Coins are counted as resources when the
		/// game ends, by doubleCollected or doubleLost.
		/// </summary>
		public static void doubleOpen(int baseCoins)
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.DON.Open), baseCoins);
		}
		
		public static void doublePlayedDouble(int moveNumber)
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.DON.PlayedDouble), moveNumber);
		}
		
		public static void doublePlayedQuad(int moveNumber)
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.DON.PlayedQuad), moveNumber);
		}
		
		public static void doubleCollected(int totalWin)
		{
			// Collected winnings count as a coin source of type DON, sent after the design event.
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.DON.Collected), totalWin);
			GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, Consts.Currency, totalWin, Consts.DONType, BESetting.currentScene);
		}
		
		public static void doubleLost(int lostCoins)
		{
			// Lost coins count as a coin sink of type DON, the opposite flow to doubleCollected.
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.DON.Lost), lostCoins);
			GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, Consts.Currency, lostCoins, Consts.DONType, BESetting.currentScene);
		}
		
		/// <summary>
		/// Always sends the design event, even for zero. The resource event is sent only when
		/// totalWin is positive, so a 0 bonus appears in design events but adds no currency source.
		/// </summary>
		public static void bonusWon(string bonusType, int totalWin)
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, bonusType), totalWin);

			if (totalWin > 0)
			{
				GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, Consts.Currency, totalWin, bonusType, BESetting.currentScene);
			}
		}
		
		/// <summary>
		/// This and the other bonus wrappers below send GameAnalytics through bonusWon, then a
		/// Facebook event valued by the bonus.
		/// </summary>
		public static void levelUpBonus(int bonus)
		{
			bonusWon(Consts.Bonuses.LevelUpBonus, bonus);

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Bonuses.LevelUpBonus), bonus);
		}
		
		public static void levelUpBonusWithShare(int bonus)
		{
			bonusWon(Consts.Bonuses.LevelUpBonusWithShare, bonus);

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Bonuses.LevelUpBonusWithShare), bonus);
		}
		
		public static void treasureBonus(int bonus)
		{
			bonusWon(Consts.Bonuses.TreasureBonus, bonus);

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Bonuses.TreasureBonus), bonus);
		}

		public static void wheelBonus(int bonus)
		{
			bonusWon(Consts.Bonuses.WheelBonus, bonus);

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Bonuses.WheelBonus), bonus);
		}

		public static void hourlyBonus(int bonus)
		{
			bonusWon(Consts.Bonuses.HourlyBonus, bonus);

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Bonuses.HourlyBonus), bonus);
		}
		
		public static void dailyBonus(int bonus)
		{
			bonusWon(Consts.Bonuses.DailyBonus, bonus);

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Bonuses.DailyBonus), bonus);
		}

		public static void dailyGoalBonus(int bonus)
		{
			bonusWon(Consts.Bonuses.DailyGoal, bonus);

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Bonuses.DailyGoal), bonus);
		}

		public static void machineUnlocked(int machineID)
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.machineUnlocked), machineID);

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.machineUnlocked));
		}

		/// <summary>
		/// The coin count is the GameAnalytics value only. Facebook and AppsFlyer get the event
		/// without it.
		/// </summary>
		public static void notEnoughCoinsClickedOnRewardAd(int coins)
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.ClickedOnWatchAdWhenNoCoins), coins);

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.ClickedOnWatchAdWhenNoCoins));

			sendEventToAppsFlyer(Consts.Events.ClickedOnWatchAdWhenNoCoins, BESetting.currentScene);
		}
		
		/// <summary>
		/// Also sends a completed progression event whose first tier is the scene and whose score
		/// is the new level. Facebook counts it as 1, and AppsFlyer gets the level as a string.
		/// </summary>
		public static void levelUp(int newLevel)
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.LevelUp), newLevel);
			GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, BESetting.currentScene, null, null, newLevel);

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.LevelUp), 1);

			sendEventToAppsFlyer(Consts.Events.LevelUp, BESetting.currentScene, new Dictionary<string, string>(){{"Level", newLevel.ToString()}});
		}
		
		/// <summary>
		/// The machine ID is sent to GameAnalytics only. The Facebook event has no value.
		/// </summary>
		public static void goToNewMachineUnlocked(int machineID)
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.goToNewMachineUnlocked), machineID);

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.goToNewMachineUnlocked));
		}
		
		public static void watchedAdForOneTimeMachinePlay(int machineID)
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.watchedAdForOneTimeMachine), machineID);

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.watchedAdForOneTimeMachine));
		}
		
		/// <summary>
		/// The enum's name becomes the last ID part and its numeric value the event value. Nothing
		/// is sent to Facebook.
		/// </summary>
		public static void notificationReceived(BENotifications.MessageID id)
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(Consts.Events.Notifications.Received, BENotifications.MessageIDToString(id)), (int)id);
		}
		
		public static void notificationClicked(BENotifications.MessageID id)
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(Consts.Events.Notifications.Clicked, BENotifications.MessageIDToString(id)), (int)id);
		}
		
		/// <summary>
		/// The value 1 here and in the other permission events counts one occurrence.
		/// </summary>
		public static void askedForNotificationPerm()
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.Notifications.PermAsked), 1);

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.Notifications.PermAsked), 1);
		}
		
		public static void notificationPermEnable()
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.Notifications.PermEnable), 1);

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.Notifications.PermEnable), 1);
		}
		
		/// <summary>
		/// Besides the events, records the bonus as coins gained of type NotificationsBonus, in the
		/// scene's resource stream.
		/// </summary>
		public static void notificationPermEnableWithBonus(int bonus)
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.Notifications.PermEnableWithBonus), bonus);
			GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, Consts.Currency, bonus, Consts.Bonuses.NotificationsBonus, BESetting.currentScene);

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.Notifications.PermEnableWithBonus), bonus);
		}

		public static void notificationPermDismiss()
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.Notifications.PermDismiss), 1);

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.Notifications.PermDismiss), 1);
		}
		
		/// <summary>
		/// GameAnalytics receives the player's experience as the value. Facebook gets a count of 1,
		/// and only this FB outcome reaches Facebook.
		/// </summary>
		public static void FBConnected()
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.FB.Connected), BESetting.Experience);

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.FB.Connected), 1);
		}
		
		public static void FBDismissed()
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.FB.Dismissed), BESetting.Experience);
		}

		public static void FBFailed()
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.FB.Failed), BESetting.Experience);
		}

		/// <summary>
		/// Every RateUs event is valued with the current coin target in GameAnalytics and has no
		/// value in Facebook.
		/// </summary>
		public static void RateUsPressed()
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.RateUs.FromMenu), BESetting.Gold.Target());

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.RateUs.FromMenu));
		}
		
		public static void RateUsAutoPopUp()
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.RateUs.Automatically), BESetting.Gold.Target());

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.RateUs.Automatically));
		}
		
		public static void RateUsPositive()
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.RateUs.PositiveRating), BESetting.Gold.Target());

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.RateUs.PositiveRating));
		}
		
		public static void RateUsNegative()
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.RateUs.NegativeRating), BESetting.Gold.Target());

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.RateUs.NegativeRating));
		}

		public static void RateUsLater()
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.RateUs.Later), BESetting.Gold.Target());

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.RateUs.Later));
		}

		public static void RateUsDismiss()
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.RateUs.Dismiss), BESetting.Gold.Target());

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.RateUs.Dismiss));
		}

		public static void RateUsRatePressed()
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.RateUs.RatePressed), BESetting.Gold.Target());

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.RateUs.RatePressed));
		}

		public static void RateUsFeedback()
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.RateUs.Feedback), BESetting.Gold.Target());

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.RateUs.Feedback));
		}

		/// <summary>
		/// Both services receive the daily goal target as the value.
		/// </summary>
		public static void DGSpinsCompleted()
		{
			GameAnalytics.NewDesignEvent(generateStringForGA(BESetting.currentScene, Consts.Events.DailyGoal.SpinsCompleted), BESetting.DG_Goal);

			FB.LogAppEvent(generateStringForFB(BESetting.currentScene, Consts.Events.DailyGoal.SpinsCompleted), BESetting.DG_Goal);
		}

		/// <summary>
		/// Moves all three start times forward by the paused length, so later subtractions leave
		/// the pause out. Example: pause at 50, resume at 80 gives an offset of 30. A scene started
		/// at 20 now starts at 50, and leaving at 90 reports 40 instead of 70.
		/// </summary>
		void UpdateTimestamps()
		{
			// Called only while a pause is pending, so pauseTimestamp is its start.
			float offset = Time.time - pauseTimestamp;
			
			sceneTimestamp += offset;
			storeTimestamp += offset;
			itemTimestamp += offset;
			
			// Clearing it stops a second resume from shifting the timers again. A pause recorded
			// at exactly time 0 looks the same as no pause and is ignored.
			pauseTimestamp = 0; // cancel pause
		}

		/// <summary>
		/// Reports the last scene's duration as the app closes.
		/// </summary>
		void OnApplicationQuit()
		{
			leaveScene();
		}

		/// <summary>
		/// A pause stores its start time, and the matching resume removes the paused span from all
		/// running timers; a resume with no pause before it, as at start, shifts nothing.
		/// </summary>
		void OnApplicationPause(bool isPause)
		{
			if (isPause)
			{
				pauseTimestamp = Time.time; // remember pause time, so we can exclude them later
			}
			else if (pauseTimestamp != 0)
			{
				UpdateTimestamps();
			}
		}
	}
}
