using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	/// <summary>
	/// The wheel bonus: the spin button turns the wheel for SpinTime seconds, then the reward is
	/// paid through the coin trail.
	/// </summary>
	public class UISGBonus2 : MonoBehaviour
	{
		public static UISGBonus2 instance;

		public Button SpinButton;
		public Text Prize;
		public float SpinTime = 3;
		private int reward;

		void Awake()
		{
			instance = this;
			gameObject.SetActive(false);
		}

		public static void Show(int reward)
		{
			instance.reward = reward;
			instance.Prize.text = "Spin the wheel!";
			instance.SpinButton.interactable = true;
			UISGGenericPopUp.Open(instance.gameObject);
		}

		public void OnSpin()
		{
			SpinButton.interactable = false;
			StartCoroutine(Spin());
		}

		IEnumerator Spin()
		{
			BEAudioManager.SoundPlay(SlotsSoundsFX.SpinTheWheel);
			Prize.text = "Spinning...";
			yield return new WaitForSeconds(SpinTime);
			Prize.text = "You won " + reward.ToString("#,###0") + " coins!";
			BEAnalytics.wheelBonus(reward);
			BEAnimatedTrail.instance.PlayCoinsTrailAnim(reward, SpinButton.gameObject, null, UISGBonus1.End);
		}
	}
}
