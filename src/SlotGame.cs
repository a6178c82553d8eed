using System.Collections.Generic;
using UnityEngine;

namespace BE
{
	/// <summary>
	/// The slot machine of the SlotGame scene.
	/// </summary>
	public class SlotGame : MonoBehaviour
	{
		public static SlotGame instance;

		public GameResult gameResult = new GameResult();
		public List<Line> Lines = new List<Line>();
		public List<Reel> Reels = new List<Reel>();
		public int Line;
		public int Bet;
		public int RealBet;
		public int TotalBet;
		public int[] SplashCount = new int[12];
		public int SplashActive;
		public bool InSplashShow;
		public List<Symbol> Symbols = new List<Symbol>();

		public void LineSet(int value)
		{
			throw new System.NotImplementedException("issue 5, The slot machine");
		}

		public void BetSet(int value)
		{
			throw new System.NotImplementedException("issue 5, The slot machine");
		}

		public SlotReturnCode Spin(bool useGold)
		{
			throw new System.NotImplementedException("issue 5, The slot machine");
		}

		public bool Spinable()
		{
			throw new System.NotImplementedException("issue 5, The slot machine");
		}

		public bool IsInLinesShow()
		{
			throw new System.NotImplementedException("issue 5, The slot machine");
		}

		public void EndLinesSplash()
		{
			throw new System.NotImplementedException("issue 5, The slot machine");
		}
	}
}
