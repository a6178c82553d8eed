/*
 * Timed win banner for the slot game. Each enable restarts the text animation, and a Set method
 * picks the message, sound and coin fountain rate. Update closes the banner after timeToLive
 * seconds or on any touch or key, and also stops and hides the fountain.
 */
using UnityEngine;
using TMPro;
using TextFx;

namespace BE
{
	public class GenericTimedPopup : MonoBehaviour 
	{
		public TextFxTextMeshProUGUI textFXObject;
		public TextMeshProUGUI msgHolder;
		public ParticleSystem CoinsFountain;
		public float timeToLive = 5;
		private float fLife;
		
		void OnEnable()
		{
			fLife = 0;
			
			textFXObject.AnimationManager.ResetAnimation ();
			textFXObject.AnimationManager.PlayAnimation (0, 0);
		}
		
		void Update ()
		{
			fLife += Time.deltaTime;
			
			if (fLife >= timeToLive || Input.touchCount > 0 || Input.anyKeyDown)
			{
				SceneSlotGame.instance.OnSplashHide((int)PopUpMsgType.GenericTimedPopup);
				UISGGenericPopUp.HideDialog ();

				CoinsFountain.Stop ();
				CoinsFountain.gameObject.SetActive (false);
			}
		}
		
		public void SetText(string msg)
		{
			msgHolder.text = msg;
		}

		/// <summary>
		/// Turns the fountain on and sets its emission per second. The rates grow with win size,
		/// from 10 for a big win to 50 for a super mega win.
		/// </summary>
		void PlayCoinsFountain(int emissionRate)
		{
			CoinsFountain.gameObject.SetActive (true);
			var emission = CoinsFountain.emission;
			emission.rateOverTime = emissionRate;
			CoinsFountain.Play ();
		}

		public void Set5OfAKind()
		{
			PlayCoinsFountain (30);
			SetText ("5 of a Kind!");
			BEAudioManager.SoundPlay(SlotsSoundsFX.FiveOfAKind);
		}
		
		public void SetMegaWin()
		{
			PlayCoinsFountain (20);
			SetText ("Mega Win!");
			BEAudioManager.SoundPlay(SlotsSoundsFX.MegaWin);

			// Mega and super mega wins also vibrate the device.
			Handheld.Vibrate ();
		}

		public void SetBigWin()
		{
			PlayCoinsFountain (10);
			SetText ("Big Win!");
			BEAudioManager.SoundPlay(SlotsSoundsFX.BigWin);
		}
		
		public void SetSuperMegaWin()
		{
			PlayCoinsFountain (50);
			SetText ("Super Mega Win!");
			BEAudioManager.SoundPlay(SlotsSoundsFX.SuperMegaWin);

			Handheld.Vibrate ();
		}
		
		/// <summary>
		/// The bonus round starts no coin fountain.
		/// </summary>
		public void SetBonusRound()
		{
			SetText ("Bonus Round!");
			BEAudioManager.SoundPlay(SlotsSoundsFX.BonusRound);
		}
		
		public void OnClose()
		{
			
		}
	}
}
