using System;
using Kayac.Lobi.SDK;
using Magicant;

namespace NekoKaidan
{
	/// <summary>
	/// The Lobi ranking of cleared stages.
	/// </summary>
	public class RankingManager : Singleton<RankingManager> {
		private const string RankingId = "cleared_stage_num";

		public void Send (int clearedNum) {
			LobiRankingBridge.SendRanking (RankingId, clearedNum);
		}

		public void PresentRanking () {
			LobiRankingBridge.PresentRanking ();
		}

		/// <summary>
		/// Fetches the ranking and saves the signed-in user's id before calling back.
		/// </summary>
		public void LobiGetRanking (Action<bool> callback) {
			LobiRankingBridge.GetRanking (RankingId, (success, uid) => {
				if (success) {
					PlayerPrefsManager.Instance.SetLobiUID (uid);
				}
				callback (success);
			});
		}
	}
}
