/*
 * Applies per-machine art and sound. Each array holds one entry per machine and is indexed through
 * GetMachineIndex, which turns the current 1-based machine number into a 0-based index and falls
 * back to defaultMachine when the number is out of range. The Update methods find tagged scene
 * objects and swap their Image sprites, and UpdateSounds replaces the start effect and
 * background-music clip in the audio manager. Symbol sprites are looked up by name through
 * SymbolStringToArray, either for the current machine or for a given index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	public class SkinHandler : MonoBehaviour
	{
		public static SkinHandler instance;

		/// <summary>
		/// The arrays are sized from BESetting.NumberOfMachines, but because they are serialized,
		/// the Inspector's contents decide their actual length.
		/// </summary>
		public Sprite[] Background = new Sprite[BESetting.NumberOfMachines];

		public Sprite[] Symbol_S1 = new Sprite[BESetting.NumberOfMachines];
		public Sprite[] Symbol_S2 = new Sprite[BESetting.NumberOfMachines];
		public Sprite[] Symbol_S3 = new Sprite[BESetting.NumberOfMachines];
		public Sprite[] Symbol_S4 = new Sprite[BESetting.NumberOfMachines];
		public Sprite[] Symbol_A = new Sprite[BESetting.NumberOfMachines];
		public Sprite[] Symbol_J = new Sprite[BESetting.NumberOfMachines];
		public Sprite[] Symbol_Q = new Sprite[BESetting.NumberOfMachines];
		public Sprite[] Symbol_K = new Sprite[BESetting.NumberOfMachines];
		public Sprite[] Symbol_Bonus = new Sprite[BESetting.NumberOfMachines];
		public Sprite[] Symbol_Scatter = new Sprite[BESetting.NumberOfMachines];
		public Sprite[] Symbol_Wild = new Sprite[BESetting.NumberOfMachines];

		public Sprite[] TreasureClosed = new Sprite[BESetting.NumberOfMachines];
		public Sprite[] TreasureOpenEmpty = new Sprite[BESetting.NumberOfMachines];
		public Sprite[] TreasureOpenFull = new Sprite[BESetting.NumberOfMachines];

		public AudioClip[] StartSounds = new AudioClip[BESetting.NumberOfMachines];
		public AudioClip[] SpinSounds = new AudioClip[BESetting.NumberOfMachines];

		/// <summary>
		/// 0-based index used whenever the current machine number is out of range.
		/// </summary>
		public int defaultMachine;

		void Awake()
		{
			instance = this;
		}

		private Sprite[] SymbolStringToArray(String symbol) {
			switch (symbol) {
			case "Symbol_S1":
				return Symbol_S1;
			case "Symbol_S2":
				return Symbol_S2;
			case "Symbol_S3":
				return Symbol_S3;
			case "Symbol_S4":
				return Symbol_S4;
			case "Symbol_A":
				return Symbol_A;
			case "Symbol_J":
				return Symbol_J;
			case "Symbol_Q":
				return Symbol_Q;
			case "Symbol_K":
				return Symbol_K;
			case "Symbol_Bonus":
				return Symbol_Bonus;
			case "Symbol_Scatter":
				return Symbol_Scatter;
			case "Symbol_Wild":
				return Symbol_Wild;
			}
			// Names must match one of the cases above; any other name returns null, which the
			// sprite getters then index.
			return null;
		}
		private int GetMachineIndex() {
			int machineNumber = BESetting.GetCurrentMachineNumber();
			// For example, machine 3 gives index 2, while 0, a negative number or a number above
			// NumberOfMachines gives defaultMachine.
			if (machineNumber == 0 || machineNumber <= 0 || machineNumber > BESetting.NumberOfMachines) {
				return defaultMachine;
			}
			return machineNumber - 1;
		}

		public void UpdateBackground() {
			int i = GetMachineIndex();
			// FindGameObjectWithTag returns one active object with the tag, and that object must
			// exist and carry an Image.
			GameObject BGHolder = GameObject.FindGameObjectWithTag("Background");
			Image imgBG = BGHolder.GetComponent<Image>();
			imgBG.sprite = Background[i];
		}
		public void UpdateFreeSpinsBackground() {
			int i = GetMachineIndex();
			GameObject BGHolder = GameObject.FindGameObjectWithTag("BackgroundFreeSpins");
			Image imgBG = BGHolder.GetComponent<Image>();
			imgBG.sprite = Background[i];
		}
		public void UpdateSounds() {
			int i = GetMachineIndex();
			// This overwrites the shared audio manager's entries, so the sounds follow this
			// machine until the next call.
			BEAudioManager.instance.audioClip[SlotsSoundsFX.SlotStart] = StartSounds[i];
			BEAudioManager.instance.AudioSourceBGM.clip = SpinSounds[i];
		}

		private Sprite GetSymbolSprite(String symbolName) {
			return SymbolStringToArray(symbolName)[GetMachineIndex()];
		}

		public Sprite GetSymbolSpriteForMachine(String symbolName, int machine) {
			// machine is already 0-based and, unlike the result of GetMachineIndex, is not
			// range-checked.
			return SymbolStringToArray(symbolName)[machine];
		}

		public void SetSymbolSprite(GameObject go, String symbolName) {
			go.GetComponent<Image>().sprite = GetSymbolSprite(symbolName);
		}

		public void UpdateTreasures() {
			UpdateTreasureClosed();
			UpdateTreasureOpenEmpty();
			UpdateTreasureOpenFull();
		}
		public void UpdateTreasureClosed() {
			GameObject[] TreasureHolders = GameObject.FindGameObjectsWithTag("TreasureClosed");
			foreach(GameObject TreasureHolder in TreasureHolders) {
				Image treasure = TreasureHolder.GetComponent<Image>();
				// Tagged objects without an Image are skipped, and FindGameObjectsWithTag does not
				// return inactive objects.
				if (treasure != null) {
					treasure.sprite = TreasureClosed[GetMachineIndex()];
				}
			}
		}
		public void UpdateTreasureOpenEmpty() {
			GameObject[] TreasureHolders = GameObject.FindGameObjectsWithTag("TreasureOpenEmpty");
			foreach(GameObject TreasureHolder in TreasureHolders) {
				Image treasure = TreasureHolder.GetComponent<Image>();
				if (treasure != null) {
					treasure.sprite = TreasureOpenEmpty[GetMachineIndex()];
				}
			}
		}
		public void UpdateTreasureOpenFull() {
			GameObject[] TreasureHolders = GameObject.FindGameObjectsWithTag("TreasureOpenFull");
			foreach(GameObject TreasureHolder in TreasureHolders) {
				Image treasure = TreasureHolder.GetComponent<Image>();
				if (treasure != null) {
					treasure.sprite = TreasureOpenFull[GetMachineIndex()];
				}
			}
		}
	}
}
