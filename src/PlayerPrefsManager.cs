/*
 * Wraps player-prefs reads and writes for the tutorial flag, a stored user id, the cleared-stage
 * counter and per-mode new-icon flags, each under its own key.
 */
using UnityEngine;
using Magicant;

namespace NekoKaidan
{
	/// <summary>
	/// プレイヤーが保存したデータの永続化を管理する
	/// </summary>
	public class PlayerPrefsManager : Singleton<PlayerPrefsManager> {
		// Tutorial を表示したかどうか．
		private const string KeyTutorial = "shown_tutorial";
		private const string KeyLobiUID = "lobi_uid";
		private const string KeyClearedStageNum = "cleared_stage_num";
		private string lobiUID;

		private const string KeyDisplayNewIcon = "show_new_icon_";

		public void SetShownTutorial()
		{
			PlayerPrefsX.SetBool (KeyTutorial, true);
		}

		public bool IsShownTutorial()
		{
			return PlayerPrefsX.GetBool (KeyTutorial);
		}

		public void SetLobiUID(string uid)
		{
			PlayerPrefs.SetString (KeyLobiUID, uid);
		}

		public string GetLobiUID()
		{
			return PlayerPrefs.GetString (KeyLobiUID);
		}

		/// <summary>
		/// 現在のクリア済ステージ数を取得する
		/// </summary>
		/// <returns>The cleared stage number.</returns>
		public int GetClearedStageNum()
		{
			// Returns 0 when nothing is stored yet, so the first counted clear stores 1.
			return PlayerPrefs.GetInt (KeyClearedStageNum, 0);
		}

		/// <summary>
		/// クリアステージ数を更新する
		/// </summary>
		/// <param name="num">Number.</param>
		public void SetClearedStageNum(int num)
		{
			PlayerPrefs.SetInt (KeyClearedStageNum, num);
		}

		// === Display New Icon ===
		public void SetDisplayNewIcon(Mode mode, bool isDisplay)
		{
			// Only Easy and UltraHard have a stored flag; calls for other modes change nothing.
			if (mode == Mode.Easy || mode == Mode.UltraHard) {
				PlayerPrefsX.SetBool (KeyDisplayNewIcon + mode.ToString(), isDisplay);
			}
		}

		public bool IsDisplayNewIcon(Mode mode)
		{
			// EasyとUltra Hardのみ表示対象
			if (mode == Mode.Easy || mode == Mode.UltraHard) {
				// Keyed by the enum name; an unset flag reads true, so the icon shows until a
				// stage in that mode is started.
				return PlayerPrefsX.GetBool (KeyDisplayNewIcon + mode.ToString(), true);
			}
			return false;
		}
	}
}
