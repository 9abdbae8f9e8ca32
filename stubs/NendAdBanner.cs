// Stand-in for the Nend ad SDK's banner (not Nend's code): no ads are served here; the banner
// only keeps whether it is shown.
using UnityEngine;

namespace NendUnityPlugin.AD
{
	public class NendAdBanner : MonoBehaviour
	{
		public bool shown = true;

		public void Show() { shown = true; }
		public void Hide() { shown = false; }
	}
}
