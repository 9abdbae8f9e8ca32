/*
 * Tracks the current page of a four-page pager (pages 0 to 3), enables the left and right buttons
 * according to the ends, and marks the current dot with the selected sprite. Each page change
 * calls updateActionDelegate, which has to be assigned before Start runs, as StageSelectController
 * does in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace NekoKaidan
{
	/// <summary>
	/// ページ遷移を制御する
	/// </summary>
	public class PagerController : MonoBehaviour {
		// 現在のページ
		private int page;

		// === 左ボタン ===
		public GameObject leftButtonObject;
		private Button leftButton;

		// === 右ボタン ===
		public GameObject rightButtonObject;
		private Button rightButton;

		// === ドット ===
		public GameObject[] dots;
		private Image[] dotImages;

		/// <summary>
		/// The dot sprites.
		/// </summary>
		public Sprite[] dotSprites;

		public delegate void PageAction(int pageNo);
		public PageAction updateActionDelegate;

		void Awake(){
			leftButton = leftButtonObject.GetComponent<Button> ();
			// Paging starts at page 0, so there is nothing to the left.
			leftButton.interactable = false;
			rightButton = rightButtonObject.GetComponent<Button> ();
			SetupDots ();
		}

		void Start () {
			page = 0;
			updateActionDelegate (page);
			UpdateDots ();
		}

		public void PageLeft()
		{
			if (page > 0) {
				page--;
				updateActionDelegate (page);
				UpdateDots ();
			} 
			rightButton.interactable = true;
			// Re-derived after every press: from page 1, left moves to 0 and disables the left
			// button.
			leftButton.interactable = (page > 0);
		}

		public void PageRight()
		{
			if (page < 3) {
				page++;
				updateActionDelegate(page);
				UpdateDots ();
			}
			leftButton.interactable = true;
			// Page 3 is the last page; pressing right there keeps it and disables the right
			// button.
			rightButton.interactable = (page < 3);
		}

		// === ドット ===
		void  SetupDots(){
			int index = 0;
			// Sized for four dots to match pages 0 to 3; assigning more than four dots would index
			// past the array and throw.
			dotImages = new Image[4];
			foreach (GameObject obj in dots) {
				dotImages[index] = obj.GetComponent<Image>();
				index++;
			}
		}

		void UpdateDots()
		{
			int index = 0;
			int selected = 0;
			foreach (Image image in dotImages) {
				// dotSprites[1] marks the current page and dotSprites[0] the rest, so page 2 gives
				// sprites 0, 0, 1, 0.
				selected = (page == index) ? 1 : 0;
				image.sprite = dotSprites[selected];
				index++;
			}
		}
	}
}
