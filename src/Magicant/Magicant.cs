using UnityEngine;

namespace Magicant
{
	/// <summary>
	/// The library's names under Magicant. Singleton, Log and CampaignManager are the Belravio
	/// classes themselves, so both names reach one object.
	/// </summary>
	public class Singleton<T> : Belravio.Singleton<T> where T : Belravio.Singleton<T>, new() {
	}

	public class Log : Belravio.Log {
	}

	public class CampaignManager : Belravio.CampaignManager {
	}

	/// <summary>
	/// A native alert dialog.
	/// </summary>
	public class Alert {
		public static void Show (string title, string message, string buttonText, bool cancelable) {
			using (AndroidJavaClass plugin = new AndroidJavaClass ("com.magicant.lib.Alert")) {
				plugin.CallStatic ("showAlert", title, message, buttonText, cancelable);
			}
		}
	}

	/// <summary>
	/// Posts through the native share sheet.
	/// </summary>
	public class SNS {
		public static void PostFacebook (string text, string url, string imageName) {
			using (AndroidJavaClass plugin = new AndroidJavaClass ("com.magicant.lib.SNS")) {
				plugin.CallStatic ("postFacebook", text, url, imageName);
			}
		}
	}
}
