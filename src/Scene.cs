namespace BE
{
	/// <summary>
	/// Scene names kept in BESetting.currentScene. The four machines all load the "SlotGame"
	/// scene; Machines[0] is machine 1.
	/// </summary>
	public static class Scene
	{
		public const string Lobby = "Lobby";
		public static string[] Machines = { "Machine1", "Machine2", "Machine3", "Machine4" };
	}
}
