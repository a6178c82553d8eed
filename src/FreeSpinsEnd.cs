/*
 * Timed slot-game splash summing up a finished free-spins round. It closes after timeToLive
 * seconds or on any touch or key, reporting its splash type first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	public class FreeSpinsEnd : MonoBehaviour
	{
		public float timeToLive = 3;
		private float fLife;
		
		void OnEnable()
		{
			fLife = 0;
			
			int winsWihoutMultiplier = SlotGame.instance.gameResult.FreeSpinTotalWins;
			
			// Total wins of 0 or less show the no-win text; 12500 is shown as "12,500".
			if (winsWihoutMultiplier > 0)
				gameObject.GetComponentInChildren<Text>().text = "Free Spins completed!\nYou earned <color=#B46801FF>" + winsWihoutMultiplier.ToString("#,###0") + "</color> coins!";
			else
				gameObject.GetComponentInChildren<Text>().text = "Free Spins completed!\nUnfortunately, no coins won but don't give up!";
		}
		
		void Update ()
		{
			fLife += Time.deltaTime;
			
			if (fLife >= timeToLive || Input.touchCount > 0 || Input.anyKeyDown)
			{
				SceneSlotGame.instance.OnSplashHide((int)PopUpMsgType.FreeSpinsEnd);
				UISGGenericPopUp.HideDialog ();
			}
		}
		
		public void OnClose()
		{
			
		}
	}
}
