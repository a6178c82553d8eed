/*
 * Holds the serializable data records the slot machine is built from: symbols with reel
 * frequencies and payouts, paylines with their colors, on-screen line markers, win entries and
 * test tallies. Both Symbol constructors share BaseSet, which loads the prefab from Resources,
 * hands it to the object pool and parses the comma-separated rewards; each constructor then fills
 * the ten-entry frequency table in its own way. Line turns a six-digit hex string into an opaque
 * color, which Marker applies to its image.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	// ----------- SYMBOLS -------------
	[Serializable]
	public class Symbol
	{
		public GameObject prfab;
		public SymbolType type;

		public bool frequencyPerReel;

		/// <summary>
		/// Both tables have ten entries. The constructors write every frequency slot, but only as
		/// many reward slots as values are given; the rest stay 0.
		/// </summary>
		public int[] frequency = new int[10];
		public int[] reward = new int[10];

		// frequency value per reel 
		public Symbol(string _path, SymbolType _type, string _frequency, string _reward)
		{
			BaseSet(_path, _type, _reward);

			frequencyPerReel = true;
			// The string must hold at least ten comma-separated integers. Extra values are
			// ignored, and a shorter list or a non-number throws while parsing.
			string[] strValues = _frequency.Split(',');

			for (int i = 0; i < 10; i++) {
				frequency[i] = int.Parse(strValues[i]);
			}
		}

		//single frequency value for all reels
		public Symbol(string _path, SymbolType _type, int _frequency, string _reward)
		{
			BaseSet(_path, _type, _reward);

			frequencyPerReel = false;

			for (int i = 0; i < 10; i++) {
				frequency[i] = _frequency;
			}
		}

		private void BaseSet (string _path, SymbolType _type, string _reward) {
			type = _type;

			SetPrefab((GameObject) Resources.Load(_path, typeof(GameObject)));

			string[] values = _reward.Split(',');
			for (int i =0; i < values.Length; i++) {
				reward[i] = int.Parse(values[i]);
			}
		}

		public bool IsWild() {
			return (type == SymbolType.Wild || type == SymbolType.Wild2X || type == SymbolType.Wild3X || type == SymbolType.WildFC)? true:false;
		}

		public void SetPrefab(GameObject go) {
			prfab = go;
			// If Resources.Load fails, prfab stays null and nothing is added to the pool;
			// otherwise 20 instances are pooled.
			if (go != null) {
				BEObjectPool.AddPoolItem(prfab, 20);
			}
		}

	}

	// ---- LINES -------------
	[Serializable]
	public class Line
	{
		public Color color;
		public int[] Slots = new int[10];

		public Line(int s0, int s1, int s2, int s3, int s4, string strColor)
		{
			Slots[0] = s0;
			Slots[1] = s1;
			Slots[2] = s2;
			Slots[3] = s3;
			Slots[4] = s4;
			color = HexToColor(strColor);
		}
		/// <summary>
		/// Reads the first six characters as red, green and blue hex pairs, so "FF8000" gives (255,
		/// 128, 0); alpha is always 255.
		/// </summary>
		public Color HexToColor(string hex)
		{
			byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
			byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
			byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
			return new Color32(r,g,b, 255);
		}
	}

	[Serializable]
	public class Marker {
		public GameObject go = null;
		public int index = 0;
		public Image image = null;
		public Text text = null;

		public Marker(int _index, Line ld, GameObject _go) {
			index = _index;
			go = _go;
			image = go.GetComponent<Image>();
			text = go.transform.Find("Text").GetComponent<Text>();
			image.color = ld.color;
			// Labels number the lines from 1, so index 0 reads "1".
			text.text = (index + 1).ToString();
		}
	}

	// ---- WINITEM ------
	[Serializable]
	public class WinItem {
		public int Line;
		public int SymbolIdx;
		public int Matches;
		public float WinGold;

		public WinItem(int _Line, int _SymbolIdx, int _Matches, float _WinGold) {
			Line = _Line;
			SymbolIdx = _SymbolIdx;
			Matches = _Matches;
			WinGold = _WinGold;
		}
	}
	//-- END WINITEM -----


	public class TestItem {
		public int ID;
		public int Hit;
		public float Bet;
		public float WinGold;

		public TestItem(int _ID) {
			ID = _ID;
			Hit = 0;
			Bet = 0.0f;
			WinGold = 0.0f;
		}
	}

}
