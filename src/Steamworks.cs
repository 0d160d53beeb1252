using UnityEngine;
using ManagedSteam;

// Starts Steam for the game; SteamInterface stays null where Steam did not start.
public class Steamworks : MonoBehaviour
{
	public static Steam SteamInterface = null;
	public uint appID = 1;

	public void Awake ()
	{
		SteamInterface = Steam.Initialize (appID);
		Manager.logger.info ("Steam started.", this);
	}

	public void OnApplicationQuit ()
	{
		SteamInterface = null;
	}
}
