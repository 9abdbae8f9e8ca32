/*
 * Fills a five-by-five grid of stage buttons for the pager's current page from the stage store,
 * styling each button by its state and type. A tapped stage is routed to the tutorial or the game.
 * The state is cast to int to index the sprite and colour arrays, so those arrays follow the order
 * listed for buttonBG.
 */
using UnityEngine;
using UnityEngine.UI;
using Magicant;

namespace NekoKaidan
{
	public class StageSelectController : MonoBehaviour {
		public GameObject stageLayout;

		/// <summary>
		/// The button bG.
		/// 0.ロック
		/// 1.解放済み
		/// 2.クリア済み
		/// </summary>
		public Sprite[] buttonBG;

		// === Icons ===
		public Sprite[] iconNormal;
		public Sprite[] iconMovie;
		public Sprite[] iconCampaign;

		// === Text Color ===
		public Color[] textColor;

		// === Page Controller ===
		public PagerController pageController;

		void Awake () {
			// Registered in Awake so the pager's Start, which calls the delegate, finds it already
			// set.
			pageController.updateActionDelegate = SetupPage;
		}

		void Start () {
			SoundManager.Instance.PlayBGM ("bgm_others");
		}

		void SetupPage(int pageNo){
			// 25 stages per page: page 0 starts at stage 1 and page 3 at stage 76.
			int stageNo = (pageNo * 25) + 1;
			for(int i=0; i<5; i++){
				Transform row = stageLayout.transform.GetChild(i);

				for(int j=0; j<5; j++){
					StageState state = StageManager.Instance.GetStageState(stageNo);

					Transform t = row.GetChild(j);

					Button button = t.GetComponent<Button>();
					SetupButtonImage(button, state);
					// The same buttons are reused for every page, so old listeners are removed
					// first; without this each page turn would add another handler.
					button.onClick.RemoveAllListeners();
					// The lambda captures this iteration's button, and its label is read back on
					// click.
					button.onClick.AddListener(() => { OnClickStageButton(button); });
					// Locked stages can't be tapped; opened and cleared ones can.
					button.interactable = (state == StageState.Locked) ? false : true;

					// Child 0 is the number label, child 1 the state icon and child 2 the lock
					// icon.
					Text stageNoText = t.GetChild(0).GetComponent<Text>();
					SetupStageNoText(stageNoText, state, stageNo);

					Image stateIconImage = t.GetChild(1).GetComponent<Image>();
					SetupStateIcon(stateIconImage, state, stageNo);

					GameObject lockIcon = t.GetChild(2).gameObject;
					SetupLockIcon(lockIcon, state);

					stageNo++;
				}
			}
		}

		void SetupStageNoText(Text target, StageState state, int stageNo)
		{
			target.text = stageNo.ToString();
			target.color = textColor [(int)state];
		}

		void SetupButtonImage(Button button, StageState state)
		{
			Image image = button.GetComponent<Image>();
			image.sprite = buttonBG[(int)state];
		}

		void SetupLockIcon(GameObject icon, StageState state)
		{
			if (state == StageState.Locked) {
				icon.SetActive (true);
			}else {
				icon.SetActive (false);
			}
		}

		void SetupStateIcon(Image icon, StageState state, int stageNo)
		{
			StageType type = StageManager.Instance.GetStageType (stageNo);
			switch (type) {
			case StageType.Movie:
				icon.sprite = iconMovie [(int)state];
				break;
			case StageType.Campaign:
				icon.sprite = iconCampaign[(int)state];
				break;
			case StageType.Normal:
				icon.sprite = iconNormal[(int)state];
				break;
			default:
				break;
			}
		}

		public void OnClickStageButton(Button button)
		{
			Text text = button.transform.GetChild (0).GetComponent<Text> ();
			// The stage number is parsed from the button label set by SetupStageNoText, so the
			// label must stay a plain integer.
			int stageNo = int.Parse (text.text);
			Log.D ("OnClickStageButton:" + stageNo);

			GameManager.Instance.SelectStage (stageNo);

			// Show Tutorial
			if (PlayerPrefsManager.Instance.IsShownTutorial()) {
				Application.LoadLevel ("Game");
			} else {
				Application.LoadLevel ("Tutorial");
			}
			
			SoundManager.Instance.StopBGM ();
			SoundManager.Instance.PlaySE (SoundManager.SEType.StartStage);
			// Starting any stage clears the new icon for the current mode; only Easy and UltraHard
			// keep that flag.
			PlayerPrefsManager.Instance.SetDisplayNewIcon (GameManager.Instance.mode, false);
		}
	}
}
