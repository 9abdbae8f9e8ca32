/*
 * Holds the game-wide routing state (current difficulty mode and stage number), shows or hides a
 * tagged banner ad, and stores mode locks and the sound switch in player prefs. Clearing a stage
 * marks it cleared in the stage store, opens the next three stages and saves the states under the
 * current mode. It then raises a stored cleared-stage counter and sends it to the ranking.
 * Selecting a mode re-initialises the stage store for that mode before loading the stage select
 * scene, so stage reads on that screen follow that call.
 */
using UnityEngine;
using Magicant;

namespace NekoKaidan
{
	public class GameManager : Singleton<GameManager> {
		// === Routing State ===
		public Mode mode { get; private set; }
		public int stageNo { get; private set; }

		// === Ad ===
		private NendUnityPlugin.AD.NendAdBanner adBanner;
		public bool isShownTopScreen;

		/// <summary>
		/// Sets the frame rate, single touch and windowed display, and starts routing at Normal
		/// mode, stage 1, with the top-screen flag false.
		/// </summary>
		protected override void Setup () {
			Application.targetFrameRate = 60;
			Input.multiTouchEnabled = false;
			Screen.fullScreen = false;
			
			// 1. モードとステージ初期化
			mode = Mode.Normal;
			stageNo = 1;
			isShownTopScreen = false;
		}

		void Start() {
			SetupBannerAd ();
			
			SetupNex8Tracking ();
		}

		private void SetupNex8Tracking()
		{
		}
		
		private void SetupBannerAd()
		{
			// The banner is found by tag, so with no object tagged BannerAd the field stays null
			// and Show and Hide do nothing.
			GameObject obj = GameObject.FindGameObjectWithTag ("BannerAd");
			if (obj != null) {
				adBanner = obj.GetComponent<NendUnityPlugin.AD.NendAdBanner>();
			}
		}

		public void ShowBannerAd()
		{
			if (adBanner != null) {
				adBanner.Show();
			}
		}

		public void HideBannerAd()
		{
			if (adBanner != null) {
				adBanner.Hide();
			}
		}

		public bool ExistNextStage()
		{
			// True while the following stage number is within the stage count; with StageNum 100,
			// stage 99 gives true and stage 100 gives false.
			return (stageNo+1) <= StageManager.StageNum;
		}

		public void SelectStage(int stage)
		{
			stageNo = stage;
		}

		public void ClearStage()
		{
			StageState state = StageManager.Instance.GetStageState (stageNo);

			// Clearing a stage that is already cleared returns here, so the counter and ranking
			// change only on a first clear.
			if (state == StageState.Cleared) {
				return;
			}

			// 正規のステージクリア処理
			ClearStage (stageNo);

			// クリアステージ数をカウントアップ・送信
			int clearedNum = CountUpClearedStageNum ();
			RankingManager.Instance.Send (clearedNum);
		}

		private void ClearStage(int stageNo)
		{
			// N番目をクリアしたら、
			// (N+1),(N+2),(N+3)番目を解放する．
				
			StageManager.Instance.SetCleared (stageNo);
			// Clearing stage 10 opens 11, 12 and 13; there is no bound check here against the last
			// stage.
			for (int i = 1; i <= 3; i++) {
				StageManager.Instance.OpenStage (stageNo + i);
			}

			// Saves the updated states under the current mode.
			StageManager.Instance.PutStates (this.mode);
		}

		/**
		 * =========== Difficulties =============
		 * Locked flag.
		 */
		private string GetModeStatePrefsKey(Mode mode)
		{
			// The key is the mode prefix plus the enum's integer value, giving one key per mode.
			return PlayerPrefsConstants.GameMode + (int)mode;
		}

		public bool IsLockedMode(Mode mode)
		{
			// Defaults to true, so a mode counts as locked until OpenMode has stored false for it.
			return PlayerPrefsX.GetBool (GetModeStatePrefsKey (mode), true);
		}

		public void OpenMode(Mode mode)
		{
			PlayerPrefsX.SetBool (GetModeStatePrefsKey (mode), false);
		}

		public void SelectMode(Mode mode)
		{
			this.mode = mode;

			// The stage store is re-initialised for the chosen mode before the scene loads, so the
			// stage select screen reads that mode's states.
			StageManager.Instance.InitStage (mode);
			Application.LoadLevel ("StageSelect");
		}

		// === サウンド ON/OFF ===
		public void SetSound(bool enable)
		{
			// Sets the global listener volume to full or mute and stores the choice; IsEnableSound
			// reads it back, with true as the default.
			if (enable) {
				AudioListener.volume = 1;
			}else {
				AudioListener.volume = 0;
			}
			PlayerPrefsX.SetBool (PlayerPrefsConstants.SoundVolume, enable);
		}

		public bool IsEnableSound()
		{
			return PlayerPrefsX.GetBool (PlayerPrefsConstants.SoundVolume, true);
		}

		/// <summary>
		/// トップ画面でクリアしたステージ数を表示するための数字をカウントアップする
		/// </summary>
		/// <returns>The cleared stage number.</returns>
		private int CountUpClearedStageNum()
		{
			// Read, add one, write back: from a stored 4 this stores and returns 5.
			int clearedNum = PlayerPrefsManager.Instance.GetClearedStageNum () + 1;
			PlayerPrefsManager.Instance.SetClearedStageNum (clearedNum);
			return clearedNum;
		}

		/// <summary>
		/// Unlocks Hard, VeryHard and UltraHard, then turns every locked stage in all five modes to
		/// opened.
		/// </summary>
		private void OpenAllStage()
		{
			OpenMode (Mode.Hard);
			OpenMode (Mode.VeryHard);
			OpenMode (Mode.UltraHard);
			
			OpenStageForDebug (Mode.Normal);
			OpenStageForDebug (Mode.Hard);
			OpenStageForDebug (Mode.VeryHard);
			OpenStageForDebug (Mode.Easy);
			OpenStageForDebug (Mode.UltraHard);

		}
		private void OpenStageForDebug(Mode mode)
		{
			StageManager.Instance.InitStage (mode);

			// Cleared stages keep their state; only locked ones become opened before the result is
			// saved under that mode.
			for (int i = 1; i <= StageManager.StageNum; i++) {
				if (StageManager.Instance.GetStageState (i) == StageState.Locked) {
					StageManager.Instance.SetStageState (i, StageState.Opened);
				}
			}
			
			StageManager.Instance.PutStates (mode);
		}
	}
}
