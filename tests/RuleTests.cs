/*
 * These tests drive the host both through direct manager calls and through tapped command strings,
 * then check stage states, saved counts, UI flags and the recorded native and ranking calls.
 * Program.Start reloads from the same prefs file, so a second Start in a test checks what was
 * saved. Some tests rewrite the campaign file or the environment between two starts to switch a
 * branch.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Kayac.Lobi.SDK;
using NekoKaidan;
using Host;
using Xunit;

namespace Tests
{
	/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
	public class RuleTests : Play
	{
		/// <summary>
		/// Loads the stage list for the mode, marks stages 1 through count cleared, and writes the
		/// states back. With a count of 0 it only reloads and saves.
		/// </summary>
		static void ClearStages(Mode mode, int count)
		{
			StageManager.Instance.InitStage(mode);
			for (int i = 1; i <= count; i++) {
				StageManager.Instance.SetCleared(i);
			}
			StageManager.Instance.PutStates(mode);
		}

		[Fact]
		public void Clearing_OpensTheNextThreeOnce()
		{
			Program.Start();
			GameManager.Instance.SelectMode(Mode.Hard);
			// Stage 9 is cleared ahead of time to check that opening the next three stages (8, 9,
			// 10) does not downgrade a cleared stage. Stage 11 stays locked.
			StageManager.Instance.SetStageState(7, StageState.Opened);
			StageManager.Instance.SetCleared(9);
			GameManager.Instance.SelectStage(7);
			GameManager.Instance.ClearStage();
			Assert.Equal(StageState.Cleared, StageManager.Instance.GetStageState(7));
			Assert.Equal(StageState.Opened, StageManager.Instance.GetStageState(8));
			Assert.Equal(StageState.Cleared, StageManager.Instance.GetStageState(9));
			Assert.Equal(StageState.Opened, StageManager.Instance.GetStageState(10));
			Assert.Equal(StageState.Locked, StageManager.Instance.GetStageState(11));
			// Only ClearStage counts toward the cleared number and sends a ranking call.
			// SetCleared on stage 9 does neither.
			Assert.Equal(1, PlayerPrefsManager.Instance.GetClearedStageNum());
			Assert.Single(LobiRankingBridge.calls);

			// Clearing the same stage again adds nothing to the count and makes no second ranking
			// call.
			GameManager.Instance.ClearStage();
			Assert.Equal(1, PlayerPrefsManager.Instance.GetClearedStageNum());
			Assert.Single(LobiRankingBridge.calls);

			Program.Start();
			// After a restart, Hard reports 2 cleared stages (7 and 9), so the states were saved.
			Assert.Equal(2, StageManager.Instance.GetClearedNum(Mode.Hard));
			Assert.Equal(0, StageManager.Instance.GetClearedNum(Mode.Normal));
			// Stage 99 has a next stage and stage 100 does not, so 100 is the last stage.
			GameManager.Instance.SelectStage(99);
			Assert.True(GameManager.Instance.ExistNextStage());
			GameManager.Instance.SelectStage(100);
			Assert.False(GameManager.Instance.ExistNextStage());
		}

		[Fact]
		public void ModeLocks_OpenAfterTwentyClears()
		{
			Program.Start();
			// With 19 clears VeryHard stays locked. The 20th clear unlocks it with an alert when
			// the start screen is shown again, so BackButton comes first.
			ClearStages(Mode.Hard, 19);
			Run("tap StartButton");
			Assert.True(GameManager.Instance.IsLockedMode(Mode.VeryHard));
			Run("tap BackButton");
			ClearStages(Mode.Hard, 20);
			Run("tap StartButton");
			Assert.True(Called("showAlert(ロック解除, [げきムズ]モードを解放しました！, OK, False)"));
			// The lock image is the button's first child, and it is hidden once the mode opens.
			Assert.False(ChildImage("VeryHardButton", 0).enabled);
			Assert.True(GameManager.Instance.IsLockedMode(Mode.UltraHard));
			Run("tap BackButton");
			ClearStages(Mode.VeryHard, 20);
			Run("tap StartButton");
			Assert.True(Called("showAlert(ロック解除, [ちょ〜げきムズ]モードを解放しました！, OK, False)"));
			Run("tap UltraHardButton");
			Assert.Equal(Mode.UltraHard, GameManager.Instance.mode);
		}

		[Fact]
		public void HardIsOpenWhenNotReleased()
		{
			// When not released, Hard opens with no clears and leads straight to stage select.
			ReleaseState.isReleased = false;
			Program.Start();
			Run("tap StartButton");
			Assert.False(ChildImage("HardButton", 0).enabled);
			Run("tap HardButton");
			Assert.Equal("StageSelect", Engine.loadedScene);
			Assert.Equal(Mode.Hard, GameManager.Instance.mode);
		}

		[Fact]
		public void Pager_StopsAtBothEnds()
		{
			Program.Start();
			Run("tap StartButton", "tap NormalButton", "tap PageRightButton", "tap PageRightButton", "tap PageRightButton");
			// Three right pages show 76 on the first button, so each page holds 25 stages (1, 26,
			// 51, 76). The right button is disabled on the last page.
			Assert.Equal("76", StageNo("StageButton1"));
			Assert.False(Program.Find("PageRightButton").GetComponent<Button>().interactable);
			Run("tap PageLeftButton", "tap PageLeftButton", "tap PageLeftButton");
			Assert.Equal("1", StageNo("StageButton1"));
			Assert.False(Program.Find("PageLeftButton").GetComponent<Button>().interactable);
			Assert.Equal("dot_selected", Sprite("Dot1"));
		}

		[Fact]
		public void StageType_GoesByNumberAndCampaign()
		{
			Program.Start();
			Assert.Equal(StageType.Normal, StageManager.Instance.GetStageType(1));
			Assert.Equal(StageType.Movie, StageManager.Instance.GetStageType(2));
			// Stage 4 is a campaign stage only while the window runs. With the window moved ahead
			// it falls back to Normal and the plain share tag.
			Assert.Equal(StageType.Campaign, StageManager.Instance.GetStageType(4));
			GameManager.Instance.SelectStage(4);
			NativePlugin.ShowGameClear();
			Assert.True(Called("showGameClearView(4, Campaign, 0, share_campaign)"));
			Campaign(2099, 2100);
			Program.Start();
			GameManager.Instance.SelectStage(4);
			NativePlugin.ShowGameClear();
			Assert.True(Called("showGameClearView(4, Normal, 0, share)"));
		}

		[Fact]
		public void Campaign_RunsOnlyInsideItsWindow()
		{
			// A window that has not started, one that has ended, and a campaign URL that cannot be
			// read all hide the button. Tapping it still opens the dialog, with empty fields.
			Campaign(2099, 2100);
			Program.Start();
			Assert.False(Program.Find("CampaignButton").GetComponent<Image>().enabled);
			Campaign(2000, 2001);
			Program.Start();
			Assert.False(Program.Find("CampaignButton").GetComponent<Image>().enabled);
			Environment.SetEnvironmentVariable("CAMPAIGN_URL", "file:///nonexistent/campaign.json");
			Program.Start();
			Assert.False(Program.Find("CampaignButton").GetComponent<Image>().enabled);
			Run("tap CampaignButton");
			Assert.True(Called("showCampaignDialog(, , )"));
		}

		[Fact]
		public void Resume_ReturnsToTheEarlierState()
		{
			StartStage1();
			Run("tap PauseButton", "tap ResumeButton");
			Assert.Equal(GameController.GameState.Ready, Game.gameState);
			// Waiting 3 seconds while paused does not let the fall end the game, although the same
			// wait unpaused does.
			Run("tap TurnButton", "tap PauseButton", "wait 3", "tap ResumeButton");
			Assert.Equal(GameController.GameState.Falling, Game.gameState);
			Assert.False(Active("GameOverMenu"));
		}

		[Fact]
		public void GameOver_ByDroppingBlockAndByFire()
		{
			StartStage1();
			// After the turn, the player is still Playing at 0.9 seconds and Falling by 1.1
			// seconds. Another 3 seconds brings up the game-over menu.
			Run("tap ClimbButton", "tap ClimbButton", "tap ClimbButton", "tap TurnButton", "wait 0.9");
			Assert.Equal(GameController.GameState.Playing, Game.gameState);
			Run("wait 0.2");
			Assert.Equal(GameController.GameState.Falling, Game.gameState);
			Run("wait 3");
			Assert.True(Active("GameOverMenu"));

			// After the restart, turning after a single step puts the player into Falling at once,
			// with x at 0.
			Run("tap RestartButton", "tap ClimbButton", "tap TurnButton");
			Assert.Equal(GameController.GameState.Falling, Game.gameState);
			Assert.Equal(0, Program.Find("Player").transform.position.x);
		}

		[Fact]
		public void CampaignData_AfterClear()
		{
			// {0} is filled with the player tag. With LOBI_USER set to lobi123456 the text carries
			// lobi1, while the full ID is saved.
			const string Apply = "激ムズ！ねこ階段 ふつう1クリア！ギフト券もらえると嬉しいな [{0}_Android] @sample_campaign #ねこ階段 #ねこ階段キャンペーン";
			StartStage1();
			Run("send NativeCallback RequestGameClearCampaignData");
			// With no signed-in user and no saved ID, the dialog shows only the error text.
			Assert.True(Called("showCampaignDialog(, , キャンペーン情報の取得中にエラーが発生しました。)"));

			Environment.SetEnvironmentVariable("LOBI_USER", "lobi123456");
			Run("send NativeCallback RequestGameClearCampaignData");
			Assert.True(Called("showCampaignDialog(gift campaign, " + string.Format(Apply, "lobi1") + ", )"));
			Assert.Equal("lobi123456", PlayerPrefsManager.Instance.GetLobiUID());

			Environment.SetEnvironmentVariable("LOBI_USER", null);
			// With no signed-in user, the saved ID is used as the tag, and no ranking call is
			// made.
			PlayerPrefsManager.Instance.SetLobiUID("abc");
			LobiRankingBridge.calls.Clear();
			Run("send NativeCallback RequestGameClearCampaignData");
			Assert.True(Called("showCampaignDialog(gift campaign, " + string.Format(Apply, "abc") + ", )"));
			Assert.Empty(LobiRankingBridge.calls);
		}
	}
}
