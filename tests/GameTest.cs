using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BE;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as a first run: every static field of the game and the stand-ins
/// back at its first value, no saved preferences, the lobby loaded and its first frame run. A
/// test fails when the engine caught an exception.
/// </summary>
public abstract class GameTest : IDisposable
{
	static List<KeyValuePair<FieldInfo, object>> statics;
	protected StringWriter output = new StringWriter();
	string prefs = Path.GetTempFileName();

	protected GameTest()
	{
		Start();
	}

	/// <summary>
	/// Starts a run as the player does, on this test's preferences file.
	/// </summary>
	void Start()
	{
		ResetStatics();
		Player.Out = output;
		PlayerPrefs.UseFile(prefs);
		Player.RegisterScene("Lobby", LobbyScene.Build);
		Player.RegisterScene("SlotGame", SlotGameScene.Build);
		Player.Load("Lobby");
		Player.Frame();
	}

	/// <summary>
	/// Ends this run as the player's quit does and starts the next one.
	/// </summary>
	protected void Restart()
	{
		List<string> errors = Player.Errors;
		Player.Quit();
		Start();
		Player.Errors.AddRange(errors);
	}

	public void Dispose()
	{
		File.Delete(prefs);
		Assert.Empty(Player.Errors);
	}

	static void ResetStatics()
	{
		if (statics == null)
		{
			statics = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Assembly assembly in new[] { typeof(BESetting).Assembly, typeof(Player).Assembly })
				foreach (Type type in assembly.GetTypes())
					if (!type.ContainsGenericParameters)
						foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!field.IsLiteral && !field.IsInitOnly)
								statics.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
		}
		foreach (KeyValuePair<FieldInfo, object> first in statics)
			first.Key.SetValue(null, Fresh(first.Value));
	}

	/// <summary>
	/// A collection that started empty starts empty again; other values are set back as they were.
	/// </summary>
	static object Fresh(object value)
	{
		if (value is ICollection collection && collection.Count == 0 && !(value is Array))
			return Activator.CreateInstance(value.GetType());
		return value is Array array ? array.Clone() : value;
	}

	protected static void Tap(string name)
	{
		Assert.True(Player.Tap(name), "no active, interactable button named " + name);
	}

	protected static void Wait(float seconds)
	{
		Player.Wait(seconds);
	}

	protected static void Escape()
	{
		Player.Key(KeyCode.Escape);
	}

	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	protected static string TextOf(string name)
	{
		return Find(name).GetComponent<Text>().text;
	}

	protected static int Gold
	{
		get { return BESetting.Gold.Target(); }
	}

	/// <summary>
	/// Closes each dialog that shows, with the back key, until none is left; the first start's
	/// welcome bonus is claimed that way.
	/// </summary>
	protected static void CloseDialogs()
	{
		for (int i = 0; i < 20 && BEDisplayManager.instance.IsDisplaying(); i++)
		{
			Escape();
			Wait(3);
		}
		Assert.False(BEDisplayManager.instance.IsDisplaying());
	}

	protected static SlotGame Slot
	{
		get { return SlotGame.instance; }
	}

	protected static Symbol Symbol(string name)
	{
		return Slot.Symbols.Find(s => s.prfab.name == "Symbol_" + name);
	}

	/// <summary>
	/// A strip a reel, of symbol names without "Symbol_" separated by commas: a strip of one
	/// symbol shows it on every row, one of three shows each on a row that the stop picks.
	/// </summary>
	protected static void Reels(params string[] strips)
	{
		for (int i = 0; i < strips.Length; i++)
			Slot.Reels[i].Strip = strips[i].Split(',').Select(Symbol).ToList();
	}

	protected static void WaitFor(Func<bool> done)
	{
		for (int i = 0; i < 1800 && !done(); i++)
			Wait(0.1f);
		Assert.True(done());
	}

	/// <summary>
	/// From the lobby's first start into machine 1, with the welcome bonus claimed.
	/// </summary>
	protected static void EnterMachine1()
	{
		CloseDialogs();
		Tap("Machine1");
		Wait(0.5f);
	}
}
