using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace BE
{
	/// <summary>
	/// The slot machine of the SlotGame scene: five reels, the lines and their markers, the bet,
	/// and a spin from its reels' stops to its pay, its lines show and its splashes.
	/// </summary>
	public class SlotGame : MonoBehaviour
	{
		public static SlotGame instance;

		public GameResult gameResult = new GameResult();
		public List<Symbol> Symbols = new List<Symbol>();
		public List<Line> Lines = new List<Line>();
		public List<Reel> Reels = new List<Reel>();
		/// <summary>
		/// An Image with a child Text named "Text", copied once a line.
		/// </summary>
		public GameObject MarkerPrefab;
		public int Line;
		public int Bet;
		public int RealBet;
		public int TotalBet;
		/// <summary>
		/// The splashes due after a spin, by the slots that SceneSlotGame.OnSplashShow lists; 1
		/// when due.
		/// </summary>
		public int[] SplashCount = new int[12];
		public int SplashActive;
		public bool InSplashShow;

		public IntEvent OnReelStop = new IntEvent();
		public UnityEvent OnSpinEnd = new UnityEvent();
		public IntEvent OnSplashShow = new IntEvent();
		public UnityEvent OnSplashEnd = new UnityEvent();

		/// <summary>
		/// Wins of at least this many times the total bet are big, mega and super mega.
		/// </summary>
		private int[] WinSplashTotalBets = { 10, 25, 50 };
		private List<Marker> Markers = new List<Marker>();
		private bool InSpin;
		private bool InLinesShow;
		private int BonusWin;

		void Awake()
		{
			instance = this;

			// reward[n-1] is what n matches pay, in bets per line (about 95% of the bets come
			// back); scatters give free spins, bonus symbols a bonus game worth that many total bets.
			Symbols.Add(new Symbol("Symbol_S1", SymbolType.Normal, 3, "0,0,50,200,1000"));
			Symbols.Add(new Symbol("Symbol_S2", SymbolType.Normal, 3, "0,0,40,150,500"));
			Symbols.Add(new Symbol("Symbol_S3", SymbolType.Normal, 4, "0,0,25,100,300"));
			Symbols.Add(new Symbol("Symbol_S4", SymbolType.Normal, 4, "0,0,20,75,250"));
			Symbols.Add(new Symbol("Symbol_A", SymbolType.Normal, 6, "0,0,10,40,150"));
			Symbols.Add(new Symbol("Symbol_J", SymbolType.Normal, 6, "0,0,10,25,100"));
			Symbols.Add(new Symbol("Symbol_Q", SymbolType.Normal, 6, "0,0,10,30,100"));
			Symbols.Add(new Symbol("Symbol_K", SymbolType.Normal, 6, "0,0,10,40,125"));
			Symbols.Add(new Symbol("Symbol_Wild", SymbolType.Wild, 2, "0,0,100,500,2500"));
			Symbols.Add(new Symbol("Symbol_Scatter", SymbolType.Scatter, 2, "0,0,5,10,15"));
			Symbols.Add(new Symbol("Symbol_Bonus", SymbolType.Bonus, 2, "0,0,3,5,10"));

			// Rows from the top, 0 to 2, on the five reels.
			Lines.Add(new Line(1, 1, 1, 1, 1, "FF0000"));
			Lines.Add(new Line(0, 0, 0, 0, 0, "00FF00"));
			Lines.Add(new Line(2, 2, 2, 2, 2, "0000FF"));
			Lines.Add(new Line(0, 1, 2, 1, 0, "FFFF00"));
			Lines.Add(new Line(2, 1, 0, 1, 2, "FF00FF"));
			Lines.Add(new Line(0, 0, 1, 2, 2, "00FFFF"));
			Lines.Add(new Line(2, 2, 1, 0, 0, "FF8000"));
			Lines.Add(new Line(1, 0, 0, 0, 1, "8000FF"));
			Lines.Add(new Line(1, 2, 2, 2, 1, "0080FF"));
			Lines.Add(new Line(1, 0, 1, 2, 1, "FF0080"));
			Lines.Add(new Line(1, 2, 1, 0, 1, "80FF00"));
			Lines.Add(new Line(0, 1, 1, 1, 0, "00FF80"));
			Lines.Add(new Line(2, 1, 1, 1, 2, "804000"));
			Lines.Add(new Line(0, 1, 0, 1, 0, "408000"));
			Lines.Add(new Line(2, 1, 2, 1, 2, "004080"));
			Lines.Add(new Line(1, 1, 0, 1, 1, "800040"));
			Lines.Add(new Line(1, 1, 2, 1, 1, "FF8080"));
			Lines.Add(new Line(0, 0, 2, 0, 0, "80FF80"));
			Lines.Add(new Line(2, 2, 0, 2, 2, "8080FF"));
			Lines.Add(new Line(0, 2, 0, 2, 0, "FFFFFF"));

			for (int i = 0; i < BESetting.MaxLines; i++)
			{
				GameObject go = Instantiate(MarkerPrefab);
				go.transform.SetParent(transform);
				Markers.Add(new Marker(i, Lines[i], go));
				// The player's show prints it as "Marker1: 1".
				go.name = Markers[i].text.name = "Marker" + (i + 1);
			}

			// Each reel's strip holds every symbol its frequency times, shuffled.
			for (int reel = 0; reel < Reels.Count; reel++)
			{
				List<Symbol> strip = Reels[reel].Strip;
				foreach (Symbol symbol in Symbols)
					for (int i = 0; i < symbol.frequency[reel]; i++)
						strip.Insert(Random.Range(0, strip.Count + 1), symbol);
			}
		}

		void Start()
		{
			foreach (Reel reel in Reels)
				reel.Stop();
		}

		/// <summary>
		/// Past the last line it starts again from 1.
		/// </summary>
		public void LineSet(int value)
		{
			Line = value > Lines.Count ? 1 : value;
			TotalBet = RealBet * Line;
			ShowMarkers(-1);
		}

		/// <summary>
		/// value is an index of BEExperienceManager.BetsPerLine.
		/// </summary>
		public void BetSet(int value)
		{
			Bet = value;
			RealBet = BEExperienceManager.BetsPerLine[value];
			TotalBet = RealBet * Line;
		}

		/// <summary>
		/// Starts a spin; a charged one (useGold outside free spins) takes the total bet first.
		/// </summary>
		public SlotReturnCode Spin(bool useGold)
		{
			if (InSpin)
				return SlotReturnCode.InSpin;

			bool freeSpin = gameResult.InFreeSpin();
			if (useGold && !freeSpin)
			{
				if (BESetting.Gold.Target() < TotalBet)
					return SlotReturnCode.NoGold;
				BESetting.ChangeGoldDeltaSaveUpdate(-TotalBet);
			}

			if (!freeSpin)
				gameResult.ResetGame();
			gameResult.ResetSpin();
			gameResult.Spin();
			gameResult.Line = Line;
			gameResult.RealBet = RealBet;
			gameResult.TotalBet = TotalBet;
			System.Array.Clear(SplashCount, 0, SplashCount.Length);
			SplashActive = 0;

			InSpin = true;
			StartCoroutine(Spinning(freeSpin));
			return SlotReturnCode.Success;
		}

		public bool Spinable()
		{
			return !InSpin && !BEDisplayManager.instance.IsDisplaying();
		}

		public bool IsInLinesShow()
		{
			return InLinesShow;
		}

		public void EndLinesSplash()
		{
			InLinesShow = false;
		}

		/// <summary>
		/// The reels stop one by one, then the spin pays, its winning lines show and its splashes
		/// run in turn.
		/// </summary>
		IEnumerator Spinning(bool freeSpin)
		{
			for (int i = 0; i < Reels.Count; i++)
			{
				yield return new WaitForSeconds(i == 0 ? 1f : 0.3f);
				Reels[i].Stop();
				OnReelStop.Invoke(i);
			}

			Pay(freeSpin);
			OnSpinEnd.Invoke();

			InLinesShow = gameResult.Wins.Count != 0;
			foreach (WinItem win in gameResult.Wins)
			{
				ShowMarkers(win.Line);
				for (float shown = 0; shown < 1f && InLinesShow; shown += Time.deltaTime)
					yield return null;
			}
			InLinesShow = false;
			ShowMarkers(-1);

			// Each splash clears its slot (SceneSlotGame.SlotSplashHide also moves SplashActive
			// on) and InSplashShow when it ends.
			while (SplashActive < SplashCount.Length)
			{
				if (SplashCount[SplashActive] == 0)
				{
					SplashActive++;
					continue;
				}
				InSplashShow = true;
				OnSplashShow.Invoke(SplashActive);
				// The bonus opens once its "Bonus Round!" splash has gone, which moves SplashActive
				// on; the bonus frees its own slot.
				if (SplashActive == 5)
				{
					while (InSplashShow)
						yield return null;
					InSplashShow = true;
					BEDisplayManager.instance.DisplayBonus(Random.Range(0, 2), BonusWin);
				}
				while (InSplashShow)
					yield return null;
			}

			InSpin = false;
			OnSplashEnd.Invoke();
		}

		/// <summary>
		/// Pays the active lines, the scatters and the bonus symbols that the reels show, and sets
		/// the splashes that they bring.
		/// </summary>
		void Pay(bool freeSpin)
		{
			for (int i = 0; i < Line; i++)
			{
				// The run from the first reel of one normal symbol, wilds standing in for it.
				Symbol symbol = null;
				int matches = 0;
				for (; matches < Reels.Count; matches++)
				{
					Symbol shown = Reels[matches].SymbolAt(Lines[i].Slots[matches]);
					if (shown.IsWild())
						continue;
					if (shown.type != SymbolType.Normal || (symbol != null && shown != symbol))
						break;
					symbol = shown;
				}
				if (matches == 0)
					continue;
				// Wilds alone pay as Wild.
				if (symbol == null)
					symbol = Reels[0].SymbolAt(Lines[i].Slots[0]);
				int win = symbol.reward[matches - 1] * RealBet;
				if (win > 0)
				{
					gameResult.Wins.Add(new WinItem(i, Symbols.IndexOf(symbol), matches, win));
					gameResult.SpinWin += win;
					if (matches == Reels.Count)
						SplashCount[0] = 1;
				}
			}

			int freeSpins = AnywhereReward(SymbolType.Scatter);
			if (freeSpins > 0)
			{
				if (freeSpin)
					gameResult.FreeSpinTotalCount += freeSpins;
				else
				{
					gameResult.FreeSpinTotalCount = freeSpins;
					gameResult.FreeSpinCount = 1;
					SplashCount[(int)PopUpMsgType.FreeSpinsStart] = 1;
				}
				gameResult.NewFreeSpinCount = freeSpins;
				gameResult.FreeSpinAccumCount += freeSpins;
				BEAnalytics.freeSpinsStart(freeSpins);
			}

			BonusWin = AnywhereReward(SymbolType.Bonus) * TotalBet;
			if (BonusWin > 0)
				SplashCount[5] = 1;

			int spinWin = gameResult.SpinWin;
			gameResult.GameWin += spinWin;
			if (spinWin > 0)
			{
				SplashCount[4] = 1;
				BEAnalytics.win(spinWin);
			}
			else
				BEAnalytics.didntWin(TotalBet);

			// One splash of big, mega or super mega win, the highest reached.
			for (int i = WinSplashTotalBets.Length - 1; i >= 0; i--)
				if (spinWin >= WinSplashTotalBets[i] * TotalBet)
				{
					SplashCount[1 + i] = 1;
					if (BESetting.RATEUS_LastVersionRated != Application.version && BESetting.RATEUS_SessionsSinceLastPopUp >= 3)
					{
						SplashCount[(int)PopUpMsgType.RateUs] = 1;
						BESetting.ResetRateUsCounts();
					}
					break;
				}

			if (freeSpin)
			{
				gameResult.FreeSpinTotalWins += spinWin;
				gameResult.FreeSpinAccumWins += spinWin;
				// Past the total the sequence has ended; the next GameResult.Spin clears it.
				if (++gameResult.FreeSpinCount > gameResult.FreeSpinTotalCount)
				{
					BEAnalytics.freeSpinsEnd(gameResult.FreeSpinTotalWins);
					SplashCount[(int)PopUpMsgType.FreeSpinsEnd] = 1;
				}
			}
		}

		/// <summary>
		/// The reward for the symbols of that type showing anywhere on the reels, from 3 of them
		/// on (more than 5 count as 5); 0 below.
		/// </summary>
		int AnywhereReward(SymbolType type)
		{
			Symbol symbol = Symbols.Find(s => s.type == type);
			int count = 0;
			foreach (Reel reel in Reels)
				for (int row = 0; row < Reel.Rows; row++)
					if (reel.SymbolAt(row) == symbol)
						count++;
			return count < 3 ? 0 : symbol.reward[Mathf.Min(count, Reels.Count) - 1];
		}

		/// <summary>
		/// Shows the markers of the active lines, or only that line's marker.
		/// </summary>
		void ShowMarkers(int line)
		{
			foreach (Marker marker in Markers)
				marker.go.SetActive(line < 0 ? marker.index < Line : marker.index == line);
		}
	}
}
