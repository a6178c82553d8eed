/*
 * Level-up popup. On enable it works out the new level, bonus and max bet from experience, and
 * marks a new-machine splash when this level unlocks a machine. Most content starts hidden, and
 * Update reveals the parts one second apart. Collect pays the plain bonus, or, with the share mark
 * on, posts a share whose success pays the larger share bonus. Both pay paths go through a coin
 * trail whose end clears the level-up splash and hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TextFx;

namespace BE
{
	public class LevelUp : MonoBehaviour
	{
		public Text LevelLabel;
		public Text MaxBetLabel;
		public Text BonusLabel;
		public Text BonusCoinsLabel;
		public Image CoinsImage;
		public GameObject CollectButton;
		public GameObject CollectGoldImage;
		public GameObject ShareButton;
		public GameObject ShareMark;
		public TextFxUGUI ShareBonusText;
		/// <summary>
		/// Extra percent paid when the player shares; 20 turns a bonus of 1000 into 1200.
		/// </summary>
		public int bonusPercent = 20;
		
		private int bonus;
		private int bonusWithShareBonus;
		private int newLevel;
		private bool newMachine;
		
		// Our "age"
		private float fAge;
		
		// Helper for when sub-strings should be revealed
		private const float firstTextAddTime = 1.0f;
		private const float secondTextAddTime = 2.0f;
		private const float thirdTextAddTime = 3.0f;
		private const float fourthTextAddTime = 4.0f;
		private const float TotalTextAddTime = 5.0f;
		private bool doneAnimating;
		private bool isClosing;

		void OnEnable()
		{
			long experience = BESetting.Experience;
			
			newLevel = BEExperienceManager.GetLevelForExperience (experience);

			bonus = BEExperienceManager.GetLevelUpBonus (experience);

			// Integer math truncates: a bonus of 999 at 20 percent gives 999*120/100 = 1198.
			bonusWithShareBonus = bonus * (100 + bonusPercent) / 100;

			int maxBet = BEExperienceManager.GetMaxBetPerLineByXP (experience);

			// check if unlocked new machine
			newMachine = BEExperienceManager.HasMachineUnlockedByLevel(newLevel-1, newLevel);
			
			// machine is not even used, just machine count
			if (newMachine)
			{
				BEAnalytics.machineUnlocked(BEExperienceManager.GetUnlockedMachines(experience));
				// Sets the NewMachineUnlocked splash count to 1, which OnCollect reads later to
				// choose the trail call.
				SlotGame.instance.SplashCount[(int)PopUpMsgType.NewMachineUnlocked] = 1;
			}
			
			BEAnalytics.levelUp (newLevel);

			fAge = 0.0f;

			LevelLabel.text = newLevel.ToString();
			MaxBetLabel.text = "Max bet is now: <color=#FFC300FF>" + maxBet.ToString ("#,###0") + "</color>";

			// Max bet, bonus texts, coin image and buttons start hidden; Update reveals them in
			// stages.
			MaxBetLabel.gameObject.SetActive (false);
			BonusLabel.gameObject.SetActive (false);
			BonusCoinsLabel.text = bonusWithShareBonus.ToString ("#,###0");
			BonusCoinsLabel.gameObject.SetActive (false);
			CoinsImage.gameObject.SetActive (false);
			CollectButton.SetActive (false);
			CollectButton.GetComponentInChildren<Text> ().text = "Collect +      ";
			CollectGoldImage.SetActive (true);
			ShareButton.SetActive (false);
			ShareMark.SetActive (true);
			ShareBonusText.text = "+" + bonusPercent + "% Bonus";

			BEAudioManager.SoundPlay (SlotsSoundsFX.LevelUp);
			BEAudioManager.instance.SoundPlayCoroutine (SlotsSoundsFX.LevelUpVoice, 3);

			isClosing = false;
			doneAnimating = false;
			// Applies the saved share preference last. When sharing is off, this overrides the
			// share-on labels set above.
			SetShare (BESetting.shouldSetShareButton);
		}

		void Update ()
		{
			fAge += Time.deltaTime;
			// Reveals run only during the first 5 seconds: max bet at 1, bonus label at 2, coins
			// at 3, and buttons at 4. At 4 seconds doneAnimating also turns on, which allows
			// closing.
			if (fAge <= TotalTextAddTime) 
			{
				if (fAge >= firstTextAddTime) 
				{
					MaxBetLabel.gameObject.SetActive(true);
				}

				if (fAge >= secondTextAddTime) 
				{
					BonusLabel.gameObject.SetActive (true);
				}

				if (fAge >= thirdTextAddTime) 
				{
					BonusCoinsLabel.gameObject.SetActive (true);
					CoinsImage.gameObject.SetActive (true);
				}

				if (fAge >= fourthTextAddTime) 
				{
					CollectButton.SetActive (true);
					ShareButton.SetActive (true);
					doneAnimating = true;
				}
			}
		}
		
		public void OnCollect()
		{
			// With the share mark on, collecting pays nothing yet; payment waits for
			// OnShareSuccess.
			if(ShareMark.activeSelf)
			{
				BESocial.FBShare("I'm now level " + newLevel + " and I won " + bonusWithShareBonus + " coins!", 
				                 "I love playing " + BESetting.GameName + "! Come join me!",
				                 OnShareSuccess);
			}
			else 
			{
				if (!isClosing) 
				{
					isClosing = true;
					
					BEAnalytics.levelUpBonus(bonus);

                    // A pending new-machine splash picks the four-argument trail call, with
                    // OnCoinsTrailEnd in the fourth position.
                    if (SlotGame.instance.SplashCount[(int)PopUpMsgType.NewMachineUnlocked] == 1)
                        BEAnimatedTrail.instance.PlayCoinsTrailAnim(bonus, CollectButton,null, OnCoinsTrailEnd);
                    else
                        BEAnimatedTrail.instance.PlayCoinsTrailAnim(bonus, CollectButton, null, null, OnCoinsTrailEnd);
				}
			}
		}

		public void SetShare(bool isActive)
		{
			if(isActive)
			{
				ShareMark.SetActive(true);
				BonusCoinsLabel.text = bonusWithShareBonus.ToString("#,###0");
				CollectButton.GetComponentInChildren<Text> ().text = "Collect +      ";
				CollectGoldImage.SetActive(true);
			}
			else
			{
				ShareMark.SetActive(false);
				BonusCoinsLabel.text = bonus.ToString("#,###0");
				CollectButton.GetComponentInChildren<Text> ().text = "Collect";
				CollectGoldImage.SetActive(false);
			}
		}

		public void OnShare()
		{
			// Flips the saved preference from the mark's current state, saves it, then redraws the
			// labels to match.
			BESetting.shouldSetShareButton = !ShareMark.activeSelf;
			BESetting.Save();
			SetShare(BESetting.shouldSetShareButton);
		}
		
		void OnShareSuccess()
		{
			// Pays once: blocks a second share and a later collect from paying again.
			if (isClosing)
				return;
			isClosing = true;
			BEAnalytics.levelUpBonusWithShare(bonusWithShareBonus);
			BEAnimatedTrail.instance.PlayCoinsTrailAnim(bonusWithShareBonus, CollectButton,null, null, OnCoinsTrailEnd);
		}

		public void OnCoinsTrailEnd()
		{
			// Clearing the splash count and InSplashShow ends the level-up splash in the slot
			// game.
			SlotGame.instance.SplashCount [(int)PopUpMsgType.LevelUp] = 0;
			SlotGame.instance.InSplashShow = false;
			UISGGenericPopUp.HideDialog ();
		}

		public void OnClose()
		{
			// Closing is ignored until the buttons are shown. After that it turns sharing off, so
			// closing pays the plain bonus without posting.
			if(!doneAnimating)
				return;

			ShareMark.SetActive(false);
			OnCollect();
		}
	}
}
