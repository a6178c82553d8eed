using UnityEngine;

namespace BE
{
	/// <summary>
	/// The shop of each scene, a display of BEDisplayManager that the back key closes: coin packs bought through the app
	/// store, and coins for a reward ad.
	/// </summary>
	public class UISGShop : MonoBehaviour
	{
		public static UISGShop instance;

		void Awake()
		{
			instance = this;
			gameObject.SetActive(false);
		}

		public static void Show()
		{
			BESetting.isShopOpen = true;
			UISGGenericPopUp.Open(instance.gameObject);
		}

		/// <summary>
		/// Buys the pack at that index of BEIAPItems.Items; only a paid answer gives its coins.
		/// </summary>
		public void OnBuy(int index)
		{
			BEAudioManager.PlayShortClick();
			BEIAPItems.Item item = BEIAPItems.Items[index];
			BEAnalytics.itemSelected(item.name);

			Stores.AppStore.Purchase(item.name, paid => {
				if (paid)
				{
					BEAnalytics.itemPurchased(item.id, item.price, item.coins);
					BESetting.ChangeGoldDeltaSaveUpdate(item.coins);
				}
				else
				{
					BEAnalytics.itemNotPurchased(item.id);
					UISGMessage.Show("Purchase failed", "The purchase did not go through.", MsgType.Ok, null);
				}
			});
		}

		public void OnWatchAd()
		{
			BEAudioManager.PlayShortClick();
			BEAnalytics.storeClickedOnRewardAd(BEAnalytics.Consts.RewardAd);
			BEAds.ShowRewardAdForCoins(OnAdWatched);
		}

		void OnAdWatched()
		{
			int coins = BEIAPItems.CoinsForWatchingAd();
			BEAnalytics.storeReceivedCoinsFromRewardAd(coins);
			BESetting.ChangeGoldDeltaSaveUpdate(coins);
		}

		public void OnClose()
		{
			BEAudioManager.PlayShortClick();
			BEAnalytics.storeClose();
			BESetting.isShopOpen = false;
			UISGGenericPopUp.HideDialog();
		}
	}
}
