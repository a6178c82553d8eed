/*
 * Quit-menu popup that puts a promo into the ad object on each enable, reports promo clicks, and
 * hides itself with a click sound.
 */
using UnityEngine;

namespace BE
{
    public class Quit : MonoBehaviour
    {
        public GameObject ad;

        void OnEnable()
        {
            BEAds.DisplayTapdaqQuitMenuPromo(ad);
        }

        public void OnClose()
        {
            BEAudioManager.PlayShortClick();
            UISGGenericPopUp.HideDialog();
        }

        public void OnClickAd()
        {
            BEAds.QuitMenuPromoClicked();
        }
    }
}
