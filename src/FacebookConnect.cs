/*
 * Social connect popup. Connect hands success and failure callbacks to BESocial.FBConnect, and
 * success pays a one-time, experience-based bonus through a coin trail. Cancel, close and failure
 * log their outcome and hide the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	public class FacebookConnect : MonoBehaviour
	{
		public Button ConnectButton;
		private bool isClosing;
		
		void OnEnable()
		{
			// When the player is not eligible, the dialog hides as soon as it opens.
			if (!BESocial.isEligableToOpenFBConnectDialog())
			{
				UISGGenericPopUp.HideDialog();
			}
			
			isClosing = false;
		}

		public void OnClose()
		{
			OnCancel();
		}

		public void OnCancel()
		{
			if (!isClosing)
			{
				isClosing = true;
				
				BEAnalytics.FBDismissed();
				
				UISGGenericPopUp.HideDialog();
			}
		}

		public void onConnectSuccess()
		{
			BESocial.UpdateLocalFBPicture();

			BEAnalytics.FBConnected();

			if (!BESetting.hasConnectedToFBBefore)
			{
				BEAnimatedTrail.instance.PlayCoinsTrailAnim(BEExperienceManager.GetFBConnectBonus(BESetting.Experience), 
					                                            ConnectButton.gameObject, null, null, onCoinsTrailEnd);
				// Blocks cancel and close while the bonus trail plays. The saved flag keeps later
				// connects from paying again.
				isClosing = true;
				BESetting.ChangeHasConnectedToFBBefore(true);
			}
			else
				UISGGenericPopUp.HideDialog();
		}  

		public void onCoinsTrailEnd()
		{
			UISGGenericPopUp.HideDialog();
		}
		
		public void onConnectFailed()
		{
			BEAnalytics.FBFailed();
			UISGGenericPopUp.HideDialog();
		}

		public void onConnect()
		{
			BESocial.FBConnect(onConnectSuccess, onConnectFailed);
		}
	}
}
