using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	/// <summary>
	/// The treasure bonus: the chosen box opens full and pays the reward through the coin trail,
	/// the others open empty.
	/// </summary>
	public class UISGBonus1 : MonoBehaviour
	{
		public static UISGBonus1 instance;

		public Button[] Boxes;
		public Text Prize;
		private int reward;

		void Awake()
		{
			instance = this;
			gameObject.SetActive(false);
		}

		public static void Show(int reward)
		{
			instance.reward = reward;
			instance.Prize.text = "Choose a treasure!";
			foreach (Button box in instance.Boxes)
			{
				box.tag = "TreasureClosed";
				box.interactable = true;
			}
			UISGGenericPopUp.Open(instance.gameObject);
			// SkinHandler finds the boxes by their tags only while they are active.
			SkinHandler.instance.UpdateTreasures();
			BEAudioManager.SoundPlay(SlotsSoundsFX.ChooseABox);
		}

		public void OnChoose(int index)
		{
			for (int i = 0; i < Boxes.Length; i++)
			{
				Boxes[i].tag = i == index ? "TreasureOpenFull" : "TreasureOpenEmpty";
				Boxes[i].interactable = false;
			}
			SkinHandler.instance.UpdateTreasures();
			Prize.text = "You won " + reward.ToString("#,###0") + " coins!";
			BEAnalytics.treasureBonus(reward);
			BEAnimatedTrail.instance.PlayCoinsTrailAnim(reward, Boxes[index].gameObject, null, End);
		}

		/// <summary>
		/// Frees the bonus splash slot so the machine's splashes go on.
		/// </summary>
		public static void End()
		{
			SlotGame.instance.SplashCount[5] = 0;
			SlotGame.instance.InSplashShow = false;
			UISGGenericPopUp.HideDialog();
		}
	}
}
