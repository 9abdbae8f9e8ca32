/*
 * Escape, the Android back key, returns to mode select through the GUI controller.
 */
using UnityEngine;

namespace NekoKaidan
{
	public class StageSelectInputController : MonoBehaviour {
		public StageSelectGUIController GUIController;
		
		void Update () {
			if(Input.GetKeyDown(KeyCode.Escape)){
				GUIController.OnClickBackButton();
			}
		}
	}
}
