using System;
using UnityEngine;
using BE;

// Starts the game: registers its two scenes, gives PlayerPrefs its file, loads the lobby and runs
// the engine stand-in's loop on the commands typed on standard input.
static class Program
{
	static void Main()
	{
		Player.RegisterScene("Lobby", LobbyScene.Build);
		Player.RegisterScene("SlotGame", SlotGameScene.Build);
		PlayerPrefs.UseFile("playerprefs.txt");
		Player.Load("Lobby");
		Player.Frame();
		Player.Run(Console.In);
	}
}
