/*
 * Timed slot-game splash announcing the completed daily goal and its reward. It closes after
 * timeToLive seconds or on any touch or key, reporting its splash type to the scene before hiding.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	public class DailyGoalCompleted : MonoBehaviour
	{
		public float timeToLive = 3;
		private float fLife;
		
		void OnEnable()
		{
			fLife = 0;
			
			gameObject.GetComponentInChildren<Text>().text = "Daily goal completed!\nGo back to lobby to claim\n<color=#FFC300FF>" + BESetting.DG_Reward.ToString("#,###0") + "</color> coins!";
		}
		
		void Update ()
		{
			fLife += Time.deltaTime;
			
			if (fLife >= timeToLive || Input.touchCount > 0 || Input.anyKeyDown)
			{
				SceneSlotGame.instance.OnSplashHide((int)PopUpMsgType.DailyGoalCompleted);
				UISGGenericPopUp.HideDialog ();
			}
		}
		
		public void OnClose()
		{
			
		}
	}
}
