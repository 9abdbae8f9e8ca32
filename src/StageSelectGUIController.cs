/*
 * Sends the analytics screen name for the current mode on load and handles the back and page
 * buttons, playing the select sound after each.
 */
using UnityEngine;

namespace NekoKaidan
{
	public class StageSelectGUIController : MonoBehaviour {
		public PagerController pager;


		void Awake() {
			int mode = (int)GameManager.Instance.mode;
			// The mode's integer indexes the screen-name table, so that table needs an entry for
			// each mode value.
			NativePlugin.SendAnalyticsScreen (AnalyticsConstants.ScreenNameStages[mode]);
		}
		
		public void OnClickBackButton()
		{
			Application.LoadLevel ("ModeSelect");
			SoundManager.Instance.PlaySE (SoundManager.SEType.SelectButton);
		}

		public void OnClickPageLeft()
		{
			pager.PageLeft ();
			SoundManager.Instance.PlaySE (SoundManager.SEType.SelectButton);
		}

		public void OnClickPageRight()
		{
			pager.PageRight ();
			SoundManager.Instance.PlaySE (SoundManager.SEType.SelectButton);
		}
	}
}
