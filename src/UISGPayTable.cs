using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	/// <summary>
	/// What each symbol pays at the current bet for 3, 4 and 5 matches; scatters give free spins
	/// and bonus symbols a bonus game worth their reward times the total bet.
	/// </summary>
	public class UISGPayTable : MonoBehaviour
	{
		public static UISGPayTable instance;

		public Text Pays;

		void Awake()
		{
			instance = this;
			gameObject.SetActive(false);
		}

		public static void Show(SlotGame slot)
		{
			string pays = "";
			foreach (Symbol symbol in slot.Symbols)
			{
				int bet = symbol.type == SymbolType.Scatter ? 1 : symbol.type == SymbolType.Bonus ? slot.TotalBet : slot.RealBet;
				pays += (pays == "" ? "" : "\n") + symbol.prfab.name + ":";
				for (int matches = 3; matches <= 5; matches++)
					pays += "  " + matches + " = " + (symbol.reward[matches - 1] * bet).ToString("#,###0");
				pays += symbol.type == SymbolType.Scatter ? " free spins" : symbol.type == SymbolType.Bonus ? " bonus" : "";
			}
			instance.Pays.text = pays;
			UISGGenericPopUp.Open(instance.gameObject);
		}

		public void OnClose()
		{
			BEAudioManager.SoundPlay(SlotsSoundsFX.ButtonClick);
			UISGGenericPopUp.HideDialog();
		}
	}
}
