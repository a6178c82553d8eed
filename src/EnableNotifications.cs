/*
 * Popup offering a coin bonus for turning on notifications. Enabling pays enableBonus through a
 * coin trail and hides when the trail ends, while Later or Close hides at once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	public class EnableNotifications : MonoBehaviour
	{
		public int enableBonus = 1500;
		public Text BonusText;
		public Button EnableButton;
		private bool isClosing;
		
		void OnEnable()
		{
			BEAnalytics.askedForNotificationPerm();

			BonusText.text = enableBonus.ToString("#,###0") + " Bonus coins!";
			isClosing = false;
		}
		
		public void onEnableNotifications()
		{
			// isClosing is reset on each enable and lets only the first choice take effect, so
			// enabling cannot pay twice and Later cannot follow it.
			if (!isClosing) 
			{
				isClosing = true;
				BEAnalytics.notificationPermEnable();
				BENotifications.EnableNotifications();
				BEAnimatedTrail.instance.PlayCoinsTrailAnim(enableBonus, EnableButton.gameObject, null, null, onCoinsTrailEnd);
			}
		}

		public void onCoinsTrailEnd()
		{
			UISGGenericPopUp.HideDialog();
		}
		
		public void onLater()
		{
			if (!isClosing) 
			{
				isClosing = true;
				BEAnalytics.notificationPermDismiss();
				UISGGenericPopUp.HideDialog();
			}
		}
		
		public void OnClose()
		{
			onLater();
		}
	}
}
