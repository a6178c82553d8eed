using UnityEngine;

namespace BE
{
	public class UISGPayTable : MonoBehaviour
	{
		public static void Show(SlotGame slot)
		{
			throw new System.NotImplementedException("issue 6, Dialogs");
		}
	}
}
