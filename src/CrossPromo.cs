/*
 * Lobby promo popup that puts a promo into the ad object each time it is enabled, reports promo
 * clicks, and closes with a click sound.
 */
using UnityEngine;

namespace BE
{
	public class CrossPromo : MonoBehaviour
	{
		public GameObject ad;

		void OnEnable()
		{
			BEAds.DisplayTapdaqLobbyPromo(ad);
		}
		
		public void OnClose()
		{	
			BEAudioManager.PlayShortClick();
			UISGGenericPopUp.HideDialog();
		}
		
		public void OnClickAd()
		{
			BEAds.LobbyPromoClicked();
		}
	}
}
