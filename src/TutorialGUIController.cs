/*
 * Shows the tutorial either as a first run or as a revisit. On a first run the close button gets
 * the start-game sprite, and closing records the tutorial as shown and loads the game. On a
 * revisit, closing returns to Home.
 */
using UnityEngine;
using UnityEngine.UI;

namespace NekoKaidan
{
	public class TutorialGUIController : MonoBehaviour {
		// Close Button
		public Button closeButton;
		public Sprite gameStartSprite;
		
		private bool isShownTutorial;
		
		void Awake () {
			// Read once on load, so the close action matches the sprite shown even though
			// SetShownTutorial later changes the stored flag.
			isShownTutorial = PlayerPrefsManager.Instance.IsShownTutorial ();
			
			if (!isShownTutorial) {
				ChangeCloseButtonSprite();
			}
		}
		
		void ChangeCloseButtonSprite()
		{
			closeButton.image.sprite = gameStartSprite;
		}

		public void OnClickCloseButton()
		{
			SoundManager.Instance.PlaySE (SoundManager.SEType.SelectButton);
			
			if (isShownTutorial) {
				Application.LoadLevel ("Home");
			}else {
				PlayerPrefsManager.Instance.SetShownTutorial ();
				Application.LoadLevel ("Game");
			}
		}
	}
}
