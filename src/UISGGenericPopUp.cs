using System.Collections.Generic;
using UnityEngine;

namespace BE
{
	/// <summary>
	/// Holds the scene's dialogs, indexed by LobbyGenericMsgType and SlotGenericMsgType, and the
	/// stack of those open; the top one gets the back key.
	/// </summary>
	public class UISGGenericPopUp : MonoBehaviour
	{
		public static UISGGenericPopUp instance;

		public GameObject[] LobbyDialogs = new GameObject[(int)LobbyGenericMsgType.Max];
		public GameObject[] SlotDialogs = new GameObject[(int)SlotGenericMsgType.Max];

		private Stack<GameObject> openDialogs = new Stack<GameObject>();

		void Awake()
		{
			instance = this;
		}

		void Update()
		{
			// The scene's controller is made after this, so it sees BackDisabled on this same
			// press and does not also act on it.
			if (openDialogs.Count != 0 && Input.GetKeyDown(KeyCode.Escape))
			{
				SceneLobby.BackDisabled = true;
				SceneSlotGame.BackDisabled = true;
				openDialogs.Peek().SendMessage("OnClose");
			}
		}

		public static void ShowDialog(LobbyGenericMsgType type)
		{
			Open(instance.LobbyDialogs[(int)type]);
		}

		public static void ShowDialog(SlotGenericMsgType type, SlotWinType winType)
		{
			GameObject dialog = instance.SlotDialogs[(int)type];
			Open(dialog);

			if (type == SlotGenericMsgType.WinSplash)
			{
				GenericTimedPopup popup = dialog.GetComponent<GenericTimedPopup>();
				if (winType == SlotWinType.FiveOfAKind)
					popup.Set5OfAKind();
				else if (winType == SlotWinType.BigWin)
					popup.SetBigWin();
				else if (winType == SlotWinType.MegaWin)
					popup.SetMegaWin();
				else if (winType == SlotWinType.SuperMegaWin)
					popup.SetSuperMegaWin();
				else if (winType == SlotWinType.BonusRound)
					popup.SetBonusRound();
			}
		}

		/// <summary>
		/// The dialog goes on the stack before it is activated, so its OnEnable may hide it at
		/// once. The slot's pay table, double game and bonuses open through it too.
		/// </summary>
		public static void Open(GameObject dialog)
		{
			instance.openDialogs.Push(dialog);
			dialog.SetActive(true);
		}

		/// <summary>
		/// Closes the top dialog; each display that BEDisplayManager showed is closed once.
		/// </summary>
		public static void HideDialog()
		{
			Close();
			BEDisplayManager.instance.DisplayClosed();
		}

		/// <summary>
		/// Closes the top dialog, one that is no display of BEDisplayManager.
		/// </summary>
		public static void Close()
		{
			instance.openDialogs.Pop().SetActive(false);
		}

		/// <summary>
		/// Closes every open dialog, those that Open showed directly too, without telling
		/// BEDisplayManager, which is resetting itself. The scenes make the dialogs inactive.
		/// </summary>
		public static void Reset()
		{
			while (instance.openDialogs.Count != 0)
				instance.openDialogs.Pop().SetActive(false);
		}
	}
}
