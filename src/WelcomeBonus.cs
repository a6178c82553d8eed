/*
 * First-run popup that pays welcomeBonus once. Claiming and closing both take the guarded claim
 * path.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	public class WelcomeBonus : MonoBehaviour
	{
		public int welcomeBonus = 10000;
		public UnityEngine.UI.Text GameName;
		public UnityEngine.UI.Button ClaimButton;
		private bool isClosing;
		
		void OnEnable()
		{
			GameName.text = BESetting.GameName + "!";
			isClosing = false;
		}

		public void OnClose()
		{	
			OnClaim();
		}
		
		public void OnClaim()
		{
			if (!isClosing) 
			{
				isClosing = true;
				
				// The redeemed flag is saved before the coin trail starts. If it was already set,
				// the dialog just hides without paying.
				if (!BESetting.hasRedeemedWelcomeBonus)
				{
					BESetting.hasRedeemedWelcomeBonus = true;
					BESetting.Save();
					BEAnimatedTrail.instance.PlayCoinsTrailAnim(welcomeBonus, ClaimButton.gameObject, null, null, OnCoinsTrailEnd);
				}
				else
					UISGGenericPopUp.HideDialog();
			}
		}

		public void OnCoinsTrailEnd()
		{
			UISGGenericPopUp.HideDialog();
		}
	}
}
