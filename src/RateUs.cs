using UnityEngine;

namespace BE
{
	public class RateUs : MonoBehaviour
	{
		public GameObject StartDialog;
		public GameObject PositiveRatingDialog;
		public GameObject NegativeRatingDialog;
		
		void OnEnable()
		{
			StartDialog.SetActive(true);
			PositiveRatingDialog.SetActive(false);
			NegativeRatingDialog.SetActive(false);
		}
		
		public void OnPositiveRating()
		{
			UpdateRateUsSettings();
			
			StartDialog.SetActive(false);
			PositiveRatingDialog.SetActive(true);
			NegativeRatingDialog.SetActive(false);
			
			BEAnalytics.RateUsPositive();
		}
		
		public void OnNegativeRating()
		{
			UpdateRateUsSettings();
			
			StartDialog.SetActive(false);
			PositiveRatingDialog.SetActive(false);
			NegativeRatingDialog.SetActive(true);
			
			BEAnalytics.RateUsNegative();
		}
		
		public void OnLater()
		{
			BEAnalytics.RateUsLater();
			Close();
		}
		
		public void OnDismiss()
		{
			BEAnalytics.RateUsDismiss();
			Close();
		}
		
		public void OnClose()
		{
			OnDismiss();
		}
		
		public void OnRateNow()
		{
			Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
			
			BEAnalytics.RateUsRatePressed();

			Close();
		}
		
		public void OnFeedback()
		{
			string mail = "support@studio.example";
			
			string subject = "Feedback for " + Application.productName + " (v" + Application.version + ", ";
			
			#if UNITY_IPHONE
			subject += "iOS)"; 
			#elif UNITY_ANDROID
			subject += "Android)";
			#endif
			
			Application.OpenURL("mailto:" + mail + "?subject=" + System.Uri.EscapeDataString(subject));

			BEAnalytics.RateUsFeedback();

			Close();
		}
		
		private void UpdateRateUsSettings()
		{
			BESetting.RATEUS_LastVersionRated = Application.version;
			BESetting.ResetRateUsCounts();
			BESetting.Save();
		}
		
		private void Close()
		{
			if(SlotGame.instance)
			{
				SlotGame.instance.SplashCount [(int)PopUpMsgType.RateUs] = 0;
				SlotGame.instance.InSplashShow = false;
			}
			UISGGenericPopUp.HideDialog ();
		}
	}
}
