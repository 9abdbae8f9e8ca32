/*
 * Maps the Escape key, which is the Android back key, to the mode screen's back action.
 */
using UnityEngine;

namespace NekoKaidan
{
	public class ModeSelectInputController : MonoBehaviour {
		public ModeSelectGUIController GUIController;
		
		void Update () {
			if(Input.GetKeyDown(KeyCode.Escape)){
				GUIController.OnClickBackButton();
			}
		}
	}
}
