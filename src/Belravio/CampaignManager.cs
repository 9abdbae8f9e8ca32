using System;
using System.Collections;
using System.Globalization;
using UnityEngine;
using LitJson;
using NekoKaidan;

namespace Belravio
{
	/// <summary>
	/// Reads the campaign's key-values (text, start, end) from the campaign server, whose URL the
	/// setting CAMPAIGN_URL names. Times are local, as "yyyy-MM-dd HH:mm:ss".
	/// </summary>
	public class CampaignManager : Singleton<CampaignManager> {
		private JsonData campaign;

		/// <summary>
		/// Calls back once the data is there. Unless reload is set, data read earlier in this run
		/// is used again.
		/// </summary>
		public void LoadCampaign (Action callback, bool reload) {
			if (campaign != null && !reload) {
				callback ();
				return;
			}
			StartCoroutine (Load (callback));
		}

		private IEnumerator Load (Action callback) {
			WWW www = new WWW (Environment.GetEnvironmentVariable ("CAMPAIGN_URL"));
			yield return www;
			if (string.IsNullOrEmpty (www.error)) {
				campaign = JsonMapper.ToObject (www.text);
			} else {
				Log.D ("campaign: " + www.error);
			}
			callback ();
		}

		public bool IsDuringCampaign () {
			if (!JSONUtil.JsonDataContainsKey (campaign, "start") || !JSONUtil.JsonDataContainsKey (campaign, "end")) {
				return false;
			}
			DateTime now = DateTime.Now;
			return ParseTime (campaign ["start"]) <= now && now <= ParseTime (campaign ["end"]);
		}

		private DateTime ParseTime (JsonData value) {
			return DateTime.ParseExact ((string)value, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		public string GetCampaignText () {
			return JSONUtil.JsonDataContainsKey (campaign, "text") ? (string)campaign ["text"] : string.Empty;
		}
	}
}
