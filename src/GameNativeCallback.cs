/*
 * Forwards the choices on the game-clear screen to GameGUIController and builds the campaign
 * dialog. The movie option stops the music and asks the native layer for a movie ad, while a movie
 * failure falls back to the plain next-stage path. For campaign data, a stored user ID opens the
 * dialog at once; otherwise a signed-in user triggers a ranking request whose callback opens
 * either the dialog or an error.
 */
using UnityEngine;

namespace NekoKaidan
{
public class GameNativeCallback : MonoBehaviour
{
    public GameGUIController guiController;

    // 次のシーン
    public void GameClearNext()
    {
        guiController.OnClickNextStageButton();
    }

    // 次のシーンと共に動画を再生
    public void GameClearNextWithMovie()
    {
        Belravio.Singleton<SoundManager>.Instance.StopBGM();
        // Only starts the ad; moving to the next stage is left to a later call such as
        // GameClearNext or GameClearMovieFailure.
        NativePlugin.ShowMovieAd();
    }

    // 動画を見る
    // 失敗した場合は次のステージへ進む広告なしで
    public void GameClearMovieFailure()
    {
        guiController.OnClickNextStageButton();
    }

    // ホーム
    public void GameClearHome()
    {
        guiController.OnClickHomeButton();
    }
    
    // キャンペーンデータを取得するために
    // Lobi認証して 認証ができたら一位のデータを取りに行って、キャンペーンダイアログを出す
    public void RequestGameClearCampaignData()
    {
        Belravio.Log.D("Request campaign data");
        // GameManagerからLobiUIDが開示されてる場合には、
        // すでにLobiログイン済みなので、即座にダイアログ	
        if (string.IsNullOrEmpty(Belravio.Singleton<PlayerPrefsManager>.Instance.GetLobiUID()) == true)
        {
            // No stored ID: a signed-in user first fetches the ranking, and without sign-in the
            // error dialog is shown straight away.
            if (Kayac.Lobi.SDK.LobiCoreBridge.IsSignedIn())
            {
                Belravio.Singleton<RankingManager>.Instance.LobiGetRanking ( this.LobiGetRankingCallback );
            }
            else
            {
                this.ShowLobiError();
            }
        }
        else
        {
            // キャンペーン表示開始
            this.ShowCampaignDialog();
        }
    }
    
    // コールバック関数
    private void LobiGetRankingCallback ( bool success )
    {
        if ( success == true )
        {
            // キャンペーン表示開始
            this.ShowCampaignDialog();
        }
        else
        {
            this.ShowLobiError();
        }
    }

    // エラー表示
    private void ShowLobiError()
    {
        Belravio.Log.D("ShowLobiError");
        // The error variant leaves the campaign text and share text empty and fills only the third
        // argument.
        NativePlugin.ShowCampaignDialog( string.Empty, string.Empty, ("キャンペーン情報の取得中にエラーが発生しました。") );
    }
    
    // キャンペーン現在中のみのダイアログ表示
    private void ShowCampaignDialog()
    {
        Belravio.Log.D("ShowCampaignDialog");
        
        // 対象ユーザー名を取得
        string name = Belravio.Singleton<PlayerPrefsManager>.Instance.GetLobiUID();
        
        // 長い場合には切る
        if (string.IsNullOrEmpty(name) == false && name.Length > 5)
        {
            // For example, an ID of "abcdefgh" becomes "abcde".
            name = name.Substring(0, 5);
        }

        // ゲームモード名取得
        string modeName = Constants.GameModeNames[(int)Belravio.Singleton<GameManager>.Instance.mode];
        
        // ゲーム結果(ステージNo)
        string gameResult = string.Format("激ムズ！ねこ階段 {0}{1}クリア！ギフト券もらえると嬉しいな [{2}_{3}] @sample_campaign #ねこ階段 #ねこ階段キャンペーン",
        modeName, Belravio.Singleton<GameManager>.Instance.stageNo, name, "Android");

        // キャンペーン情報を取得し、ダイアログを表示する
        NativePlugin.ShowCampaignDialog( Belravio.Singleton<Belravio.CampaignManager>.Instance.GetCampaignText(), gameResult, string.Empty );        
    }
    
    /// <summary>
    /// Unity calls this after each scene load, so the native clear screen is hidden whenever the
    /// scene changes.
    /// </summary>
    void OnLevelWasLoaded(int level) {
        NativePlugin.HideGameClear();
    }
}
}
