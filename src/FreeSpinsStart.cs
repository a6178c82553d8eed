/*
 * Timed slot-game splash announcing newly won free spins with a sound. It closes after timeToLive
 * seconds or on any touch or key, reporting its splash type before hiding.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	public class FreeSpinsStart : MonoBehaviour
	{
		public float timeToLive = 3;
		private float fLife;
		
		void OnEnable()
		{
			fLife = 0;
			
			gameObject.GetComponentInChildren<Text>().text = "Congratulations!\nYou won <color=#B46801FF>" + SlotGame.instance.gameResult.NewFreeSpinCount + "</color> free spins!";

			BEAudioManager.SoundPlay(SlotsSoundsFX.FreeSpins);
		}
		
		void Update ()
		{
			fLife += Time.deltaTime;
			
			if (fLife >= timeToLive || Input.touchCount > 0 || Input.anyKeyDown)
			{
				SceneSlotGame.instance.OnSplashHide((int)PopUpMsgType.FreeSpinsStart);
				UISGGenericPopUp.HideDialog ();
			}
		}
		
		public void OnClose()
		{
			
		}
	}
}
