// Stand-in for the Unity engine's static services: Time, Input, Debug, Application, Screen,
// Camera, Handheld, Random, Mathf, Resources, WaitForSeconds and SceneManager.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public enum KeyCode
	{
		None,
		Escape,
		Space,
	}

	/// <summary>
	/// Fed by the player for one frame: a typed key, or a tap as one touch.
	/// </summary>
	public static class Input
	{
		public static bool anyKeyDown { get { return Player.key != KeyCode.None; } }
		public static int touchCount { get { return Player.touch ? 1 : 0; } }
		public static Vector3 mousePosition { get { return Vector3.zero; } }

		public static bool GetKeyDown(KeyCode key)
		{
			return key != KeyCode.None && Player.key == key;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Player.Out.WriteLine(message);
		}
	}

	public static class Application
	{
		public static string version { get { return "1.0"; } }
		public static string productName { get { return "Slots"; } }
		public static string bundleIdentifier { get { return "com.example.slots"; } }

		public static void OpenURL(string url)
		{
			Player.Out.WriteLine("(opens " + url + ")");
		}

		/// <summary>
		/// Ends the player at the end of the frame, after OnApplicationQuit.
		/// </summary>
		public static void Quit()
		{
			Player.quitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public class Camera : Behaviour
	{
		public static Camera main { get; } = new Camera();

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			Player.Out.WriteLine("(vibrates)");
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static float value { get { return (float)random.NextDouble(); } }

		public static void InitState(int seed)
		{
			random = new System.Random(seed);
		}

		/// <summary>
		/// From min up to max, max left out.
		/// </summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}
	}

	public static class Mathf
	{
		public static int Abs(int value)
		{
			return Math.Abs(value);
		}

		public static float Abs(float value)
		{
			return Math.Abs(value);
		}

		public static int Min(int a, int b)
		{
			return Math.Min(a, b);
		}

		public static float Clamp01(float value)
		{
			return Math.Clamp(value, 0f, 1f);
		}

		public static int RoundToInt(float value)
		{
			return (int)Math.Round(value);
		}
	}

	/// <summary>
	/// The art is missing: each path loads one blank placeholder prefab named after it, with a
	/// blank Image, as the game's art prefabs have.
	/// </summary>
	public static class Resources
	{
		static Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

		public static Object Load(string path, Type type)
		{
			GameObject prefab;
			if (!loaded.TryGetValue(path, out prefab))
			{
				prefab = new GameObject(path);
				prefab.asset = true;
				Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
				sprite.name = path;
				prefab.AddComponent<UI.Image>().sprite = sprite;
				loaded[path] = prefab;
			}
			return prefab;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// At the end of the frame the scene's objects are destroyed, but those kept by
		/// DontDestroyOnLoad, and the scene registered under that name is built.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			Player.LoadScene(sceneName);
		}
	}
}
