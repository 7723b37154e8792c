/*
 * Tests of the level list scene. Each test may first set saved values through CacheGame, then
 * loads the scene and inspects GetListLevel's slots and buttons. Item(level) returns the first
 * child of slot level − 1, so level 1 is in slot 0.
 */
using UnityEngine;
using Xunit;

public class LevelListTests : SceneTest
{
	static GameObject Item(int level)
	{
		return Object.FindObjectOfType<GetListLevel>().listLevel.transform.GetChild(level - 1).GetChild(0).gameObject;
	}

	[Fact]
	public void OpeningResetsLoadoutRunsTimeAndPlaysHomeMusic()
	{
		// The loadout is changed, a game track is playing and time is stopped, so the checks show
		// that opening the list undoes all three.
		CacheGame.SetNumberLifePlayer(1);
		CacheGame.SetNumberBulletShoot(3);
		CacheGame.SetTypeBullet(7);
		CacheGame.SetNumberBulletCombo(5);
		CacheGame.SetShield(1);
		TCore.SoundManager.Source("MainBG").Play();
		Time.timeScale = 0f;

		Load(Program.SelectLevelScene);

		Assert.Equal(new[] { 3, 1, 1, 0, 2 }, Loadout());
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Playing("HomeBG"));
		Assert.False(Playing("MainBG") || Playing("Main2BG") || Playing("MainChickenBG"));
	}

	[Fact]
	public void ListNumbersEveryLevelWithABossEveryTwentieth()
	{
		Load(Program.SelectLevelScene);

		Transform slots = Object.FindObjectOfType<GetListLevel>().listLevel.transform;
		Assert.Equal(110, slots.childCount);
		// With no saved progress, every level after the first is locked. Every twentieth level
		// (20, 40, 60, 80 and 100) carries the boss tag.
		for (int level = 1; level <= 110; level++)
		{
			Assert.False(slots.GetChild(level - 1).GetComponent<UISprite>().enabled);
			Assert.Equal(level.ToString(), Item(level).GetComponent<UILabel>().text);
			Assert.Equal(level > 1, Item(level).GetComponent<LevelItemObj>().sLock.activeSelf);
			Assert.Equal(level % 20 == 0 ? "levelBossItem" : "levelItem", Item(level).tag);
		}
	}

	/// <summary>
	/// Coming from home (1), the scroll follows maxLevel; coming from the game (2), it follows
	/// currentLevel. In each row the other value differs, so it would give another scroll if it
	/// were read.
	/// </summary>
	[Theory]
	[InlineData(1, 10, 50, 1f)]
	[InlineData(1, 11, 1, 0.91f)]
	[InlineData(1, 99, 1, 0.086f)]
	[InlineData(1, 100, 1, 0f)]
	[InlineData(2, 50, 10, 1f)]
	[InlineData(2, 1, 11, 0.91f)]
	[InlineData(2, 1, 99, 0.086f)]
	[InlineData(2, 1, 100, 0f)]
	public void ScrollFollowsMaxLevelFromHomeAndCurrentLevelFromGame(int from, int maxLevel, int currentLevel, float scroll)
	{
		CacheGame.SetToSelectScene(from);
		CacheGame.SetMaxLevel(maxLevel);
		CacheGame.SetCurrentLevel(currentLevel);

		Load(Program.SelectLevelScene);

		Assert.Equal(scroll, Object.FindObjectOfType<GetListLevel>().scrollBar.value);
	}

	[Fact]
	public void UnlockedItemStartsItsLevelAndLockedOneDoesNot()
	{
		CacheGame.SetMaxLevel(5);
		Load(Program.SelectLevelScene);
		Assert.False(Item(5).GetComponent<LevelItemObj>().sLock.activeSelf);
		Assert.True(Item(6).GetComponent<LevelItemObj>().sLock.activeSelf);

		// Clicking a locked item leaves the list open and the current level at 1.
		Item(6).SendMessage("OnClick");
		Assert.Equal(Program.SelectLevelScene, Application.loadedLevelName);
		Assert.Equal(1, CacheGame.GetCurrentLevel());

		Item(5).SendMessage("OnClick");
		Assert.Equal(Program.GameScene, Application.loadedLevelName);
		Assert.Equal(5, CacheGame.GetCurrentLevel());
	}

	[Fact]
	public void BackAndEscapeLoadHome()
	{
		Load(Program.SelectLevelScene);
		Object.FindObjectOfType<SelectLevelButton>().ButtonBack();
		Assert.Equal(Program.HomeScene, Application.loadedLevelName);

		// After reloading the list, a one-frame Escape press returns to home.
		Load(Program.SelectLevelScene);
		Input.SetKey(KeyCode.Escape, true);
		EngineHost.Frame(Program.FrameLength);
		Assert.Equal(Program.HomeScene, Application.loadedLevelName);
	}
}
