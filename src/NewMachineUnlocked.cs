/*
 * Popup for a newly unlocked machine. It shows four symbol sprites of the newest machine, then
 * either dismisses or loads that machine's slot game. The slot-game splash state is cleared once
 * per opening.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace BE
{
	public class NewMachineUnlocked : MonoBehaviour
	{
		public Image S1;
		public Image S2;
		public Image S3;
		public Image S4;

		private int newMachineNumber;
		private bool isClosing;

		void OnEnable()
		{
			// Unlocked count minus one is the newest machine's zero-based index, so 3 unlocked
			// machines gives 2.
			newMachineNumber = BEExperienceManager.GetUnlockedMachines(BESetting.Experience) - 1;

			S1.sprite = SkinHandler.instance.GetSymbolSpriteForMachine("Symbol_S1", newMachineNumber);
			S2.sprite = SkinHandler.instance.GetSymbolSpriteForMachine("Symbol_S2", newMachineNumber);
			S3.sprite = SkinHandler.instance.GetSymbolSpriteForMachine("Symbol_S3", newMachineNumber);
			S4.sprite = SkinHandler.instance.GetSymbolSpriteForMachine("Symbol_S4", newMachineNumber);

			BEAudioManager.SoundPlay (SlotsSoundsFX.MachineUnlock);
			isClosing = false;
		}

		public void OnGoToNewMachine()
		{
			BEAnalytics.goToNewMachineUnlocked(newMachineNumber);
			BEAnalytics.leaveScene();
			// Dismissing first clears the splash state and hides the dialog; the scene is then set
			// before SlotGame loads.
			OnDismiss();

			BESetting.currentScene = Scene.Machines[newMachineNumber];
			UnityEngine.SceneManagement.SceneManager.LoadScene("SlotGame");

		}

		public void OnDismiss()
		{
			if (!isClosing) 
			{
				isClosing = true;
				SlotGame.instance.SplashCount [(int)PopUpMsgType.NewMachineUnlocked] = 0;
				SlotGame.instance.InSplashShow = false;
				UISGGenericPopUp.HideDialog ();
			}
		}
		
		public void OnClose()
		{
			OnDismiss();
		}
	}
}
