// Stand-in for the Unity Ads service (UnityEngine.Advertisements). No network: once initialized
// with a game id, Show writes one line for the video it shows.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static string gameId;

		public static void Initialize(string gameId, bool testMode)
		{
			Advertisement.gameId = gameId;
		}

		public static void Show()
		{
			if (!string.IsNullOrEmpty(gameId))
				Console.WriteLine("ad: video of game " + gameId + " shown");
		}
	}
}
