// Plain stand-in for Steam and its Steamworks API: no Steam client runs here; state is kept in memory.
// The game's cloud files for the signed-in user.
using System;
using System.Collections.Generic;

namespace Steamworks
{
	public static class SteamRemoteStorage
	{
		static readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

		public static bool FileWrite(string pchFile, byte[] pvData, int cubData)
		{
			if (!SteamAPI.initialized || string.IsNullOrEmpty(pchFile) || pvData == null || cubData < 0 || cubData > pvData.Length)
			{
				return false;
			}
			byte[] copy = new byte[cubData];
			Array.Copy(pvData, copy, cubData);
			files[pchFile] = copy;
			return true;
		}

		public static bool FileExists(string pchFile)
		{
			return SteamAPI.initialized && pchFile != null && files.ContainsKey(pchFile);
		}

		// Answers the number of bytes copied: at most cubDataToRead and the buffer's length.
		public static int FileRead(string pchFile, byte[] pvData, int cubDataToRead)
		{
			byte[] file;
			if (!FileExists(pchFile) || pvData == null || !files.TryGetValue(pchFile, out file))
			{
				return 0;
			}
			int n = Math.Max(0, Math.Min(cubDataToRead, Math.Min(pvData.Length, file.Length)));
			Array.Copy(file, pvData, n);
			return n;
		}

		internal static void Clear()
		{
			files.Clear();
		}
	}
}
