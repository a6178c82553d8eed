/*
 * Daily goal popup for the spin goal type. On enable it fills the header and the machine picture,
 * and every frame it rebuilds the footer with progress, percentage, reward and time left. Other
 * goal types leave the spins panel untouched.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	public class DailyGoal : MonoBehaviour
	{
		public GameObject Spins;

		public Text SpinsHeader;
		public Text SpinsFooterValues;
		public Image SpinsMachineImage;

		void OnEnable()
		{
			if (BESetting.DG_Type == (int)DailyGoalTypes.Spin)
			{
				BuildSpins ();
			}
		}

		void Update()
		{
			System.TimeSpan span = BEDailyGoal.CalculateTimer();

			if (BESetting.DG_Type == (int)DailyGoalTypes.Spin)
			{
				// Progress 30 of goal 120 gives 0.25, shown as "30/120 (25%)". The int cast
				// truncates, so 119/120 shows 99%.
				float percent = (float)BESetting.DG_Progress/BESetting.DG_Goal;
				
				// Only Hours, Minutes and Seconds are formatted, so whole days in the span are not
				// shown; 1h5m3s reads "01:05:03".
				SpinsFooterValues.text = "<color=#FFC300FF>" + BESetting.DG_Progress + "/" + BESetting.DG_Goal + 
					" (" + ((int)(percent * 100)).ToString() + "%)" + "\n" +
						BESetting.DG_Reward.ToString ("#,###0") + "</color> Coins" + "\n" +
						"<color=#FFC300FF>" + string.Format("{0:D2}:{1:D2}:{2:D2}", 
						                                    span.Hours, 
						                                    span.Minutes, 
						                                    span.Seconds) + 
						"</color>";
			}
		}

		public void BuildSpins()
		{
			Spins.SetActive(true);

			SpinsHeader.text = "Today's goal is:\nMake <color=#FFC300FF>" + BESetting.DG_Goal + "</color> spins\n" +
				"\nIn slot machine:";

			// DG_World is 1-based, so world 1 reads Machines[0]. The machine must hold at least
			// two Images in itself and its children, and the second one's sprite is used.
			SpinsMachineImage.sprite = SceneLobby.instance.Machines[BESetting.DG_World-1].GetComponentsInChildren<Image>()[1].sprite;

			// Calling Update directly fills the footer at once instead of waiting for the first
			// frame.
			Update();
		}

		public void OnGoToMachine()
		{
			SceneLobby.instance.StartMachine(BESetting.DG_World);
		}

		void OnClose()
		{
			UISGGenericPopUp.HideDialog();
		}
	}
}
