/*
 * Runs one play of a stage and holds the game state that the input handlers check. Start loads the
 * stage chosen in GameManager and hands it to the block and background builders. Player calls back
 * here to create blocks, to start blindfold or obstacle effects, and when it falls or reaches the
 * goal. The GUI buttons are routed through here so that pause and the first input can be filtered.
 * Pause, game over and clear stop the game by setting Time.timeScale to 0.
 */
using UnityEngine;

namespace NekoKaidan
{
public class GameController : MonoBehaviour
{
    public BlockCreator blockCreator;
    public GameObject fallEffect;
    public Player player;
    public BlindController blindController;
    public ObstacleController obstacleController;
    public BackgroundController backgroundController;
    public GameGUIController guiController;
    public float fallEffectPositionY;

    // 画面初期化時のステータス
    public enum GameState
    {
        Ready       = 0,
        Playing     = 1,
        Pause       = 2,
        Falling     = 3,
        Result      = 4,
    }
    /// <summary>
    /// Ready until the first climb or turn, then Playing; Pause, Falling and Result are set by the
    /// handlers below.
    /// </summary>
    public GameState gameState { get; private set; }
    /// <summary>
    /// State to restore on resume; it is only written when pausing.
    /// </summary>
    private GameState oldGameState;
    private Stage currentStage;
    public int stepCount; // 何段目にいるか
    public Block startBlock;
    /// <summary>
    /// Time.timeScale is global and outlives a scene load, so it is reset here in case a pause,
    /// game over or clear left it at 0.
    /// </summary>
    private void Awake()
    {
        Time.timeScale = 1;
        gameState = GameState.Ready;
    }

    void Start()
    {
        // stepCount is a shared counter: Player increments it on every move, and block creation,
        // obstacle areas and the remaining-step display all read it.
        stepCount   = 0;
        // 希望の難易度のステージをロードする
        currentStage = StageLoader.load(Belravio.Singleton<GameManager>.Instance.mode,Belravio.Singleton<GameManager>.Instance.stageNo);
        blockCreator.Setup(currentStage);
        backgroundController.Setup();

        Belravio.Singleton<SoundManager>.Instance.StopBGM();
        Belravio.Singleton<SoundManager>.Instance.PlayBGM(Belravio.Singleton<SoundManager>.Instance.GetRandomBGM());
    }

    /// <summary>
    /// Called by Player when it starts to fall; any blindfold is removed so the fall can be seen.
    /// </summary>
    public void OnFallPlayer()
    {
        ShowFallEffect();   // 落下時のエフェクトを出す

        // ゲームオーバー状態へ
        gameState = GameState.Falling;

        blindController.StopBlind();
    }
    
    private void ShowFallEffect()
    {
        // 足場から少し上に表示させたいので位置を調整
        Vector3 position = player.transform.position;
        position.y += fallEffectPositionY;

        // Parenting to the player keeps the effect at the same offset while the player drops.
        GameObject effect = Instantiate(fallEffect, position, Quaternion.identity) as GameObject;
        // Playerの子要素にしてうごかす
        effect.transform.parent = player.transform;
    }

    public void OnCreateBlock()
    {
        // Player calls this before it increments stepCount, so the builders receive the step the
        // player is leaving.
        blockCreator.OnCreateBlock(stepCount);
        backgroundController.CreateBackground(stepCount);   // 背景も生えさせる
    }
    
    public void OnTouchBlindBlock()
    {
        blindController.StartBlind();
    }
    
    public void OnTouchObstacleBlock(Transform touchTransform)
    {
        // The area number picks the obstacle sprite set and must be a valid index into
        // ObstacleController's area list.
        int areaNo = backgroundController.GetAreaNo(stepCount);
        Belravio.Log.D("areaNo:" + areaNo + " step:" + stepCount);
        obstacleController.CreateObstacle(touchTransform,areaNo);
    }
    
    // もっと上に進む
    public void OnClickClimbButton()
    {
        // Other states, including Falling and Result, pass through; Player itself ignores input
        // once it is falling or at the goal.
        if( gameState == GameState.Pause ) return;  // ポーズ中は受け付けない
        if( gameState == GameState.Ready )
        {
            gameState = GameState.Playing;              // 最初の一回
            // The start block stays kinematic until the first climb or turn, so it only begins to drop
            // once play starts.
            startBlock.GetComponent<Rigidbody2D>().isKinematic = false;
        }
        player.OnClickClimb();
    }
    
    // 向きを変える
    public void OnClickTurnButton()
    {
        if( gameState == GameState.Pause ) return;  // ポーズ中は受け付けない
        if( gameState == GameState.Ready )
        {
            gameState = GameState.Playing;              // 最初の一回
            startBlock.GetComponent<Rigidbody2D>().isKinematic = false;
        }
        player.OnClickTurn();
    }

    // ポーズボタン
    public void OnClickPauseButton()
    {
        // Pause does nothing once a result is shown, and a second press while paused resumes.
        if( gameState == GameState.Result) return;
        if( gameState == GameState.Pause ) {
            OnClickResumeButton();
            return;
        }

        // 動きを止める
        Time.timeScale = 0.0f;
        // The state before pausing is saved, so resume returns to Ready, Playing or Falling as it
        // was.
        oldGameState = gameState;
        gameState   = GameState.Pause;
        guiController.SetPauseMenuActive(true);
    }

    /// <summary>
    /// Always restores normal speed, regardless of what timeScale was before the pause.
    /// </summary>
    public void OnClickResumeButton()
    {
        guiController.SetPauseMenuActive(false);
        Time.timeScale = 1.0f;
        gameState = oldGameState;
    }
    
    // 残り段数
    public int GetLastStepNum()
    {
        // For example, 100 total blocks with stepCount 37 gives 63.
        return blockCreator.totalBlock - stepCount;
    }
    
    /// <summary>
    /// Freezes time, swaps the music for the game-over sound, then opens the game-over menu and
    /// asks the native layer for an ad and an analytics screen event.
    /// </summary>
    public void OnGameOver()
    {
        gameState = GameState.Result;
        Time.timeScale = 0.0f;
        Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.GameOver);
        Belravio.Singleton<SoundManager>.Instance.StopBGM();

        guiController.SetGameOverMenuActive(true);
        NativePlugin.ShowResultAd();
        NativePlugin.SendAnalyticsScreen("ゲームオーバー");
    }
    
    /// <summary>
    /// Records the clear in GameManager and stops time and music; no Unity menu is opened, because
    /// ShowGameClear hands the clear screen to the native layer.
    /// </summary>
    public void OnGameClear()
    {
        gameState = GameState.Result;
        Time.timeScale = 0.0f;

        Belravio.Singleton<GameManager>.Instance.ClearStage();
        Belravio.Singleton<SoundManager>.Instance.StopBGM();
        Belravio.Singleton<SoundManager>.Instance.PlaySE(SoundManager.SEType.ClearStage);

        // バナーを隠す
        Belravio.Singleton<GameManager>.Instance.HideBannerAd();

        NativePlugin.ShowGameClear();
    }
}
}
