// Stand-in for the game's server: prints what it is sent.
using UnityEngine;

namespace BE
{
	public class BEServerManager
	{
		public static BEServerManager Instance { get; } = new BEServerManager();

		public void SendFBAccessTokenToFBCB(string token)
		{
			Debug.Log("BEServerManager: FB access token " + token);
		}
	}
}
