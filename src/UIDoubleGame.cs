using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	/// <summary>
	/// Double or nothing after a win: a right colour doubles the stake, a right suit quadruples
	/// it, a wrong guess loses the win. The win was paid already, so only the gain or the loss
	/// moves gold.
	/// </summary>
	public class UIDoubleGame : MonoBehaviour
	{
		public static UIDoubleGame instance;

		/// <summary>
		/// Hearts and diamonds are red, clubs and spades black.
		/// </summary>
		public static string[] Suits = new string[] { "Hearts", "Diamonds", "Clubs", "Spades" };

		public Text StakeText;
		public Text CardText;
		private int gameWin;
		private int stake;
		private int moves;

		void Awake()
		{
			instance = this;
			gameObject.SetActive(false);
		}

		public static void Show(int gameWin)
		{
			instance.gameWin = instance.stake = gameWin;
			instance.moves = 0;
			instance.StakeText.text = gameWin.ToString("#,###0");
			instance.CardText.text = "?";
			UISGGenericPopUp.Open(instance.gameObject);
		}

		public void OnColour(bool red)
		{
			BEAnalytics.doublePlayedDouble(++moves);
			int card = Random.Range(0, Suits.Length);
			Play(card, (card < 2) == red, 2);
		}

		public void OnSuit(int suit)
		{
			BEAnalytics.doublePlayedQuad(++moves);
			int card = Random.Range(0, Suits.Length);
			Play(card, card == suit, 4);
		}

		void Play(int card, bool right, int factor)
		{
			CardText.text = Suits[card];
			if (!right)
			{
				End(-gameWin);
				return;
			}
			BEAudioManager.SoundPlay(SlotsSoundsFX.CorrectCard);
			stake *= factor;
			StakeText.text = stake.ToString("#,###0");
		}

		/// <summary>
		/// Before a guess it closes with no change; the back key collects too.
		/// </summary>
		public void OnClose()
		{
			BEAudioManager.SoundPlay(SlotsSoundsFX.ButtonClick);
			if (moves == 0)
			{
				UISGGenericPopUp.HideDialog();
				return;
			}
			// OnDoubleGameEnd moves gold only on a loss.
			BESetting.ChangeGoldDeltaSaveUpdate(stake - gameWin);
			End(stake - gameWin);
		}

		void End(int delta)
		{
			SceneSlotGame.instance.OnDoubleGameEnd(delta);
			UISGGenericPopUp.HideDialog();
		}
	}
}
