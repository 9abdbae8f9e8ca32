/*
 * Holds the player-prefs key strings; GameMode is a prefix that GameManager extends with the
 * mode's integer.
 */
using UnityEngine;

namespace NekoKaidan
{
	/// <summary>
	/// プレイヤー設定保存時のキーなど
	/// </summary>
	public class PlayerPrefsConstants {
		public const string RemoveAds = "remove_ads";
		
		// === Mode ===
		public const string GameMode = "game_mode";
		
		// === Sound ===
		public const string SoundVolume = "sound_volume";

		// === Stage ===
		public const string Stage = "stage_";
	}
}
