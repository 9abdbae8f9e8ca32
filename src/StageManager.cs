using UnityEngine;
using Magicant;

namespace NekoKaidan
{
	/// <summary>
	/// Holds the stage states of the mode given to InitStage. Each mode's states are saved under
	/// PlayerPrefsConstants.Stage and the mode number, one digit (the StageState value) a stage.
	/// </summary>
	public class StageManager : Singleton<StageManager> {
		public const int StageNum = 100;
		private StageState[] states = new StageState[StageNum];

		public void InitStage (Mode mode) {
			states = LoadStates (mode);
		}

		private StageState[] LoadStates (Mode mode) {
			string saved = PlayerPrefs.GetString (PlayerPrefsConstants.Stage + (int)mode);
			StageState[] loaded = new StageState[StageNum];
			for (int i = 0; i < StageNum && i < saved.Length; i++) {
				loaded [i] = (StageState)(saved [i] - '0');
			}
			// Stage 1 is open from the start.
			if (loaded [0] == StageState.Locked) {
				loaded [0] = StageState.Opened;
			}
			return loaded;
		}

		public void PutStates (Mode mode) {
			string saved = string.Empty;
			foreach (StageState state in states) {
				saved += (int)state;
			}
			PlayerPrefs.SetString (PlayerPrefsConstants.Stage + (int)mode, saved);
		}

		public StageState GetStageState (int stageNo) {
			if (stageNo < 1 || stageNo > StageNum) {
				return StageState.Locked;
			}
			return states [stageNo - 1];
		}

		public void SetStageState (int stageNo, StageState state) {
			if (stageNo >= 1 && stageNo <= StageNum) {
				states [stageNo - 1] = state;
			}
		}

		public void SetCleared (int stageNo) {
			SetStageState (stageNo, StageState.Cleared);
		}

		// A cleared stage stays cleared.
		public void OpenStage (int stageNo) {
			if (GetStageState (stageNo) == StageState.Locked) {
				SetStageState (stageNo, StageState.Opened);
			}
		}

		public int GetClearedNum (Mode mode) {
			int num = 0;
			foreach (StageState state in LoadStates (mode)) {
				if (state == StageState.Cleared) {
					num++;
				}
			}
			return num;
		}

		/// <summary>
		/// Every fourth stage is a campaign stage, every other even stage a movie stage.
		/// </summary>
		public StageType GetStageType (int stageNo) {
			if (stageNo % 4 == 0) {
				return StageType.Campaign;
			}
			return (stageNo % 2 == 0) ? StageType.Movie : StageType.Normal;
		}
	}
}
