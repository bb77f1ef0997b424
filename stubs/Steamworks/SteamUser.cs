// Plain stand-in for Steam and its Steamworks API: no Steam client runs here; state is kept in memory.
// The running game, the signed-in user and the warning hook; all answer only after a successful Init.
using System;

namespace Steamworks
{
	public static class SteamClient
	{
		public static void SetWarningMessageHook(SteamAPIWarningMessageHook_t pFunction)
		{
			if (SteamAPI.initialized)
			{
				SteamAPI.hook = pFunction;
			}
		}
	}

	public static class SteamUtils
	{
		public static AppId_t GetAppID()
		{
			return SteamAPI.initialized ? SteamAPI.appId : default(AppId_t);
		}
	}

	public static class SteamUser
	{
		// The only user: the one signed in on this machine.
		internal static readonly CSteamID signedIn = new CSteamID(76561197960265729UL);

		public static CSteamID GetSteamID()
		{
			return SteamAPI.initialized ? signedIn : default(CSteamID);
		}
	}

	public static class SteamFriends
	{
		public static string GetFriendPersonaName(CSteamID steamIDFriend)
		{
			if (SteamAPI.initialized && steamIDFriend == SteamUser.signedIn)
			{
				return Environment.UserName;
			}
			return "";
		}
	}
}
