/*
 * Tests of the popups in the game scene. Each test loads the home scene and then the game scene,
 * sets the figures a finished level would leave, and shows the lose or win popup. The checks cover
 * the ad bonus button, continuing with one life, unlocking levels, the bonus score, per-level high
 * scores, wrapping to the next level, and reset or back.
 */
using UnityEngine;
using Xunit;

public class PopupTests : SceneTest
{
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void LoseStopsTheLevelAndShowsBonusOnlyWithAnAdReady(bool adReady)
	{
		Load(Program.HomeScene, Program.GameScene);
		if (!adReady)
		{
			// In the no-ad case, Advertisement is initialised again before the loss. The test then
			// expects the bonus button hidden and no ad ready.
			UnityEngine.Advertisements.Advertisement.Initialize(string.Empty, false);
		}

		ShowLose();

		Assert.True(Main.isFinishLevel);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(adReady, Main.popupGameLose.GetComponent<PopupGameLose>().btnBonus.activeSelf);
		Assert.Equal(adReady, GameContex.unityAdsReady);
	}

	[Fact]
	public void ContinueGivesOneLifeAndPutsThePopupBack()
	{
		Load(Program.HomeScene, Program.GameScene);
		ShowLose();
		// The popup is moved to zero first, so the position check proves that closing it put it
		// back at (0, 1286, 0).
		Main.popupGameLose.transform.localPosition = Vector3.zero;

		Main.ClosePopupLose();

		Assert.Equal(1, CacheGame.GetNumberLifePlayer());
		Assert.Equal("1", Main.lnumLifePlayer.text);
		Assert.False(Main.isFinishLevel);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Main.popupGameLose.activeSelf);
		Assert.Equal(new Vector3(0f, 1286f, 0f).ToString(), Main.popupGameLose.transform.localPosition.ToString());
	}

	// Shows the win popup as MainScene's ShowPopupWin does, after a level with these figures.
	static PopupGameWin ShowWin(int level, int maxLevel, int score = 500, int timePlay = 50, int bullets = 100)
	{
		Load(Program.HomeScene, Program.GameScene);
		CacheGame.SetCurrentLevel(level);
		CacheGame.SetMaxLevel(maxLevel);
		Main.numScore = score;
		Main.timePlay = timePlay;
		Main.numBulletPlayerUse = bullets;
		// The popup is activated and given one frame to compute its figures before they are read.
		Main.popupGameWin.SetActive(true);
		EngineHost.Frame(Program.FrameLength);
		return Main.popupGameWin.GetComponent<PopupGameWin>();
	}

	/// <summary>
	/// Max level rises only when the won level equals it, so 2 of 3 leaves 3. Level 110 stays at
	/// 110 because there is no level after it.
	/// </summary>
	[Theory]
	[InlineData(3, 3, 4)]
	[InlineData(2, 3, 3)]
	[InlineData(109, 109, 110)]
	[InlineData(110, 110, 110)]
	public void WinUnlocksTheNextLevelOnlyFromTheFurthest(int level, int maxLevel, int unlocked)
	{
		ShowWin(level, maxLevel);

		Assert.True(Main.isFinishLevel);
		Assert.Equal(unlocked, CacheGame.GetMaxLevel());
	}

	[Fact]
	public void BonusFallsWithTimeAndBulletsAndHasAFloor()
	{
		// With 50 s and 100 bullets, the bonus parts add up to 668 + 1668 + 70 = 2406, and the
		// total with the 500 score is 2906.
		PopupGameWin win = ShowWin(7, 7);
		Assert.Equal(668 + 1668 + 70, win.scoreBonus);
		Assert.Equal(win.scoreBonus + 500, win.totalScore);
		Assert.Equal(Hidden("OBIGNQNwSw==") + 500, win.lTotalScore.text);

		// With 200 s and 1000 bullets only a range is checked, from 125 to 168.
		win = ShowWin(7, 7, 500, 200, 1000);
		Assert.InRange(win.scoreBonus, 30 + 25 + 70, 49 + 49 + 70);
	}

	[Theory]
	[InlineData(3000, 3000)]
	[InlineData(100, 2906)]
	public void HighScoreIsKeptPerLevelOnlyWhenBeaten(int stored, int kept)
	{
		// A stored 3000 beats 2906 and is kept; a stored 100 is replaced by 2906. Level 8 stays at
		// 0, and the label shows the score that was stored before.
		CacheGame.SetHighScore(7, stored);
		PopupGameWin win = ShowWin(7, 7);

		Assert.Equal(kept, CacheGame.GetHighScore(7));
		Assert.Equal(0, CacheGame.GetHighScore(8));
		Assert.Equal(Hidden("IxgOLzUzBAMMZ0Y=") + stored, win.lHighScore.text);
	}

	[Theory]
	[InlineData(5, 6)]
	[InlineData(110, 1)]
	public void NextLevelWrapsAfterTheLast(int level, int next)
	{
		ShowWin(level, level).NextLevel();

		Assert.Equal(next, CacheGame.GetCurrentLevel());
		Assert.Equal(Program.GameScene, Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ResetRestoresTheLoadoutAndBackOpensTheList()
	{
		// The loadout is changed first, so the check shows that ButtonReset restores it before
		// reloading the game.
		CacheGame.SetNumberLifePlayer(1);
		CacheGame.SetShield(1);
		ShowWin(4, 4).ButtonReset();
		Assert.Equal(new[] { 3, 1, 1, 0, 2 }, Loadout());
		Assert.Equal(Program.GameScene, Application.loadedLevelName);

		ShowWin(4, 4).BackListLevel();
		Assert.Equal(Program.SelectLevelScene, Application.loadedLevelName);
	}
}
