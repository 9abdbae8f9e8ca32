// Stand-in for the Lobi SDK, the sign-in and ranking service (not Lobi's code). The setting
// LOBI_USER names the signed-in user's id; unset, nobody is signed in. Each call is printed as
// "lobi: ..." and kept in calls.
using System;
using System.Collections.Generic;

namespace Kayac.Lobi.SDK
{
	public class LobiCoreBridge
	{
		public static bool IsSignedIn()
		{
			return !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("LOBI_USER"));
		}
	}

	public class LobiRankingBridge
	{
		public static List<string> calls = new List<string>();

		static void Record(string call)
		{
			calls.Add(call);
			Console.WriteLine("lobi: " + call);
		}

		public static void SendRanking(string rankingId, long score)
		{
			Record("SendRanking(" + rankingId + ", " + score + ")");
		}

		public static void PresentRanking()
		{
			Record("PresentRanking()");
		}

		/// <summary>Answers with the signed-in user's id, or fails when nobody is signed in.</summary>
		public static void GetRanking(string rankingId, Action<bool, string> callback)
		{
			Record("GetRanking(" + rankingId + ")");
			bool signedIn = LobiCoreBridge.IsSignedIn();
			callback(signedIn, signedIn ? Environment.GetEnvironmentVariable("LOBI_USER") : null);
		}
	}
}
