/*
 * Connects game events to platform code. Most public methods build string arguments from
 * GameManager and campaign state and call a static method on a Java class, or show a Unity-side
 * alert. Stage number and mode are sent as decimal strings, with the mode as its enum integer. The
 * share image name switches to the campaign variant while a campaign runs.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using Magicant;

namespace NekoKaidan
{
	public class NativePlugin {
		
		/// <summary>
		/// Fully qualified Java class name that each AndroidJavaClass call here loads.
		/// </summary>
		const string PluginName = "com.gamestart.nekokaidan.lib.NativePlugin";

		// ============= App Code =============
		[DllImport("__Internal")]
		private static extern void _showRemoveAdsDialog(string message, string url);

		[DllImport ("__Internal")]
		private static extern void _showUnlockHardModeDialog (string message, string url, string image);

		[DllImport("__Internal")]
		private static extern void _openNyampooSeriesPage();
		
		[DllImport("__Internal")]
		private static extern void _showGameClearView(string stageNo, string stageType, string mode, string image);
		
		[DllImport("__Internal")]
		private static extern void _hideGameClearView();
		
		[DllImport("__Internal")]
		private static extern void _showGameResultPopupAdView();
		
		[DllImport("__Internal")]
		private static extern void _showMovieAd();

		[DllImport("__Internal")]
		private static extern void _shareTwitterGameLose (string stageNo, string mode, string image);

		[DllImport("__Internal")]
		private static extern void _shareFacebookGameLose (string stageNo, string mode);
		
		[DllImport("__Internal")]
		private static extern void _shareTwitterTop(string message, string url, string imageName);
		
		[DllImport ("__Internal")]
		private static extern void _showCampaignDialog(string campaignText, string applyText, string errorMessage);

		[DllImport ("__Internal")]
		private static extern void _showTopInterstitialAd();
		
		// === Analytics ===
		[DllImport ("__Internal")]
		private static extern void _sendAnalyticsScreen(string screen);

		[DllImport ("__Internal")]
		private static extern void _sendAnalyticsClickEvent(string screen, string label);

		public static void SendAnalyticsScreen(string screenName)
		{
			// A new Java class handle is created per call and released when the using block ends.
			using(AndroidJavaClass plugin = new AndroidJavaClass(PluginName)) {
				plugin.CallStatic("sendAnalyticsScreenEvent", screenName);
			}
		}

		public static void SendAnalyticsClick(string screenName, string labelName)
		{
			using(AndroidJavaClass plugin = new AndroidJavaClass(PluginName)) {
				plugin.CallStatic("sendAnalyticsClickEvent", screenName, labelName);
			}
		}
		
		// === Social ===
		public static void ShareTwitterGameLose()
		{
			// Concatenating with an empty string gives the number's decimal text; stage 12 with
			// mode value 2 sends "12" and "2".
			string stageNo = string.Empty + GameManager.Instance.stageNo;
			string mode = string.Empty + (int)GameManager.Instance.mode;
			
			string image = GetShareImageName ();

			using(AndroidJavaClass plugin = new AndroidJavaClass(PluginName)) {
				plugin.CallStatic("postTwitterGameLose", stageNo, mode, image);
			}
		}

		public static void ShareFacebookGameLose()
		{
			string stageNo = string.Empty + GameManager.Instance.stageNo;
			string mode = string.Empty + (int)GameManager.Instance.mode;
			
			using(AndroidJavaClass plugin = new AndroidJavaClass(PluginName)) {
				plugin.CallStatic("postFacebookGameLose", stageNo, mode);
			}
		}

		private static string GetShareImageName()
		{
			bool isCampaignEnabled = CampaignManager.Instance.IsDuringCampaign ();
			// Picks the campaign image only while CampaignManager reports an active campaign.
			string image = isCampaignEnabled ? "share_campaign" : "share";
			return image;
		}

		public static void ShareTwitterTop()
		{
			bool isCampaignEnabled = CampaignManager.Instance.IsDuringCampaign ();
			// The message text is chosen by campaign state, and the image name follows the same
			// check.
			string tweet = isCampaignEnabled ? "激ムズ！ねこ階段ハマる✧٩(ↀДↀ)۶✧ 全300ステージの大ボリューム！ギフト券GETキャンペーン開催中！ #ねこ階段" : "激ムズ！ねこ階段ハマる✧٩(ↀДↀ)۶✧ 全300ステージの大ボリューム！ #ねこ階段";
			string image = GetShareImageName ();
			using(AndroidJavaClass plugin = new AndroidJavaClass(PluginName)) {
				plugin.CallStatic("shareTwitter", tweet, "http://share.example/app", image);
			}
		}

		public static void ShareFacebookTop()
		{
			bool isCampaignEnabled = CampaignManager.Instance.IsDuringCampaign ();
			string tweet = isCampaignEnabled ? "激ムズ！ねこ階段ハマる✧٩(ↀДↀ)۶✧ 全300ステージの大ボリューム！ギフト券GETキャンペーン開催中！ #ねこ階段" : "激ムズ！ねこ階段ハマる✧٩(ↀДↀ)۶✧ 全300ステージの大ボリューム！ #ねこ階段";
			// Posts through SNS with no image, unlike the Twitter share, then logs a click event
			// for analytics.
			SNS.PostFacebook (tweet, "http://share.example/app", null);
			SendAnalyticsClick ("トップ", "Facebook");
		}

		// === Dialog ===
		public static void UnlockHardMode()
		{
			string image = GetShareImageName ();
			using(AndroidJavaClass plugin = new AndroidJavaClass(PluginName)) {
				// Only opens the native dialog; Hard stays locked here, and OpenMode for Hard is
				// called from ModeSelectNativeCallback.
				plugin.CallStatic("showUnlockHardModeDialog", "激ムズ！ねこ階段ハマる✧٩(ↀДↀ)۶✧ 全300ステージの大ボリューム！ちょいムズに挑戦！ #ねこ階段", "http://share.example/app", image);
			}
		}

		public static void ShowUnlockHardCompleteMessage()
		{
			// alert
			Alert.Show ("ロック解除", "[ちょいムズ]モードを解放しました！", "OK", false);
		}

		public static void ShowVeryHardLockedMessage()
		{
			// The text states the 20-stage rule that ModeSelectGUIController.CheckVeryHard
			// applies.
			Alert.Show ("ロック解除条件", "[ちょいムズ]を20ステージクリアすると[げきムズ]ステージに挑戦できるようになります（がんばってね）", "OK", false);
		}

		public static void ShowVeryHardUnlockedMessage()
		{
			Alert.Show ("ロック解除", "[げきムズ]モードを解放しました！", "OK", false);
		}

		public static void ShowUltraHardLockedMessage()
		{
			// The text states the 20-stage rule that ModeSelectGUIController.CheckUltraHard
			// applies.
			Alert.Show ("ロック解除条件", "[げきムズ]を20ステージクリアすると[ちょ〜げきムズ]ステージに挑戦できるようになります（ファイト！）", "OK", false);
		}

		public static void ShowUltraHardUnlockedMessage()
		{
			Alert.Show ("ロック解除", "[ちょ〜げきムズ]モードを解放しました！", "OK", false);
		}

		// === Native Ad ===
		public static void ShowResultAd()
		{
			using(AndroidJavaClass plugin = new AndroidJavaClass(PluginName)) {
				plugin.CallStatic("showResultAd");
			}
		}

		public static void ShowMovieAd()
		{
			using(AndroidJavaClass plugin = new AndroidJavaClass(PluginName)) {
				plugin.CallStatic("showMovieAd");
			}
		}

		// === Quit Dialog ===
		public static void ShowQuitDialog()
		{
			using(AndroidJavaClass plugin = new AndroidJavaClass(PluginName)) {
				plugin.CallStatic("showQuitDialog");
			}
		}

		// === Nyampoo Series ===
		public static void OpenNyampooSeriesPage()
		{
			using(AndroidJavaClass plugin = new AndroidJavaClass(PluginName)) {
				plugin.CallStatic("openNyampooSeriesPage");
			}
		}

		// === Game Clear ===
		public static void ShowGameClear()
		{
			// A Campaign stage is reported as Normal when no campaign is active, so this view is
			// not sent the campaign type outside a campaign.
			StageType stageType = StageManager.Instance.GetStageType (GameManager.Instance.stageNo);
			
			if (stageType == StageType.Campaign) {
				if (CampaignManager.Instance.IsDuringCampaign() == false) {
					stageType = StageType.Normal;
				}
			}
			
			// The stage type is sent as its enum name, for example "Normal".
			string type = stageType.ToString();
			string stageNo = string.Empty + GameManager.Instance.stageNo;
			string mode = string.Empty + (int)GameManager.Instance.mode;
			string image = GetShareImageName ();
			
			Log.D ("stageType:" + type + " stageNo:" + stageNo + " Mode:" + mode);
			
			using(AndroidJavaClass plugin = new AndroidJavaClass(PluginName)) {
				plugin.CallStatic("showGameClearView", stageNo, type, mode, image);
			}
		}

		public static void HideGameClear()
		{
			using(AndroidJavaClass plugin = new AndroidJavaClass(PluginName)) {
				plugin.CallStatic("hideGameClearView");
			}
		}

		// === Campaign ===
		public static void ShowCampaignDialog(string campaignText, string applyText, string errorMessage)
		{
			// Passes the three texts unchanged to the native dialog.
			using(AndroidJavaClass plugin = new AndroidJavaClass(PluginName)) {
				plugin.CallStatic("showCampaignDialog", campaignText, applyText, errorMessage);
			}
		}

		// === Interstitial Ad ===
		public static void ShowTopInterstitialAd()
		{
			using(AndroidJavaClass plugin = new AndroidJavaClass(PluginName)) {
				plugin.CallStatic("showTopInterstitalAd");
			}
		}
	}
}
