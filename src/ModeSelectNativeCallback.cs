/*
 * Handles a completed Hard unlock by showing the alert, storing Hard as open and refreshing the
 * Hard button.
 */
using UnityEngine;
using Magicant;

namespace NekoKaidan
{
	public class ModeSelectNativeCallback : MonoBehaviour {
		public ModeSelectController modeSelect;

		void OnCompleteUnlockHardMode()
		{
			NativePlugin.ShowUnlockHardCompleteMessage ();
			GameManager.Instance.OpenMode (Mode.Hard);
			modeSelect.SetupButton (Mode.Hard, false);
		}
	}
}
