/*
 * Daily reward popup where claiming and closing run the same claim. The claim takes the amount
 * from the rewards interface, animates coins from the claim button and logs it. When the animation
 * ends, the dialog hides and the notification prompt is raised.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	public class DailyBonus : MonoBehaviour
	{
		public DailyRewardsInterface DailyRewardInterfaceScript;
		public Button ClaimButton;
		private bool isClosing;

		void OnEnable()
		{
			BEAudioManager.SoundPlay(LobbySoundsFX.DailyReward);
			isClosing = false;
		}

		public void OnClose()
		{	
			OnButtonClaim();
		}

		public void OnButtonClaim()
		{
			// isClosing is reset in OnEnable, so a second tap or a close during the coin trail
			// does nothing, and the reward is claimed once per opening.
			if (!isClosing) 
			{
				isClosing = true;
				BEAudioManager.SoundPlay(LobbySoundsFX.CollectCoins);
				int bonusRewardedToManager = DailyRewardInterfaceScript.OnClaimClick();
				BEAnimatedTrail.instance.PlayCoinsTrailAnim(bonusRewardedToManager, ClaimButton.gameObject, null, null, OnCoinTrailEnd);
				BEAnalytics.dailyBonus(bonusRewardedToManager);
			}
		}

		public void OnCoinTrailEnd()
		{
			UISGGenericPopUp.HideDialog();
			BENotifications.RaiseEnableNotificationDialog();
		}
	}
}
