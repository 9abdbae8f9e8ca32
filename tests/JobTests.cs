using UnityEngine;
using UnityEngine.UI;
using Kayac.Lobi.SDK;
using NekoKaidan;
using Host;
using Xunit;

namespace Tests
{
	/// <summary>One test a job of jobs.md, in its order, through the scenes as the host builds them.</summary>
	public class JobTests : Play
	{
		[Fact]
		public void Start_OpensHome()
		{
			Program.Start();
			Assert.Equal("Home", Engine.loadedScene);
			Assert.Equal("bgm_others", Program.Bgm());
			Assert.Equal("sound_on", Sprite("SoundButton"));
			Assert.False(Active("HelpButton"));
			Assert.True(Program.Find("CampaignButton").GetComponent<Image>().enabled);
			Assert.True(Called("sendAnalyticsScreenEvent(トップ)"));
			// The balloon's height is read before the wait so that its movement during 1.1 s can
			// be checked.
			float balloonY = Program.Find("CampaignBalloon").transform.position.y;
			Run("wait 1.1");
			Assert.Equal(0, Program.Find("BlinkImage").GetComponent<Image>().color.a);
			Assert.NotEqual(balloonY, Program.Find("CampaignBalloon").transform.position.y);
		}

		[Fact]
		public void SoundButton_TurnsSoundOffAcrossStarts()
		{
			Program.Start();
			Run("tap SoundButton");
			Assert.Equal(0, AudioListener.volume);
			Assert.True(Called("sendAnalyticsClickEvent(トップ, 音量)"));
			// A second start reads the same PlayerPrefs file, so the muted volume must survive it.
			Program.Start();
			Assert.Equal(0, AudioListener.volume);
			Assert.Equal("sound_off", Sprite("SoundButton"));
			Run("tap SoundButton");
			Assert.Equal(1, AudioListener.volume);
			Assert.Equal("sound_on", Sprite("SoundButton"));
		}

		[Fact]
		public void Shares_FollowTheCampaign()
		{
			Program.Start();
			Run("tap TwitterButton", "tap FacebookButton");
			Assert.Contains(AndroidJavaClass.calls, c => c.StartsWith("shareTwitter(") && c.Contains("キャンペーン開催中") && c.EndsWith("share_campaign)"));
			Assert.Contains(AndroidJavaClass.calls, c => c.StartsWith("postFacebook(") && c.Contains("キャンペーン開催中"));
			Assert.True(Called("sendAnalyticsClickEvent(トップ, Facebook)"));

			// With the window ended in 2001 the campaign is over. Clearing the calls keeps the
			// first round's shares from satisfying the checks below.
			Campaign(2000, 2001);
			AndroidJavaClass.calls.Clear();
			Program.Start();
			Run("tap TwitterButton", "tap FacebookButton");
			Assert.Contains(AndroidJavaClass.calls, c => c.StartsWith("shareTwitter(") && c.EndsWith(", share)"));
			Assert.Contains(AndroidJavaClass.calls, c => c.StartsWith("postFacebook(") && !c.Contains("キャンペーン開催中"));
		}

		[Fact]
		public void RankButton_OpensTheRanking()
		{
			Program.Start();
			Run("tap RankButton");
			Assert.Contains("PresentRanking()", LobiRankingBridge.calls);
			Assert.True(Called("sendAnalyticsClickEvent(トップ, 順位)"));
		}

		[Fact]
		public void CampaignButton_ShowsTheCampaignText()
		{
			Program.Start();
			Run("tap CampaignButton");
			// The first argument is the text written by Play.Campaign; the other two stay empty.
			Assert.True(Called("showCampaignDialog(gift campaign, , )"));
		}

		[Fact]
		public void SeriesButton_OpensTheSeriesPage()
		{
			Program.Start();
			Run("tap SeriesButton");
			Assert.True(Called("openNyampooSeriesPage()"));
		}

		[Fact]
		public void HelpButton_ShowsTheTutorialAndComesBack()
		{
			// On a fresh start the help button is absent (see Start_OpensHome), so the tutorial is
			// gone through once first.
			StartStage1();
			Program.Start();
			Run("tap HelpButton");
			Assert.Equal("Tutorial", Engine.loadedScene);
			// Opened from help, the close button shows "CloseButton"; before a stage it shows
			// "game_start".
			Assert.Equal("CloseButton", Sprite("CloseButton"));
			Run("tap CloseButton");
			Assert.Equal("Home", Engine.loadedScene);
		}

		[Fact]
		public void BackKey_AsksAndQuits()
		{
			Program.Start();
			Run("key escape");
			Assert.True(Called("showQuitDialog()"));
			Run("send NativeCallback OnSelectQuitApp");
			Assert.True(Engine.quit);
		}

		[Fact]
		public void StartButton_GoesToModeSelectAndBackShowsTheInterstitial()
		{
			Program.Start();
			Run("tap StartButton");
			Assert.Equal("ModeSelect", Engine.loadedScene);
			// The interstitial belongs to coming back Home, not to leaving it.
			Assert.False(Called("showTopInterstitalAd()"));
			Run("tap BackButton");
			Assert.Equal("Home", Engine.loadedScene);
			Assert.True(Called("showTopInterstitalAd()"));
		}

		[Fact]
		public void ModeSelect_ShowsLocksAndNewIcons()
		{
			Program.Start();
			Run("tap StartButton");
			// Child 0 is the lock on the harder modes and the new icon on Easy; later tests clear
			// each one by unlocking Hard and by playing Easy.
			Assert.True(ChildImage("HardButton", 0).enabled);
			Assert.True(ChildImage("VeryHardButton", 0).enabled);
			Assert.True(ChildImage("UltraHardButton", 0).enabled);
			Assert.True(ChildImage("EasyButton", 0).enabled);
			Assert.True(ChildImage("UltraHardButton", 1).enabled);
			Assert.Equal("bgm_others", Program.Bgm());
			Assert.True(Called("sendAnalyticsScreenEvent(モード選択)"));
		}

		[Fact]
		public void ModeSelect_UnlocksHardAndGoesOn()
		{
			Program.Start();
			Run("tap StartButton", "tap VeryHardButton");
			Assert.Contains(AndroidJavaClass.calls, c => c.StartsWith("showAlert(ロック解除条件, [ちょいムズ]を20ステージ"));
			Run("tap HardButton");
			// A locked Hard stays on ModeSelect; it unlocks only when the native callback arrives.
			Assert.Equal("ModeSelect", Engine.loadedScene);
			Assert.Contains(AndroidJavaClass.calls, c => c.StartsWith("showUnlockHardModeDialog("));
			Run("send NativeCallback OnCompleteUnlockHardMode");
			Assert.True(Called("showAlert(ロック解除, [ちょいムズ]モードを解放しました！, OK, False)"));
			Assert.False(ChildImage("HardButton", 0).enabled);
			Run("tap HardButton");
			Assert.Equal("StageSelect", Engine.loadedScene);
			Assert.Equal(Mode.Hard, GameManager.Instance.mode);
			Run("key escape", "tap EasyButton");
			Assert.Equal(Mode.Easy, GameManager.Instance.mode);
			Run("key escape", "key escape");
			Assert.Equal("Home", Engine.loadedScene);
		}

		[Fact]
		public void StageSelect_PagesAndGoesBack()
		{
			Program.Start();
			Run("tap StartButton", "tap EasyButton");
			Assert.True(Called("sendAnalyticsScreenEvent(ステージ選択(かんたん))"));
			Assert.Equal("stage_opened", Sprite("StageButton1"));
			// Stage 2 is a movie stage, locked and not tappable on fresh prefs.
			Assert.Equal("movie_locked", ChildImage("StageButton2", 1).sprite.name);
			Assert.False(Program.Find("StageButton2").GetComponent<Button>().interactable);
			Run("tap PageRightButton");
			// A page holds 25 stages, so page 2 starts at 26.
			Assert.Equal("26", StageNo("StageButton1"));
			Assert.Equal("dot_selected", Sprite("Dot2"));
			Assert.True(Program.Find("PageLeftButton").GetComponent<Button>().interactable);
			Run("tap PageLeftButton");
			Assert.Equal("1", StageNo("StageButton1"));
			Run("key escape");
			Assert.Equal("ModeSelect", Engine.loadedScene);
		}
	
		[Fact]
		public void StageButton_GoesThroughTheTutorialOnce()
		{
			Program.Start();
			Run("tap StartButton", "tap EasyButton", "tap StageButton1");
			Assert.Equal("Tutorial", Engine.loadedScene);
			Assert.Equal("game_start", Sprite("CloseButton"));
			Assert.Equal("none", Program.Bgm());
			Run("tap CloseButton");
			Assert.Equal("Game", Engine.loadedScene);
			Assert.True(PlayerPrefsManager.Instance.IsShownTutorial());
			Assert.False(PlayerPrefsManager.Instance.IsDisplayNewIcon(Mode.Easy));
			Run("tap HomeButton", "tap PauseButton", "tap HomeButton", "tap StartButton");
			Assert.False(ChildImage("EasyButton", 0).enabled);
			// With the tutorial already seen, the stage opens the game directly.
			Run("tap EasyButton", "tap StageButton1");
			Assert.Equal("Game", Engine.loadedScene);
		}

		[Fact]
		public void Play_ClimbsTheStageFile()
		{
			Program.Start();
			Run("tap StartButton", "tap EasyButton", "tap StageButton1", "tap CloseButton");
			Assert.Equal("1", Text("StageText"));
			Assert.Equal("010", Text("StepCountText"));
			Run("tap ClimbButton");
			Assert.Equal("009", Text("StepCountText"));
			// Stage 1 starts with steps to the left, so one climb puts the player at x -1.
			Assert.Equal(-1, Program.Find("Player").transform.position.x);
			Run("tap ClimbButton", "tap ClimbButton", "tap TurnButton");
			Assert.True(Active("Blind"));
			Assert.Equal("area0", Program.Find("Background").GetComponent<SpriteRenderer>().sprite.name);
			Run("tap ClimbButton", "tap TurnButton");
			Assert.Equal("area1", Program.Find("Background").GetComponent<SpriteRenderer>().sprite.name);
			Assert.True(Program.Find("MainCamera").transform.position.y > 2);
			Transform obstacles = Program.Find("ObstacleController").transform;
			Assert.Equal(1, obstacles.childCount);
			Transform obstacle = obstacles.GetChild(0);
			Assert.Equal("bird", obstacle.GetComponent<SpriteRenderer>().sprite.name.Substring(0, 4));
			// It fades out past destroyXPos (-2), well before it leaves the view (x -6).
			float x = obstacle.position.x;
			// At most 200 waits of 0.1 s, so 20 s. x is taken before each wait and so holds the
			// last position seen before the obstacle went.
			for (int i = 0; i < 200 && obstacles.childCount > 0; i++) {
				x = obstacle.position.x;
				Run("wait 0.1");
			}
			Assert.Equal(0, obstacles.childCount);
			Assert.InRange(x, -4, -2);
			Assert.False(Active("Blind"));
			// The bird passing does not end the game.
			Assert.Equal(GameController.GameState.Playing, Game.gameState);
		}

		[Fact]
		public void Pause_StopsAndResumes()
		{
			StartStage1();
			Run("tap ClimbButton", "tap PauseButton");
			Assert.True(Active("PauseMenu"));
			Assert.Equal(0, Time.timeScale);
			// While paused the climb is ignored, so the count stays at the 009 from before the
			// pause.
			Run("tap ClimbButton", "key escape");
			Assert.Equal("009", Text("StepCountText"));
			Assert.False(Active("PauseMenu"));
			Assert.Equal(GameController.GameState.Playing, Game.gameState);
			Run("tap PauseButton", "tap ResumeButton");
			Assert.Equal(1, Time.timeScale);
			Run("key escape", "tap RestartButton");
			Assert.Equal("010", Text("StepCountText"));
			// The banner is hidden by hand to check that going Home shows it again.
			GameManager.Instance.HideBannerAd();
			Run("key escape", "tap HomeButton");
			Assert.Equal("Home", Engine.loadedScene);
			Assert.True(Program.Find("BannerAd").GetComponent<NendUnityPlugin.AD.NendAdBanner>().shown);
		}

		[Fact]
		public void GameOver_ShowsTheMenuAndSharesTheLoss()
		{
			StartStage1();
			Run("tap TurnButton");
			Assert.Equal(GameController.GameState.Falling, Game.gameState);
			// A turn as the first input lets the start block drop too, as a first climb does.
			Assert.False(Game.startBlock.GetComponent<Rigidbody2D>().isKinematic);
			// Three seconds lets the fall run into game over.
			Run("wait 3");
			Assert.True(Active("GameOverMenu"));
			Assert.True(Called("showResultAd()"));
			Assert.True(Called("sendAnalyticsScreenEvent(ゲームオーバー)"));
			// The pause button does nothing once the game is over.
			Run("tap PauseButton");
			Assert.False(Active("PauseMenu"));
			Run("tap TweetButton", "tap FacebookButton");
			Assert.True(Called("postTwitterGameLose(1, 0, share_campaign)"));
			Assert.True(Called("postFacebookGameLose(1, 0)"));
			Run("tap RestartButton");
			Assert.Equal(GameController.GameState.Ready, Game.gameState);
		}

		[Fact]
		public void Goal_ClearsTheStage()
		{
			StartStage1();
			Run(ClimbStage1);
			Run("wait 1");
			Assert.Equal(GameController.GameState.Result, Game.gameState);
			Assert.True(Called("showGameClearView(1, Normal, 0, share_campaign)"));
			Assert.Contains("SendRanking(cleared_stage_num, 1)", LobiRankingBridge.calls);
			Assert.False(Program.Find("BannerAd").GetComponent<NendUnityPlugin.AD.NendAdBanner>().shown);
			Program.Start();
			Run("tap StartButton", "tap NormalButton");
			Assert.Equal("stage_cleared", Sprite("StageButton1"));
			// Clearing stage 1 opens the next three, 2 to 4, and 5 stays locked.
			Assert.Equal("stage_opened", Sprite("StageButton4"));
			Assert.Equal("stage_locked", Sprite("StageButton5"));
		}

		[Fact]
		public void ClearView_Answers()
		{
			StartStage1();
			Run(ClimbStage1);
			Run("wait 1", "send NativeCallback GameClearNext");
			Assert.Equal("2", Text("StageText"));
			Assert.True(Called("hideGameClearView()"));
			// The movie ad silences the BGM. A movie failure still moves on to the next stage.
			Run("send NativeCallback GameClearNextWithMovie");
			Assert.True(Called("showMovieAd()"));
			Assert.Equal("none", Program.Bgm());
			Run("send NativeCallback GameClearMovieFailure");
			Assert.Equal("3", Text("StageText"));
			Run("send NativeCallback GameClearHome");
			Assert.Equal("Home", Engine.loadedScene);
		}
	}
}
