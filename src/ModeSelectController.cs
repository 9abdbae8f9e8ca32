/*
 * Sets up the mode-select buttons with lock and "new" icons and starts the menu music. Start asks
 * GameManager which modes are locked, with Normal and Easy always open, and resets Time.timeScale
 * to 1 in case the previous scene froze time. Buttons and icon positions are indexed by the Mode
 * enum's integer value.
 */
using UnityEngine;
using UnityEngine.UI;
using Belravio;

namespace NekoKaidan
{
    public class ModeSelectController : MonoBehaviour
    {
        public GameObject[] buttons;
        /// <summary>
        /// Indexed by Mode value: -1 means the button has no "new" icon, otherwise the value is the
        /// child index of that icon. Mode 3 uses child 0, and mode 4 uses child 1.
        /// </summary>
        readonly int[] NewImageChildPosition = { -1, -1, -1 , 0, 1};
        
        // Use this for initialization
        void Start ()
        {
            bool isLockHard = Singleton<GameManager>.Instance.IsLockedMode(Mode.Hard);

            // Outside a released build, Hard is always shown unlocked.
            if (ReleaseState.IsReleased() == false)
            {
                isLockHard = false;
            }

            SetupButton (Mode.Normal,  false);
            
            SetupButton (Mode.Hard,  isLockHard);
            
            SetupButton (Mode.VeryHard,  Singleton<GameManager>.Instance.IsLockedMode(Mode.VeryHard));
            
            SetupButton (Mode.Easy, false);

            SetupButton (Mode.UltraHard, Singleton<GameManager>.Instance.IsLockedMode(Mode.UltraHard));

            // BGM設定
            Singleton<SoundManager>.Instance.PlayBGM ( "bgm_others" );

            Time.timeScale = 1;
        }
        
        // ボタンの設定
        public void SetupButton( Mode mode, bool isLocked )
        {
            // buttons must be ordered by Mode value, because the enum value is the array index.
            Button button  = buttons [(int)mode].GetComponent<Button> ();
            // Lockボタンの有効無効を切り替える
            if (button.transform.childCount > 0)
            {
                // The first child is taken as the lock icon and is only shown when the mode is
                // locked.
                Image lockButtonImage        = button.transform.GetChild (0).GetComponent<Image> ();
                lockButtonImage.enabled      = isLocked;
            }
            SetupDisplayingNewIcon (mode, button);
        }

        public void SetupDisplayingNewIcon( Mode mode, Button button )
        {
            var childIndex = NewImageChildPosition [(int)mode];
            // 対象がない場合は処理しない
            if (childIndex < 0) {
                return;
            }
            Image newImage  = button.transform.GetChild(childIndex).GetComponent<Image>();
            // The icon's visibility comes from PlayerPrefsManager for each mode, not from the lock
            // state.
            newImage.enabled= Singleton<PlayerPrefsManager>.Instance.IsDisplayNewIcon(mode);
            Belravio.Log.D("new" + newImage.enabled);
        }
    }
}
