using UnityEngine;

namespace BE
{
	public class UISGShop : MonoBehaviour
	{
		public static void Show()
		{
			throw new System.NotImplementedException("issue 7, The shop");
		}
	}
}
