using System.Collections;
using UnityEngine;

namespace BE
{
	/// <summary>
	/// The scene's sound: each scene has one, with its clips indexed by SlotsSoundsFX in the slot
	/// scene and by LobbySoundsFX in the lobby.
	/// </summary>
	public class BEAudioManager : MonoBehaviour
	{
		public static BEAudioManager instance;

		public AudioClip[] audioClip;
		public AudioSource AudioSourceBGM;
		public AudioSource AudioSourceFX;

		const float FadeTime = 0.5f;

		/// <summary>
		/// Volume change a second of the running music fade: above 0 in, below 0 out, 0 none.
		/// </summary>
		private float fade;

		void Awake()
		{
			instance = this;
		}

		/// <summary>
		/// Moves the music volume along the fade; a fade out ends by pausing the music.
		/// </summary>
		void Update()
		{
			if (fade == 0)
				return;

			float full = BESetting.MusicVolume / 100f;
			float volume = AudioSourceBGM.volume + fade * Time.deltaTime;
			if (fade > 0 && volume >= full)
			{
				volume = full;
				fade = 0;
			}
			else if (fade < 0 && volume <= 0)
			{
				volume = 0;
				fade = 0;
				AudioSourceBGM.Pause();
			}
			AudioSourceBGM.volume = volume;
		}

		public static void SoundPlay(int id)
		{
			if (BESetting.SoundVolume != 0)
				instance.AudioSourceFX.PlayOneShot(instance.audioClip[id]);
		}

		public static void PlayShortClick()
		{
			SoundPlay(BESetting.IsInSlotScene() ? SlotsSoundsFX.ShortClick : LobbySoundsFX.ShortClick);
		}

		public static void PlayCoin()
		{
			SoundPlay(BESetting.IsInSlotScene() ? SlotsSoundsFX.Coin : LobbySoundsFX.Coin);
		}

		/// <summary>
		/// The lobby has no star sound.
		/// </summary>
		public static void PlayStar()
		{
			if (BESetting.IsInSlotScene())
				SoundPlay(SlotsSoundsFX.Star);
		}

		public static void MusicPlay()
		{
			if (BESetting.MusicVolume == 0)
				return;
			instance.fade = 0;
			instance.AudioSourceBGM.volume = BESetting.MusicVolume / 100f;
			instance.AudioSourceBGM.Play();
		}

		public static void MusicPause()
		{
			instance.fade = 0;
			instance.AudioSourceBGM.Pause();
		}

		public static void MusicStop()
		{
			instance.fade = 0;
			instance.AudioSourceBGM.Stop();
		}

		public static bool MusicIsPlaying()
		{
			return instance.AudioSourceBGM.isPlaying;
		}

		/// <summary>
		/// Resumes the paused music, or starts it, from silence when it was not playing, and
		/// raises it to full volume over FadeTime.
		/// </summary>
		public static void MusicFadeIn()
		{
			if (BESetting.MusicVolume == 0)
				return;
			AudioSource music = instance.AudioSourceBGM;
			if (!music.isPlaying)
			{
				music.volume = 0;
				music.UnPause();
				if (!music.isPlaying)
					music.Play();
			}
			instance.fade = 1 / FadeTime;
		}

		/// <summary>
		/// Lowers the playing music to silence over FadeTime, then pauses it.
		/// </summary>
		public static void MusicFadeOut()
		{
			if (instance.AudioSourceBGM.isPlaying)
				instance.fade = -1 / FadeTime;
		}

		/// <summary>
		/// Plays the sound after delay seconds of game time.
		/// </summary>
		public void SoundPlayCoroutine(int id, float delay)
		{
			StartCoroutine(SoundPlayAfter(id, delay));
		}

		IEnumerator SoundPlayAfter(int id, float delay)
		{
			yield return new WaitForSeconds(delay);
			SoundPlay(id);
		}
	}
}
