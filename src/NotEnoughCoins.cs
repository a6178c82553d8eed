/*
 * Out-of-coins popup offering the shop or a reward ad. A completed ad pays CoinsForWatchingAd
 * through a coin trail from the ad button, and the trail's end hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	public class NotEnoughCoins : MonoBehaviour
	{
		public UnityEngine.UI.Text AdButtonText;
		private bool isClosing;

		void OnEnable()
		{
			AdButtonText.text = "Watch ad = <color=#B46801FF>" + BEIAPItems.CoinsForWatchingAd().ToString("#,###0") + "</color> coins";
			isClosing = false;
		}
		
		public void onBuyCoins()
		{
			UISGGenericPopUp.HideDialog();
			
			BEAnalytics.storeOpen();
			BEDisplayManager.instance.DisplayShop(DisplayPriority.Low);
		}

		public void onWatchAd()
		{
			// This value is read only for the analytics call; the payout is read again on success.
			int coinsToGive = BEIAPItems.CoinsForWatchingAd();

			BEAds.ShowRewardAdForCoins (new BEAds.Action(OnShowAdSuccess));

			BEAnalytics.notEnoughCoinsClickedOnRewardAd(coinsToGive);
		}

		public void OnShowAdSuccess()
		{
			// The guard is reset on enable and keeps a repeated success callback from paying
			// twice.
			if (!isClosing) 
			{
				isClosing = true;
				
				BEAnalytics.storeReceivedCoinsFromRewardAd(BEIAPItems.CoinsForWatchingAd());
				
				BEAnimatedTrail.instance.PlayCoinsTrailAnim(BEIAPItems.CoinsForWatchingAd(), AdButtonText.gameObject, null, null, OnClose);
			}
		}
		
		public void OnClose()
		{
			UISGGenericPopUp.HideDialog();
		}
	}
}
