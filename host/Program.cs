/*
 * Drives the game from standard input with no renderer. Start registers the scenes, loads Home and
 * runs two frames. Main then hands each input line to Run until a quit command or the end of
 * input. Run picks an action from the first word and the word count, acts on objects that Find
 * takes from Engine.objects, and then steps one frame. If Engine.loads changed during that frame,
 * Run steps once more and prints the new scene's name. Show prints the scene, BGM, time and
 * volume, then the tree of active objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NekoKaidan;

namespace Host
{
	/// <summary>
	/// The Unity player's part: loads Home, then reads one command a line from stdin and runs a
	/// frame after each.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			Start();
			string line;
			// Engine.quit is tested before each read, so no further line is consumed once a quit
			// command has run.
			while (!Engine.quit && (line = Console.ReadLine()) != null) {
				Run(line);
			}
		}

		public static void Start()
		{
			Scenes.Register();
			Engine.Reset();
			Engine.LoadLevel("Home");
			// Two frames, the same count Run takes after any command that loads a scene: one for
			// the load and one for the new scene's first frame.
			Engine.Step();
			Engine.Step();
			Console.WriteLine("-- scene Home");
		}

		/// <summary>Runs one command; one that names nothing says so and runs no frame.</summary>
		public static void Run(string line)
		{
			string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				return;
			}
			// The load count before the command; it is compared after the frame to see whether
			// this command changed the scene.
			int loads = Engine.loads;
			// The key joins the verb and the word count, so "tap StartButton" becomes "tap/2". A
			// verb with missing or extra words falls to the default case and prints the usage.
			switch (words[0] + "/" + words.Length) {
			case "tap/2":
				GameObject target = Find(words[1]);
				Button button = target == null ? null : target.GetComponent<Button>();
				if (button == null) {
					Console.WriteLine("no button " + words[1]);
					return;
				}
				// A disabled or non-interactable button returns before any frame runs, so the
				// rejected tap does not advance time.
				if (!button.enabled || !button.interactable) {
					Console.WriteLine(words[1] + " can't be pressed");
					return;
				}
				button.onClick.Invoke();
				break;
			case "key/2":
				if (words[1] != "escape") {
					Console.WriteLine("no key " + words[1]);
					return;
				}
				Engine.PressKey(KeyCode.Escape);
				break;
			case "wait/2":
				float seconds;
				if (!float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) {
					Console.WriteLine("not a number: " + words[1]);
					return;
				}
				// Together with the Step after the switch, this gives round(seconds × 60) frames.
				// For example, "wait 0.5" runs 29 steps here plus one more, 30 in all. "wait 0" or
				// a negative value still runs one frame.
				for (int i = 1; i < Math.Round(seconds * 60); i++) {
					Engine.Step();
				}
				break;
			case "send/3":
				GameObject receiver = Find(words[1]);
				if (receiver == null) {
					Console.WriteLine("no object " + words[1]);
					return;
				}
				receiver.SendMessage(words[2]);
				break;
			case "show/1":
				Show();
				// show and quit return before the frame step, so they never advance time.
				return;
			case "quit/1":
				Engine.quit = true;
				return;
			default:
				Console.WriteLine("commands: tap NAME, key escape, wait SECONDS, send OBJECT METHOD, show, quit");
				return;
			}
			Engine.Step();
			if (Engine.loads != loads) {
				// The new scene's first frame, as it is first seen.
				Engine.Step();
				Console.WriteLine("-- scene " + Engine.loadedScene);
			}
		}

		/// <summary>The active object of that name.</summary>
		public static GameObject Find(string name)
		{
			// Returns the first match in Engine.objects order and skips inactive objects. Names
			// such as RestartButton and HomeButton occur under both the pause menu and the
			// game-over menu, so only the visible one is found.
			foreach (GameObject go in Engine.objects) {
				if (go.name == name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		/// <summary>The BGM playing, or "none".</summary>
		public static string Bgm()
		{
			SoundManager sound = UnityEngine.Object.FindObjectOfType<SoundManager>();
			AudioSource source = sound == null ? null : sound.GetComponent<AudioSource>();
			// A missing manager or source, or a source that is not playing, gives "none".
			return source != null && source.isPlaying ? source.clip.name : "none";
		}

		// The renderer's stand-in: the active objects, children indented.
		static void Show()
		{
			Console.WriteLine("scene " + Engine.loadedScene + ", bgm " + Bgm() + ", time " + Time.time.ToString("0.00") + ", volume " + AudioListener.volume);
			foreach (GameObject go in Engine.objects) {
				// Only root objects start a walk; Show(go, indent) reaches the children.
				if (go.transform.parent == null) {
					Show(go, "  ");
				}
			}
		}

		static void Show(GameObject go, string indent)
		{
			// An object that is inactive itself hides its whole subtree, because the recursion
			// stops here.
			if (!go.activeSelf) {
				return;
			}
			List<string> parts = new List<string>();
			Text text = go.GetComponent<Text>();
			Image image = go.GetComponent<Image>();
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			Button button = go.GetComponent<Button>();
			if (text != null) {
				parts.Add("text \"" + text.text + "\"");
			}
			if (image != null) {
				parts.Add("image " + (image.sprite == null ? "none" : image.sprite.name) + (image.enabled ? "" : " (disabled)") + (image.color.a < 1 ? " alpha " + image.color.a : ""));
			}
			if (sprite != null) {
				parts.Add("sprite " + (sprite.sprite == null ? "none" : sprite.sprite.name));
			}
			// The position is printed only when x or y is nonzero.
			if (go.transform.position.x != 0 || go.transform.position.y != 0) {
				parts.Add("at " + go.transform.position);
			}
			if (button != null && !button.interactable) {
				parts.Add("not interactable");
			}
			Console.WriteLine(indent + go.name + (parts.Count > 0 ? ": " + string.Join(", ", parts) : ""));
			foreach (Transform child in go.transform) {
				Show(child.gameObject, indent + "  ");
			}
		}
	}
}
