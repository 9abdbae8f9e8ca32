/*
 * Sets up the home screen and handles its buttons. Awake hides the tutorial button until the
 * tutorial has been seen and starts an asynchronous campaign load whose callback shows or hides
 * the campaign button image. Start applies the stored sound setting, starts the menu music and
 * shows an interstitial ad only when GameManager's isShownTopScreen flag is set. The buttons play
 * a select sound and then load a scene, open native dialogs or shares, or send analytics clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using Belravio;

namespace NekoKaidan
{
public class HomeGUIController : MonoBehaviour
{
    public GameObject soundButton;
    public Sprite[] soundButtonSprite;
    
    void Awake()
    {
        ChangeActiveStateHelpButton();
        ChangeActiveStateCampaignButton();
        NativePlugin.SendAnalyticsScreen("トップ");
    }
    
    // Use this for initialization
    void Start()
    {
        // BGMをセットアップ
        SetupSound( Singleton<GameManager>.Instance.IsEnableSound() );
        Belravio.Singleton<SoundManager>.Instance.PlayBGM( "bgm_others" );
        // OnClickStartButton sets this flag before leaving; when the flag is unset, no
        // interstitial is requested.
        if( Singleton<GameManager>.Instance.isShownTopScreen )
        {
            NativePlugin.ShowTopInterstitialAd();
        }
    }

    // チュートリアルを一回でも見たかどうか 見てなかった場合にはtutorialボタンを非活性にする
    private void ChangeActiveStateHelpButton()
    {
        if (Singleton<PlayerPrefsManager>.Instance.IsShownTutorial() == false)
        {
            tutorialButton.SetActive ( false );
        }
    }
    
    /// <summary>
    /// Both objects are assigned in the inspector and used by the Awake helpers above.
    /// </summary>
    public GameObject campaignButton;
    public GameObject tutorialButton;

    private void ChangeActiveStateCampaignButton()
    {
        // コールバック関数登録
        System.Action callback = () =>
        {
            Image campaignImage = campaignButton.GetComponent<Image>();
            // Only the Image component is toggled; the button GameObject itself stays active.
            campaignImage.enabled = Singleton<CampaignManager>.Instance.IsDuringCampaign();
        };

        // KeyValueデータを読みだす(サーバーから読み込む)
        Singleton<CampaignManager>.Instance.LoadCampaign ( callback , false );
    }
    
    // スタートボタンをクリックした
    public void OnClickStartButton()
    {
        Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.SelectButton);
        
        Application.LoadLevel("ModeSelect");    // モード選択へ

        // 起動後に、最初にゲームスタートボタンを押した場合、次の画面でビデオ広告を出すため
        // ゲームシーンを遷移する前に、自身の状態を一度変更しておく
        Belravio.Singleton<GameManager>.Instance.isShownTopScreen = true;
    }

    // キャンペーンボタンが押された
    public void OnClickCampaignButton()
    {
        Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.SelectButton);
        // Opens the native dialog with the campaign text alone; share text and error message are
        // left empty.
        NativePlugin.ShowCampaignDialog( Belravio.Singleton<CampaignManager>.Instance.GetCampaignText(), string.Empty, string.Empty );
    }

    public void OnClickFacebookButton()
    {
        Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.SelectButton);
        NativePlugin.ShareFacebookTop();
    }

    public void OnClickTwitterButton()
    {
        Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.SelectButton);
        NativePlugin.ShareTwitterTop();
    }
    
    // ランキングボタンをセットアップ
    public void OnClickRankButton()
    {
        Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.SelectButton);
        Belravio.Singleton<RankingManager>.Instance.PresentRanking();

        NativePlugin.SendAnalyticsClick("トップ", "順位");
    }
    
    // サウンドボタンをクリックした
    public void OnClickSoundButton()
    {
        // Flips the current GameManager setting, stores it through SetSound and updates the button
        // sprite.
        SetupSound( !Belravio.Singleton<GameManager>.Instance.IsEnableSound() );
        Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.SelectButton);
        NativePlugin.SendAnalyticsClick("トップ", "音量");
    }
    
    // ニャンポーボタン
    public void OnClickNyampooButton()
    {
        Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.Noise);
        NativePlugin.OpenNyampooSeriesPage();
    }
    
    // ヘルプ
    public void OnClickHelpButton()
    {
        Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.SelectButton);
        Application.LoadLevel("Tutorial");
        NativePlugin.SendAnalyticsClick("トップ", "ヘルプ");
    }

    // BGMのセットアップ
    private void SetupSound(bool enableSounds)
    {
        // GameManager keeps the setting; this screen only mirrors it in the button sprite.
        Belravio.Singleton<GameManager>.Instance.SetSound(enableSounds);
        UpdateSoundButtonSprite( enableSounds );
    }

    // BGMボタンのスプライトを変更
    private void UpdateSoundButtonSprite(bool enable)
    {
        Button button   = soundButton.GetComponent<Button>();
        // Index 1 shows the sound-on sprite and index 0 the off sprite, so soundButtonSprite needs
        // at least two entries.
        int idx = ( enable == true ) ? 1 : 0;
        button.image.sprite = soundButtonSprite[idx];
    }
}
}
