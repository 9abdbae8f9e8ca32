/*
 * Each test starts from a fresh host setup, and every test class derives from this one. The
 * constructor points the host at a new temporary PlayerPrefs path and a campaign JSON file through
 * environment variables, marks the build as released, and empties the static call logs. Dispose
 * deletes both files. The helpers drive Program by command strings and read UI state by object
 * name. Tests run one at a time because environment variables and the static call logs are shared
 * by the whole process.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Kayac.Lobi.SDK;
using NekoKaidan;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Starts the program as the host does, with this test's own PlayerPrefs file and campaign
	/// data (a campaign running by default), nobody signed in, and no native calls yet.
	/// </summary>
	public class Play : IDisposable
	{
		// Normal Stage1: three steps left, two right, three left, two right.
		protected static readonly string[] ClimbStage1 = { "tap ClimbButton", "tap ClimbButton", "tap ClimbButton", "tap TurnButton", "tap ClimbButton", "tap TurnButton", "tap ClimbButton", "tap ClimbButton", "tap TurnButton", "tap ClimbButton" };
		/// <summary>
		/// GetTempFileName creates an empty file, so the prefs file is deleted again in the
		/// constructor. The campaign file is kept and overwritten.
		/// </summary>
		readonly string prefs = Path.GetTempFileName();
		readonly string campaign = Path.GetTempFileName();

		public Play()
		{
			// This leaves no file at the prefs path when the host starts.
			File.Delete(prefs);
			Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
			Environment.SetEnvironmentVariable("CAMPAIGN_URL", new Uri(campaign).AbsoluteUri);
			Environment.SetEnvironmentVariable("LOBI_USER", null);
			// A window from 2000 to 2100 puts the present inside it, so a campaign counts as
			// running unless a test rewrites the file.
			Campaign(2000, 2100);
			ReleaseState.isReleased = true;
			AndroidJavaClass.calls.Clear();
			LobiRankingBridge.calls.Clear();
		}

		public void Dispose()
		{
			File.Delete(prefs);
			File.Delete(campaign);
		}

		protected void Campaign(int startYear, int endYear)
		{
			// Both bounds are midnight on January 1. For example, Campaign(2099, 2100) writes a
			// window that has not begun yet.
			File.WriteAllText(campaign, "{\"text\": \"gift campaign\", \"start\": \"" + startYear + "-01-01 00:00:00\", \"end\": \"" + endYear + "-01-01 00:00:00\"}");
		}

		protected static void Run(params string[] commands)
		{
			foreach (string command in commands) {
				Program.Run(command);
			}
		}

		protected static void StartStage1()
		{
			Program.Start();
			Run("tap StartButton", "tap NormalButton", "tap StageButton1", "tap CloseButton");
		}

		protected static bool Called(string call)
		{
			return AndroidJavaClass.calls.Contains(call);
		}

		protected static bool Active(string name)
		{
			return Program.Find(name) != null;
		}

		protected static string Sprite(string name)
		{
			// Find returns null for an inactive object, so this throws rather than returning null.
			return Program.Find(name).GetComponent<Image>().sprite.name;
		}

		protected static Image ChildImage(string name, int child)
		{
			return Program.Find(name).transform.GetChild(child).GetComponent<Image>();
		}

		protected static string StageNo(string button)
		{
			// The stage number is the text of the button's first child.
			return Program.Find(button).transform.GetChild(0).GetComponent<Text>().text;
		}

		protected static string Text(string name)
		{
			return Program.Find(name).GetComponent<Text>().text;
		}

		protected static GameController Game {
			// This is null when no GameController exists in the scene.
			get { return UnityEngine.Object.FindObjectOfType<GameController>(); }
		}
	}
}
