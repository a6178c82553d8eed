using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	/// <summary>
	/// A message of the scene with its title, its text and an OK button. It is no display of
	/// BEDisplayManager, so it may show over one; it is on the dialogs' stack, so the back key
	/// closes it as OK does.
	/// </summary>
	public class UISGMessage : MonoBehaviour
	{
		public static UISGMessage instance;

		public Text Title;
		public Text Message;
		private System.Action callback;

		void Awake()
		{
			instance = this;
			gameObject.SetActive(false);
		}

		/// <summary>
		/// MsgType has only Ok.
		/// </summary>
		public static void Show(string title, string text, MsgType type, System.Action callback)
		{
			instance.Title.text = title;
			instance.Message.text = text;
			instance.callback = callback;
			UISGGenericPopUp.Open(instance.gameObject);
		}

		public void OnClose()
		{
			BEAudioManager.PlayShortClick();
			UISGGenericPopUp.Close();
			if (callback != null)
				callback();
		}
	}
}
