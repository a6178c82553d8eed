// Stand-in for the Unity engine's assets and media components: Sprite, Texture2D, AudioClip,
// AudioSource (it prints the clip that it plays), ParticleSystem and SpriteRenderer.
namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width { get; }
		public int height { get; }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			// Rect and pivot are ignored, so the sprite has the whole texture and no pivot,
			// whereas the engine cuts the sprite from that rectangle of the texture.
			return new Sprite { texture = texture, name = "" };
		}
	}

	public class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			// Only the name is kept, so the clip has no samples, channels or frequency, unlike the
			// engine's clip.
			return new AudioClip { name = name };
		}
	}

	public class AudioSource : Behaviour
	{
		bool paused;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			paused = false;
			isPlaying = clip != null;
			if (isPlaying)
				Player.Out.WriteLine("(plays " + clip.name + ")");
		}

		public void Pause()
		{
			paused = isPlaying;
			isPlaying = false;
		}

		public void UnPause()
		{
			if (paused)
				Play();
		}

		public void Stop()
		{
			paused = isPlaying = false;
		}

		public void PlayOneShot(AudioClip sound)
		{
			if (sound != null)
				Player.Out.WriteLine("(plays " + sound.name + ")");
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public EmissionModule emission { get { return new EmissionModule(this); } }
		float rate;

		/// <summary>
		/// Writes through to its particle system, as in the engine.
		/// </summary>
		public struct EmissionModule
		{
			readonly ParticleSystem system;

			internal EmissionModule(ParticleSystem system)
			{
				this.system = system;
			}

			public float rateOverTime
			{
				get { return system.rate; }
				set { system.rate = value; }
			}
		}

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class SpriteRenderer : Component
	{
		public Color color { get; set; } = Color.white;
		public Sprite sprite { get; set; }
	}
}
