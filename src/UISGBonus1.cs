using UnityEngine;

namespace BE
{
	public class UISGBonus1 : MonoBehaviour
	{
		public static void Show(int reward)
		{
			throw new System.NotImplementedException("issue 6, Dialogs");
		}
	}
}
