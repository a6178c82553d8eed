/*
 * Options popup whose toggles mute music and sound, saving the volume at once. It also offers
 * rate-us and privacy-policy buttons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	public class OptionsMenu : MonoBehaviour
	{
		public Toggle uiMusicToggle;
		public Toggle uiSoundToggle;
		
		void OnEnable()
		{
			// A toggle is on when its volume is 0, so on means muted.
			uiMusicToggle.isOn = BESetting.MusicVolume != 0 ? false : true;
			uiMusicToggle.onValueChanged.AddListener(MusicToggled);
			
			uiSoundToggle.isOn = BESetting.SoundVolume != 0 ? false : true;
			uiSoundToggle.onValueChanged.AddListener(SoundToggled);
		}

		public void MusicToggled(bool value)
		{
			Debug.Log("MusicToggled " + value);
			BEAudioManager.PlayShortClick();
			// Volume is stored only as 0 or 100. Toggling on pauses music; toggling off resumes it
			// only in the lobby and only if it is not already playing.
			BESetting.MusicVolume = value ? 0 : 100;
			BESetting.Save ();

			if(value)
			{
				BEAudioManager.MusicPause();
			}
			else if (!BEAudioManager.MusicIsPlaying())
			{
				if(BESetting.currentScene == Scene.Lobby)
					BEAudioManager.MusicPlay();
			}
		}
		
		public void SoundToggled(bool value)
		{
			BEAudioManager.PlayShortClick();
			BESetting.SoundVolume = value ? 0 : 100;
			BESetting.Save ();
		}
		
		public void OnClose()
		{	
			BEAudioManager.PlayShortClick();
			UISGGenericPopUp.HideDialog();
		}
		
		public void OnButtonRateUs()
		{
			BEAudioManager.PlayShortClick();
			BEAnalytics.RateUsPressed();
			
			// Opens the rating popup as a nested display, choosing the lobby or slot-game variant
			// by the current scene.
			if (BESetting.currentScene == Scene.Lobby)
			{
				BEDisplayManager.instance.DisplayLobbyGenericPopUp(LobbyGenericMsgType.RateUs, DisplayPriority.Nested);
			}
			else
			{
				BEDisplayManager.instance.DisplaySlotGenericPopUp(SlotGenericMsgType.RateUs, SlotWinType.None, DisplayPriority.Nested);
			}
		}
		
		public void OnButtonPrivacyPolicy()
		{
			Application.OpenURL(BESetting.privacyPolicy);
		}
	}
}
