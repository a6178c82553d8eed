using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BE
{
	/// <summary>
	/// Makes the objects of the scenes written in code (LobbyScene, SlotGameScene), as the
	/// engine's scene files would. Objects are made under an inactive root, so their components
	/// wake only when the scene activates it. The art is missing: sprites and clips are blank
	/// placeholders named after the picture or sound.
	/// </summary>
	public static class SceneBuilder
	{
		public static GameObject Root(string name)
		{
			GameObject root = new GameObject(name);
			root.SetActive(false);
			return root;
		}

		public static GameObject Child(GameObject parent, string name, string tag = null)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent.transform);
			if (tag != null)
				go.tag = tag;
			return go;
		}

		public static T Add<T>(GameObject parent, string name) where T : Component
		{
			return Child(parent, name).AddComponent<T>();
		}

		/// <summary>
		/// An object that starts inactive, such as a dialog.
		/// </summary>
		public static GameObject Hidden(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			go.SetActive(false);
			return go;
		}

		public static Text Label(GameObject parent, string name, string text = "")
		{
			Text label = Add<Text>(parent, name);
			label.text = text;
			return label;
		}

		public static Image Picture(GameObject parent, string name, string sprite = null)
		{
			Image image = Add<Image>(parent, name);
			if (sprite != null)
				image.sprite = Blank(sprite);
			return image;
		}

		/// <summary>
		/// A button whose label is a Text on the same object, so the player reads it under the
		/// name that it taps.
		/// </summary>
		public static Button Button(GameObject parent, string name, string label, UnityAction onClick)
		{
			Button button = Add<Button>(parent, name);
			button.gameObject.AddComponent<Text>().text = label;
			if (onClick != null)
				button.onClick.AddListener(onClick);
			return button;
		}

		public static Toggle Toggle(GameObject parent, string name, string label, UnityAction<bool> onValueChanged)
		{
			Toggle toggle = Add<Toggle>(parent, name);
			toggle.gameObject.AddComponent<Text>().text = label;
			if (onValueChanged != null)
				toggle.onValueChanged.AddListener(onValueChanged);
			return toggle;
		}

		public static Sprite Blank(string name)
		{
			Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
			sprite.name = name;
			return sprite;
		}

		/// <summary>
		/// One placeholder a machine, named after the picture and the machine.
		/// </summary>
		public static Sprite[] Art(string name)
		{
			Sprite[] sprites = new Sprite[BESetting.NumberOfMachines];
			for (int i = 0; i < sprites.Length; i++)
				sprites[i] = Blank(name + " " + Scene.Machines[i]);
			return sprites;
		}

		public static AudioClip Clip(string name)
		{
			return AudioClip.Create(name, 1, 1, 44100, false);
		}

		/// <summary>
		/// The scene's sound, with one clip for each name of its sound list (LobbySoundsFX or
		/// SlotsSoundsFX), in their order.
		/// </summary>
		public static BEAudioManager Audio(GameObject parent, System.Type soundList)
		{
			BEAudioManager audio = Add<BEAudioManager>(parent, "Audio");
			System.Reflection.FieldInfo[] names = soundList.GetFields();
			audio.audioClip = new AudioClip[names.Length];
			foreach (System.Reflection.FieldInfo field in names)
				if (field.FieldType == typeof(int))
					audio.audioClip[(int)field.GetValue(null)] = Clip(field.Name);
			audio.AudioSourceBGM = Add<AudioSource>(audio.gameObject, "Music");
			audio.AudioSourceFX = Add<AudioSource>(audio.gameObject, "Sounds");
			return audio;
		}

		/// <summary>
		/// The experience bar of both scenes.
		/// </summary>
		public static GameObject ExperienceBar(GameObject parent)
		{
			BEExperienceManager bar = Add<BEExperienceManager>(parent, "ExperienceBar");
			bar.LevelText = Label(bar.gameObject, "Level");
			bar.ProgressText = Label(bar.gameObject, "Experience");
			return bar.gameObject;
		}

		/// <summary>
		/// The coin and star trail of both scenes: coins fly to the gold, stars to the bar.
		/// </summary>
		public static BEAnimatedTrail Trail(GameObject parent, Text gold, GameObject experienceBar)
		{
			BEAnimatedTrail trail = Add<BEAnimatedTrail>(parent, "Trail");
			for (int i = 0; i < 10; i++)
			{
				GameObject coin = Hidden(trail.gameObject, "Coin");
				coin.AddComponent<SpriteRenderer>();
				trail.coinsList.Add((RectTransform)coin.transform);
			}
			for (int i = 0; i < 5; i++)
				trail.starsList.Add(Add<Image>(trail.gameObject, "Star"));
			trail._coinsTrailAnimDuration = 1f;
			trail._coinsWaitTimeBetweenEachCoin = 0.05f;
			trail._coinsDefaultEnd = (RectTransform)gold.transform;
			trail._starsTrailAnimDuration = 0.8f;
			trail._starsWaitTimeBetweenEachStar = 0.05f;
			trail._starsDefaultEnd = (RectTransform)experienceBar.transform;
			trail.ExperienceBar = experienceBar;
			return trail;
		}

		/// <summary>
		/// The options dialog of both scenes; OptionsMenu adds its toggles' listeners itself.
		/// </summary>
		public static GameObject Options(GameObject parent)
		{
			GameObject dialog = Hidden(parent, "OptionsDialog");
			OptionsMenu options = dialog.AddComponent<OptionsMenu>();
			options.uiMusicToggle = Toggle(dialog, "MuteMusic", "Music off", null);
			options.uiSoundToggle = Toggle(dialog, "MuteSound", "Sound off", null);
			Button(dialog, "OptionsRateUs", "Rate us", options.OnButtonRateUs);
			Button(dialog, "PrivacyPolicy", "Privacy policy", options.OnButtonPrivacyPolicy);
			Button(dialog, "OptionsClose", "Close", options.OnClose);
			return dialog;
		}

		/// <summary>
		/// The shop of both scenes: a buy button for each coin pack, a watch-ad button and close;
		/// it hides itself when it wakes.
		/// </summary>
		public static void Shop(GameObject parent)
		{
			UISGShop shop = Add<UISGShop>(parent, "ShopDialog");
			for (int i = 0; i < BEIAPItems.Items.Length; i++)
			{
				int index = i;
				BEIAPItems.Item item = BEIAPItems.Items[i];
				Button(shop.gameObject, "Buy" + (i + 1), item.coins.ToString("#,###0") + " coins for $" + item.price, () => shop.OnBuy(index));
			}
			Button(shop.gameObject, "ShopWatchAd", "Watch ad = " + BEIAPItems.CoinsForWatchingAd().ToString("#,###0") + " coins", shop.OnWatchAd);
			Button(shop.gameObject, "ShopClose", "Close", shop.OnClose);
		}

		/// <summary>
		/// The message dialog of both scenes; it hides itself when it wakes.
		/// </summary>
		public static void Message(GameObject parent)
		{
			UISGMessage message = Add<UISGMessage>(parent, "MessageDialog");
			message.Title = Label(message.gameObject, "MessageTitle");
			message.Message = Label(message.gameObject, "MessageText");
			Button(message.gameObject, "MessageOk", "OK", message.OnClose);
		}

		/// <summary>
		/// The rate-us dialog of both scenes, with its three pages.
		/// </summary>
		public static GameObject RateUs(GameObject parent)
		{
			GameObject dialog = Hidden(parent, "RateUsDialog");
			RateUs rateUs = dialog.AddComponent<RateUs>();
			rateUs.StartDialog = Child(dialog, "RateUsStart");
			Label(rateUs.StartDialog, "RateUsQuestion", "Do you enjoy " + BESetting.GameName + "?");
			Button(rateUs.StartDialog, "RateYes", "Yes!", rateUs.OnPositiveRating);
			Button(rateUs.StartDialog, "RateNo", "Not really", rateUs.OnNegativeRating);
			Button(rateUs.StartDialog, "RateLater", "Later", rateUs.OnLater);
			rateUs.PositiveRatingDialog = Child(dialog, "RateUsPositive");
			Label(rateUs.PositiveRatingDialog, "RateUsThanks", "Would you rate us on the store?");
			Button(rateUs.PositiveRatingDialog, "RateNow", "Rate now", rateUs.OnRateNow);
			Button(rateUs.PositiveRatingDialog, "RatePositiveDismiss", "No, thanks", rateUs.OnDismiss);
			rateUs.NegativeRatingDialog = Child(dialog, "RateUsNegative");
			Label(rateUs.NegativeRatingDialog, "RateUsSorry", "Would you tell us how to do better?");
			Button(rateUs.NegativeRatingDialog, "Feedback", "Send feedback", rateUs.OnFeedback);
			Button(rateUs.NegativeRatingDialog, "RateNegativeDismiss", "No, thanks", rateUs.OnDismiss);
			return dialog;
		}
	}
}
