using UnityEngine;

namespace BE
{
	public class UISGMessage : MonoBehaviour
	{
		public static void Show(string title, string text, MsgType type, System.Action callback)
		{
			throw new System.NotImplementedException("issue 6, Dialogs");
		}
	}
}
