/*
 * Drives the in-game HUD and menus and turns button clicks into game actions. The step counter is
 * read from GameController every frame; the stage label is set once. Climb, turn, pause and resume
 * are forwarded to GameController, while home, restart and next stage load a scene directly and
 * play a button sound. GameController calls back into the Set...Active methods to show the pause
 * and game-over menus.
 */
using UnityEngine;
using UnityEngine.UI;

namespace NekoKaidan
{
public class GameGUIController : MonoBehaviour
{
    public GameController gameController;
    public Text stepCountText;
    public Text stageText;
    public GameObject pauseMenu;
    public GameObject gameOverMenu;
    public GameObject gameClearMenu;

    void Awake()
    {
        NativePlugin.SendAnalyticsScreen("ゲーム");
    }
    
    void Start()
    {
        setupStageText();
        updateStepText();
    }

    void Update()
    {
        updateStepText();
    }

    private void updateStepText()
    {
        // The "000" format pads to three digits, so 7 shows as "007" and 1234 as "1234".
        stepCountText.text = string.Format("{0:000}", gameController.GetLastStepNum());
    }

    private void setupStageText()
    {
        stageText.text = string.Format("{0}", Belravio.Singleton<GameManager>.Instance.stageNo);
    }

    // もっと上に進む
    public void OnClickClimbButton()
    {
        gameController.OnClickClimbButton();
    }

    // 向きを変える
    public void OnClickTurnButton()
    {
        gameController.OnClickTurnButton();
    }

    // ポーズボタン
    public void OnClickPauseButton()
    {
        // The pause call toggles, so this same button and the back key both pause and resume.
        gameController.OnClickPauseButton();
        Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.SelectButton);
    }

    // ホームへ戻る
    public void OnClickHomeButton()
    {
        Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.SelectButton);
        // Leaving for Home does not touch Time.timeScale; any scene that needs normal speed resets
        // it itself, as GameController and ModeSelectController do.
        Application.LoadLevel("Home");
        Belravio.Singleton<GameManager>.Instance.ShowBannerAd();
    }
    
    // 再開する
    public void OnClickResumeButton()
    {
        gameController.OnClickResumeButton();
        Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.SelectButton);
    }
    
    // ゲームを再スタートする
    public void OnClickRestartButton()
    {
        // Reloading the Game scene restarts the same stage, since GameManager's mode and stage
        // number are left unchanged.
        Application.LoadLevel("Game");
        Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.StartStage);
    }

    // シェアで敗北報告
    public void OnClickTweetButtonLose()
    {
        NativePlugin.ShareTwitterGameLose();
        Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.SelectButton);
    }

    public void OnClickFacebookButtonLose()
    {
        NativePlugin.ShareFacebookGameLose();
        Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.SelectButton);
    }

    public void OnClickNextStageButton()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.StartStage);
        // The stage number is advanced in GameManager before the reload, so the new
        // GameController.Start loads the next stage.
        Belravio.Singleton<GameManager>.Instance.SelectStage(Belravio.Singleton<GameManager>.Instance.stageNo + 1);
        Application.LoadLevel("Game");
        Belravio.Singleton<GameManager>.Instance.ShowBannerAd();
    }
    
    /// <summary>
    /// Same as OnClickNextStageButton except that the screen orientation is left as it is.
    /// </summary>
    public void OnClickNextStageButtonWithVideoAd()
    {
        Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.StartStage);
        Belravio.Singleton<GameManager>.Instance.SelectStage(Belravio.Singleton<GameManager>.Instance.stageNo + 1);
        Application.LoadLevel("Game");
        Belravio.Singleton<GameManager>.Instance.ShowBannerAd();
    }

    // ポーズメニューアクティブにする
    public void SetPauseMenuActive(bool active)
    {
        pauseMenu.SetActive(active);
    }

    // ゲームオーバーメニューを出す/出さない
    public void SetGameOverMenuActive(bool active)
    {
        gameOverMenu.SetActive(active);
    }
    
    public void SetGameClearMenuActivie(bool active)
    {
        gameClearMenu.SetActive(active);
    }
}
}
