using UnityEngine;

namespace BE
{
	public class UIDoubleGame : MonoBehaviour
	{
		public static void Show(int gameWin)
		{
			throw new System.NotImplementedException("issue 6, Dialogs");
		}
	}
}
