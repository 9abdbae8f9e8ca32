using UnityEngine;
using Magicant;

namespace NekoKaidan
{
	/// <summary>
	/// Plays the clips in Resources/Sounds by name: BGM on one looping source, SE on another.
	/// </summary>
	public class SoundManager : Singleton<SoundManager> {
		public enum SEType {
			SelectButton,
			StartStage,
			Climb,
			Noise,
			Blind,
			Fall,
			Surprise,
			GameOver,
			ClearStage,
		}

		private static readonly string[] GameBGMs = { "bgm_game1", "bgm_game2" };
		private AudioSource bgmSource;
		private AudioSource seSource;

		protected override void Setup () {
			bgmSource = gameObject.AddComponent<AudioSource> ();
			bgmSource.loop = true;
			seSource = gameObject.AddComponent<AudioSource> ();
		}

		// The BGM already playing goes on.
		public void PlayBGM (string name) {
			if (bgmSource.isPlaying && bgmSource.clip.name == name) {
				return;
			}
			bgmSource.clip = Resources.Load ("Sounds/" + name) as AudioClip;
			bgmSource.Play ();
		}

		public void StopBGM () {
			bgmSource.Stop ();
		}

		public string GetRandomBGM () {
			return GameBGMs [Random.Range (0, GameBGMs.Length)];
		}

		public void PlaySE (SEType type) {
			seSource.PlayOneShot (Resources.Load ("Sounds/" + type.ToString ()) as AudioClip);
		}
	}
}
