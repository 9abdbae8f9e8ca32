// Stand-in for the Unity engine (not Unity's code): value types, time, input, the application,
// rendering and sound objects, as far as the game's scripts use them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString()
		{
			return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r; this.g = g; this.b = b; this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Mathf
	{
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	/// <summary>Seeded anew by Engine.Reset, so runs repeat.</summary>
	public static class Random
	{
		public static float Range(float min, float max) { return min + (float)Engine.random.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max > min ? Engine.random.Next(min, max) : min; }
	}

	public static class Time
	{
		/// <summary>Scaled seconds since the start; frames are 1/60 s.</summary>
		public static float time;
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool multiTouchEnabled;

		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.keysDown.Contains(key);
		}
	}

	public enum ScreenOrientation { Portrait }

	public static class Screen
	{
		public static bool fullScreen;
		public static ScreenOrientation orientation;
	}

	public static class Application
	{
		public static int targetFrameRate;

		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Engine.levelToLoad = name;
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public class Sprite : Object
	{
		public Vector3 size = new Vector3(1, 1, 0);

		public Sprite(string name)
		{
			this.name = name;
		}
	}

	public class Material
	{
		public Color color = Color.white;
		internal Renderer owner;
	}

	public class Renderer : Component
	{
		Material shared = new Material();

		/// <summary>Each renderer, copies too, gets its own material.</summary>
		public Material material {
			get {
				if (shared.owner != this) {
					shared = new Material { color = shared.color, owner = this };
				}
				return shared;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;

		public Bounds bounds {
			get { return new Bounds { size = sprite != null ? sprite.size : Vector3.zero }; }
		}
	}

	public class Animator : Behaviour
	{
		public Dictionary<string, int> integers = new Dictionary<string, int>();
		public string lastTrigger;

		public void SetInteger(string name, int value) { integers[name] = value; }
		public void SetTrigger(string name) { lastTrigger = name; }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object
	{
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot;

		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}
}
