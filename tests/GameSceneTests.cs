/*
 * Tests of the game scene. Each test may first set saved values through CacheGame, then loads
 * Program.GameScene. It drives frames with EngineHost.Frame or Run and checks MainScene's labels,
 * its pause state, and the enemies and items of its level manager. A key set through Input.SetKey
 * is recorded for the frame after the current one, so each key press is followed by one Frame call
 * for the scene to see it.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameSceneTests : SceneTest
{
	[Fact]
	public void StartShowsTheHudAndStopsHomeAndWinMusic()
	{
		// The combo count and the home and win music are set before loading. The checks therefore
		// show what the scene's start does with them: the combo label shows the saved 4, both
		// tracks stop, and the select-scene value becomes 2.
		CacheGame.SetNumberBulletCombo(4);
		TCore.SoundManager.PlayHomeBG();
		TCore.SoundManager.PlayGameWin();

		Load(Program.GameScene);

		Assert.Equal("3", Main.lnumLifePlayer.text);
		Assert.Equal(Hidden("JwdTZw==") + 1, Main.lnumLevel.text);
		Assert.Equal(Hidden("OBIGNQNqS0E="), Main.lnumScore.text);
		Assert.Equal("4", Main.lnumCombo.text);
		Assert.False(Playing("HomeBG") || Playing("GameWin"));
		Assert.Equal(2, CacheGame.GetToSelectScene());
	}

	[Fact]
	public void ScoreCountsUpToTheTotalOfOverlappingAdds()
	{
		Load(Program.GameScene);
		// One frame after adding 100, the label has counted only to 65. Two more seconds of frames
		// bring it to the full 100.
		Main.StartAddScore(100);
		EngineHost.Frame(Program.FrameLength);
		Assert.Equal(Hidden("OBIGNQNqSw==") + 65, Main.lnumScore.text);
		Run(2f);
		Assert.Equal(Hidden("OBIGNQNqSw==") + 100, Main.lnumScore.text);

		// The second add starts while the first is still counting. The totals show that
		// overlapping adds are summed: 100 + 20 + 30 = 150, in both the score field and its label.
		Main.StartAddScore(20);
		EngineHost.Frame(Program.FrameLength);
		Main.StartAddScore(30);
		Run(2f);
		Assert.Equal(150, Main.numScore);
		Assert.Equal(Hidden("OBIGNQNqSw==") + 150, Main.lnumScore.text);
	}

	/// <summary>
	/// Paused means all three hold together: the popup is shown, the pause flag is set and time is
	/// stopped. Unpaused means the reverse of each, with a time scale of 1.
	/// </summary>
	void AssertPaused(bool paused)
	{
		Assert.Equal(paused, Main.popupPause.activeSelf);
		Assert.Equal(paused, Main.isGamePause);
		Assert.Equal(paused ? 0f : 1f, Time.timeScale);
	}

	[Fact]
	public void EscapeAndPauseButtonPauseUnlessTheLevelIsFinished()
	{
		Load(Program.GameScene);
		PopupPause pause = Main.popupPause.GetComponent<PopupPause>();
		GameObject pauseButton = Object.FindObjectOfType<MainButton>().pauseButton.gameObject;

		// Escape is held for exactly one frame and then released, so the next press further down
		// counts as a fresh key-down.
		Input.SetKey(KeyCode.Escape, true);
		EngineHost.Frame(Program.FrameLength);
		Input.SetKey(KeyCode.Escape, false);
		AssertPaused(true);
		// The popup's level label is read only after one more frame has run with the popup open.
		EngineHost.Frame(Program.FrameLength);
		Assert.Equal(Hidden("JxQfIgpwSw==") + 1, pause.lNumLevel.text);
		pause.Resume();
		AssertPaused(false);

		// SendMessage calls OnMouseDown on every component of the pause button, standing in for a
		// click.
		pauseButton.SendMessage("OnMouseDown");
		AssertPaused(true);
		pause.Resume();

		// Once the level is finished, neither Escape nor the button may pause, so every pause
		// check must come out false.
		Main.isFinishLevel = true;
		Input.SetKey(KeyCode.Escape, true);
		EngineHost.Frame(Program.FrameLength);
		pauseButton.SendMessage("OnMouseDown");
		AssertPaused(false);
	}

	[Fact]
	public void PauseResetRestoresTheLoadoutAndBackOpensTheList()
	{
		Load(Program.GameScene);
		// The first MainScene is kept so the test can show that Reset replaced the scene. The old
		// instance is destroyed, so it compares equal to null.
		MainScene first = Main;
		CacheGame.SetNumberLifePlayer(1);
		CacheGame.SetTypeBullet(5);
		Time.timeScale = 0f;

		Main.popupPause.GetComponent<PopupPause>().Reset();
		Assert.Equal(new[] { 3, 1, 1, 0, 2 }, Loadout());
		Assert.Equal(Program.GameScene, Application.loadedLevelName);
		Assert.True(first == null);
		Assert.Equal(1f, Time.timeScale);

		Time.timeScale = 0f;
		Main.popupPause.GetComponent<PopupPause>().BackListLevel();
		Assert.Equal(Program.SelectLevelScene, Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	/// <summary>
	/// Keeps the order of listEnemyShow, so index 0 is the first enemy in that list.
	/// </summary>
	static EnemyController[] Enemies()
	{
		return Main.getLevelManager.listEnemyShow.Select(e => e.GetComponent<EnemyController>()).ToArray();
	}

	[Fact]
	public void LevelOneSpawnsFliesInAndSettles()
	{
		Load(Program.GameScene);
		GetLevelManager levels = Main.getLevelManager;
		EnemyController[] enemies = Enemies();
		// Level one has eight enemies, all hidden on load. After 1.2 s only the first is active,
		// so they appear one after another.
		Assert.Equal(8, enemies.Length);
		Assert.All(enemies, e => Assert.False(e.gameObject.activeSelf));

		Run(1.2f);
		Assert.True(enemies[0].gameObject.activeSelf);
		Assert.False(enemies[1].gameObject.activeSelf);

		// At 8.2 s every enemy is active, the first is still left of centre, and none has finished
		// its path.
		Run(7f);
		Assert.All(enemies, e => Assert.True(e.gameObject.activeSelf));
		Assert.True(enemies[0].transform.position.x > -10f && enemies[0].transform.position.x < 0f);
		Assert.Equal(0, levels.numEnemyComplete);

		// By 18.2 s every enemy has finished and sits on the last point of the path named by its
		// enemyNum. The positions are compared as strings with one decimal, so tiny float
		// differences pass.
		Run(10f);
		Assert.Equal(levels.totalEnemy, levels.numEnemyComplete);
		foreach (EnemyController enemy in enemies)
		{
			Vector3 point = levels.GetPathGoPoinByName(enemy.enemyNum.ToString()).Points.Last();
			Assert.True(enemy.isCompletePoin);
			Assert.Equal(point.ToString(), enemy.transform.position.ToString());
		}

		// With this seed the first drop falls on enemy 6; the next is 20 enemies on.
		Assert.Equal(new[] { 6 }, enemies.Where(e => e.itemInEnemy != null).Select(e => e.enemyNum));
		Assert.Equal("itemBullet2", enemies[5].itemInEnemy.GetComponent<ItemInEnemyManager>().item_name);
	}

	[Fact]
	public void ALevelListingOneItemSpawnsAndDropsIt()
	{
		// Writes a level 2 made by copying level one, plus an item list with a single entry. The
		// files are deleted in finally, so they go even if Load throws; they only need to exist
		// while the scene loads.
		string folder = Path.Combine(System.AppContext.BaseDirectory, "Resources");
		string level = Path.Combine(folder, Hidden("BxQfIgo=") + 2 + ".txt");
		string items = Path.Combine(folder, Hidden("AgUMKio1HRQF") + 2 + ".txt");
		File.Copy(Path.Combine(folder, Hidden("BxQfIgo=") + 1 + ".txt"), level, true);
		File.WriteAllText(items, "{\"listEnemyItem\": [{\"item_name\": \"itemCombo\", \"numEnemy\": 0}]}");
		CacheGame.SetCurrentLevel(2);
		try
		{
			Load(Program.GameScene);
		}
		finally
		{
			File.Delete(level);
			File.Delete(items);
		}

		EnemyController[] enemies = Enemies();
		Assert.Equal(8, enemies.Length);
		Assert.Equal(new[] { 6 }, enemies.Where(e => e.itemInEnemy != null).Select(e => e.enemyNum));
	}

	ItemInEnemyManager DropItem(TypeItem type)
	{
		// Clones the first item prefab at (0, 3, 0). The type is set after cloning, so the effect
		// tests can reuse one prefab for every type.
		GameObject item = (GameObject)Object.Instantiate(Main.getLevelManager.listItemInEnemy[0], new Vector3(0f, 3f, 0f), Quaternion.identity);
		item.GetComponent<ItemInEnemyManager>().typeItem = type;
		return item.GetComponent<ItemInEnemyManager>();
	}

	[Fact]
	public void ItemFallsAtItsSpeedAndTheBottomHidesIt()
	{
		Load(Program.GameScene);
		ItemInEnemyManager item = DropItem(TypeItem.shield);
		// After one second the item has dropped by exactly speedItem, checked to three decimals.
		Run(1f);
		Assert.Equal(3f - item.speedItem, item.transform.position.y, 3);

		// OnTriggerEnter2D is non-public, so it is called through reflection. An untagged collider
		// leaves the item showing; only a collider with the bottom tag hides it.
		MethodInfo trigger = typeof(ItemInEnemyManager).GetMethod("OnTriggerEnter2D", BindingFlags.Instance | BindingFlags.NonPublic);
		GameObject other = new GameObject("other");
		trigger.Invoke(item, new object[] { other.AddComponent<Collider2D>() });
		Assert.True(item.gameObject.activeSelf);
		GameObject bottom = new GameObject("bottom");
		bottom.tag = Hidden("Gx4aBQkkHx4E");
		trigger.Invoke(item, new object[] { bottom.AddComponent<Collider2D>() });
		Assert.False(item.gameObject.activeSelf);
	}

	[Theory]
	[InlineData(TypeItem.bullet2, "TypeBullet", 2)]
	[InlineData(TypeItem.bullet10, "TypeBullet", 10)]
	[InlineData(TypeItem.twoBullet, "NumberBulletShoot", 2)]
	[InlineData(TypeItem.threeBullet, "NumberBulletShoot", 3)]
	[InlineData(TypeItem.shield, "Shield", 1)]
	[InlineData(TypeItem.combo, "NumberBulletCombo", 3)]
	public void ItemGivesItsEffectAndHides(TypeItem type, string key, int value)
	{
		// The combo is set to 2 first, so only the combo item can change it. That item makes it 3,
		// turns the label red and enables the TweenScale.
		CacheGame.SetNumberBulletCombo(2);
		Load(Program.GameScene);
		ItemInEnemyManager item = DropItem(type);

		item.SetItemToPlayer();

		// The default of -1 makes the test fail if the item never wrote its key.
		Assert.Equal(value, PlayerPrefs.GetInt(key, -1));
		Assert.False(item.gameObject.activeSelf);
		Assert.Equal(type == TypeItem.combo ? "3" : "2", Main.lnumCombo.text);
		Assert.Equal(type == TypeItem.combo ? Color.red : Color.white, Main.lnumCombo.color);
		Assert.Equal(type == TypeItem.combo, Main.sCombo.GetComponent<TweenScale>().enabled);
	}

	[Fact]
	public void FinishSpriteComboTurnsTheLabelBack()
	{
		Load(Program.GameScene);
		Main.ChangeTextComboBullet();
		// The sprite is enlarged after the combo is shown, so the scale check proves that
		// FinishSpriteCombo puts it back to one.
		Main.sCombo.transform.localScale = new Vector3(2f, 2f, 1f);

		Main.FinishSpriteCombo();

		Assert.Equal(Color.white, Main.lnumCombo.color);
		Assert.False(Main.sCombo.GetComponent<TweenScale>().enabled);
		Assert.Equal(Vector3.one.ToString(), Main.sCombo.transform.localScale.ToString());
	}
}
