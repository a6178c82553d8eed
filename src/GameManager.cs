using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System;

namespace BE {
	public class GameResult {
		public int GameWin;
		public float GameWinInclBonus;
		public int SpinWin;
		public int NewFreeSpinCount;
		public int FreeSpinCount;
		public int FreeSpinTotalCount;
		public int FreeSpinTotalWins;
		public int FreeSpinAccumCount;
		public int FreeSpinAccumWins;
		public int Line;
		public int RealBet;
		public int TotalBet;
		public List<WinItem> Wins = new List<WinItem>();
		public List<TestItem> TestSymbols = new List<TestItem>();
		public List<TestItem> TestLines = new List<TestItem>();
		
		public GameResult() {
		}

		public void ResetGame() {
			GameWin = 0;
			GameWinInclBonus = 0f;
			ResetSpin();
			FreeSpinCount = 0;
			FreeSpinTotalCount = 0;
			FreeSpinTotalWins = 0;
			FreeSpinAccumCount = 0;
			FreeSpinAccumWins = 0;
		}
		
		public void ResetSpin() {
			SpinWin = 0;
			Wins.Clear();
			NewFreeSpinCount = 0;
		}
		
		public void Spin() {
			// A count past the total means the sequence ended; the Accum counters carry over.
			if (FreeSpinCount > FreeSpinTotalCount) {
				FreeSpinCount = 0;
				FreeSpinTotalCount = 0;
				FreeSpinTotalWins = 0;
			}
		}
		
		public bool InFreeSpin() {
			// With a total of 10, count 10 is still a free spin and 11 is not; total 0 means none.
			return FreeSpinTotalCount != 0 && FreeSpinCount <= FreeSpinTotalCount;
		}
	}
	
	/// <summary>
	/// Starts the ads, Facebook and notifications once a run and reports the session. Its object
	/// also carries BEAnalytics, BESocial and BENotifications and stays across scenes.
	/// </summary>
	public class GameManager : MonoBehaviour {
		public static GameManager instance;

		void Awake() {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}

		/// <summary>
		/// Start runs after every Awake of the lobby, so BESetting has loaded and the lobby has set
		/// the scene that analytics name.
		/// </summary>
		void Start() {
			BEAds.Init();
			BESocial.Init();
			BENotifications.Init();
			BENotifications.enableOneSignal();
			BEAnalytics.reportSessions(BESetting.HowManySessionsMade);
		}
	}

	/// <summary>
	/// Unity serializes only non-generic event types, so this subclass can appear in the inspector.
	/// </summary>
	[System.Serializable]
	public class IntEvent : UnityEvent<int> {
	}
}
