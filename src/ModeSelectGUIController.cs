/*
 * Drives the mode select screen. On load it unlocks VeryHard or UltraHard when the mode below has
 * 20 cleared stages. The button handlers then either enter a mode through GameManager.SelectMode
 * or show a locked message. Hard goes to a native unlock dialog while locked, but only once the
 * release check passes.
 */
using UnityEngine;
using Magicant;

namespace NekoKaidan
{
	public class ModeSelectGUIController : MonoBehaviour
	{
		public ModeSelectController modeSelectController;

		void  Awake()
		{
			CheckVeryHard ();
			CheckUltraHard ();
			
			NativePlugin.SendAnalyticsScreen("モード選択");
		}

		/// <summary>
		/// Skips if VeryHard is already open; otherwise 20 or more cleared Hard stages unlock it
		/// and show the unlock alert, while 19 leaves it locked.
		/// </summary>
		void CheckVeryHard()
		{
			if (!GameManager.Instance.IsLockedMode (Mode.VeryHard)) {
				return;
			}
			int clearedNum = StageManager.Instance.GetClearedNum (Mode.Hard);
			if (clearedNum >= 20) {
				GameManager.Instance.OpenMode (Mode.VeryHard);
				NativePlugin.ShowVeryHardUnlockedMessage ();
			}
		}

		/// <summary>
		/// The same rule one step up: 20 cleared VeryHard stages unlock UltraHard.
		/// </summary>
		void  CheckUltraHard()
		{
			if (!GameManager.Instance.IsLockedMode (Mode.UltraHard)) {
				return;
			}
			int clearedNum = StageManager.Instance.GetClearedNum (Mode.VeryHard);
			if (clearedNum >= 20) {
				GameManager.Instance.OpenMode (Mode.UltraHard);
				NativePlugin.ShowUltraHardUnlockedMessage ();
			}
		}

		public void OnClickNormalButton()
		{
			GameManager.Instance.SelectMode (Mode.Normal);
			SoundManager.Instance.PlaySE (SoundManager.SEType.SelectButton);
		}

		public void OnClickHardButton()
		{
			// A locked Hard mode opens the native unlock dialog only when ReleaseState reports
			// released; otherwise Hard is entered even while locked.
			if (GameManager.Instance.IsLockedMode (Mode.Hard) && ReleaseState.IsReleased ()) {
				NativePlugin.UnlockHardMode();
			}else {
				GameManager.Instance.SelectMode(Mode.Hard);
				SoundManager.Instance.PlaySE(SoundManager.SEType.SelectButton);
			}
		}

		public void OnClickVeryHardButton()
		{
			if (GameManager.Instance.IsLockedMode (Mode.VeryHard)) {
				Log.D("VeryHard is locked.");
				NativePlugin.ShowVeryHardLockedMessage();
			} else {
				Log.D ("VeryHard is opened.");
				GameManager.Instance.SelectMode(Mode.VeryHard);
				SoundManager.Instance.PlaySE(SoundManager.SEType.SelectButton);
			}
		}

		public void OnClickEasyButton()
		{
			GameManager.Instance.SelectMode (Mode.Easy);
			SoundManager.Instance.PlaySE (SoundManager.SEType.SelectButton);
		}

		public void OnClickUltraHardButton()
		{
			if (GameManager.Instance.IsLockedMode (Mode.UltraHard)) {
				Log.D("UltraHard is locked.");
				NativePlugin.ShowUltraHardLockedMessage();
			} else {
				Log.D ("UltraHard is opened.");
				GameManager.Instance.SelectMode(Mode.UltraHard);
				SoundManager.Instance.PlaySE(SoundManager.SEType.SelectButton);
			}
		}

		/// <summary>
		/// Also reached from the Escape key through ModeSelectInputController.
		/// </summary>
		public void OnClickBackButton()
		{
			Application.LoadLevel ("Home");
			SoundManager.Instance.PlaySE (SoundManager.SEType.SelectButton);
		}
	}
}
