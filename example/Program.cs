/*
 * Runs the game without the editor. It registers three scenes built in code, loads the home scene
 * and then the level list, and steps fixed 1/30-second frames through EngineHost. After it clicks
 * the first listed level, it prints the game scene's HUD texts and enemy counts every five seconds
 * up to twenty. Then it holds Escape for one frame and reports the pause popup and the time scale.
 * The Build methods give each scene's scripts the objects, prefabs and paths they read, using the
 * small builders Child, Add and Path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Holoville.HOTween.Path;

/// <summary>
/// Plays Unity's part: builds the scenes in code, as the editor's scenes would hold them, and runs frames.
/// </summary>
public static class Program
{
	public static readonly string HomeScene = EncryptManager.getInstance().decode("Ix4EIg==");
	public static readonly string SelectLevelScene = EncryptManager.getInstance().decode("OBQFIgUkJxQfIgo=");
	/// <summary>
	/// These names are whatever EncryptManager.decode returns for these strings.
	/// LevelItemObj.OnClick loads a scene through the same call on the same text as GameScene, so
	/// the click and this registration name one scene.
	/// </summary>
	public static readonly string GameScene = EncryptManager.getInstance().decode("JhAAKQ==");
	/// <summary>
	/// Run turns seconds into Math.Round(seconds / FrameLength) frames. For example, 0.1 s gives 3
	/// frames and 5 s gives 150.
	/// </summary>
	public const float FrameLength = 1f / 30f;

	public static void Main()
	{
		Register();
		// Each load drops every object whose root is not kept and then builds the named scene. The
		// home scene's SocialManager therefore reaches the level list only if it keeps itself.
		Application.LoadLevel(HomeScene);
		Application.LoadLevel(SelectLevelScene);
		// Awake already ran when the scene loaded. These three frames let the list's scripts run
		// Start and their first Update before the list is read.
		EngineHost.Run(0.1f, FrameLength);
		GetListLevel list = UnityEngine.Object.FindObjectOfType<GetListLevel>();
		Console.WriteLine("scene " + Application.loadedLevelName + ", scroll " + list.scrollBar.value);
		for (int i = 0; i < 3; i++)
		{
			// The first child of each slot is read as a level item. SetLevel puts the level number
			// in its label and shows the lock sprite when that level is above the saved max level.
			GameObject item = list.listLevel.transform.GetChild(i).GetChild(0).gameObject;
			Console.WriteLine("  item " + item.GetComponent<UILabel>().text + (item.GetComponent<LevelItemObj>().sLock.activeSelf ? " locked" : " open"));
		}

		// OnClick loads the game scene only when the item's level is at most GetMaxLevel. That
		// value defaults to 1 with no save, so a level-1 item opens even on a fresh save.
		list.listLevel.transform.GetChild(0).GetChild(0).gameObject.SendMessage("OnClick");
		Console.WriteLine("clicked level 1: scene " + Application.loadedLevelName);
		// Four samples are taken, at 5, 10, 15 and 20 s, each after 150 frames. If Time.timeScale
		// drops below 1, the game clock moves less than the printed seconds, because each frame's
		// deltaTime is scaled.
		for (int second = 5; second <= 20; second += 5)
		{
			EngineHost.Run(5f, FrameLength);
			MainScene main = MainScene.Instance;
			// BuildGame leaves this list empty. The counts show how many listed enemies are active
			// and how many have isCompletePoin set.
			List<EnemyController> enemies = main.getLevelManager.listEnemyShow.Select(e => e.GetComponent<EnemyController>()).ToList();
			Console.WriteLine(second + " s: lives " + main.lnumLifePlayer.text + ", level " + main.lnumLevel.text + ", score " + main.lnumScore.text + ", combo " + main.lnumCombo.text
				+ "; enemies shown " + enemies.Count(e => e.gameObject.activeSelf) + " of " + enemies.Count + ", settled " + enemies.Count(e => e.isCompletePoin));
		}

		Input.SetKey(KeyCode.Escape, true);
		// A single frame runs with Escape held. The time scale printed afterwards also scales the
		// deltaTime of any later frame.
		EngineHost.Frame(FrameLength);
		Console.WriteLine("Escape: pause popup " + (MainScene.Instance.popupPause.activeSelf ? "shown" : "hidden") + ", time scale " + Time.timeScale);
	}

	public static void Register()
	{
		// Registration only stores the build actions. They run again on every load of their scene,
		// so each load builds fresh objects.
		EngineHost.RegisterScene(HomeScene, () => Add<SocialManager>("SocialManager"));
		EngineHost.RegisterScene(SelectLevelScene, BuildSelectLevel);
		EngineHost.RegisterScene(GameScene, BuildGame);
	}

	static GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		// A null parent leaves the object at the root, where the next scene load removes it unless
		// it is kept.
		go.transform.parent = parent == null ? null : parent.transform;
		return go;
	}

	/// <summary>
	/// Each call makes a new named object for the component rather than adding the component to an
	/// existing one.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		return Child(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Needs at least one point, or points[0] throws. The object sits at the first point and Points
	/// keeps every point, that one included, so a one-point path is just its target.
	/// </summary>
	static HOPath Path(string name, GameObject parent, params Vector3[] points)
	{
		HOPath path = Add<HOPath>(name, parent);
		path.transform.localPosition = points[0];
		path.Points = points;
		return path;
	}

	static GameObject LevelItem(string name)
	{
		// As a prefab, the item stays out of the scene, so its LevelItemObj and label get no
		// Awake, Start or Update.
		GameObject item = EngineHost.Prefab(name);
		item.tag = name;
		item.AddComponent<UILabel>();
		item.AddComponent<LevelItemObj>().sLock = Add<UISprite>("lock", item).gameObject;
		return item;
	}

	static void BuildSelectLevel()
	{
		SelectLevelScene scene = Add<SelectLevelScene>("SelectLevelScene");
		scene.panelBG = Add<UIPanel>("panelBG", scene.gameObject);
		scene.gameObject.AddComponent<SelectLevelButton>();
		GetListLevel list = Add<GetListLevel>("GetListLevel");
		list.listLevel = new GameObject("listLevel");
		// Makes 110 empty slots, slot1 to slot110, under listLevel. Main reads the first child of
		// the first three.
		for (int i = 1; i <= 110; i++)
		{
			Add<UISprite>("slot" + i, list.listLevel);
		}
		list.levelItem = LevelItem("levelItem");
		list.levelBossItem = LevelItem("levelBossItem");
		list.scrollBar = Add<UIScrollBar>("scrollBar");
	}

	static void BuildGame()
	{
		MainScene main = Add<MainScene>("MainScene");
		// The play area's edges sit at x = ±8.9 and y = ±5. They are children of MainScene, so
		// they move with it.
		main.posLeft = Child("posLeft", main.gameObject).transform;
		main.posLeft.localPosition = new Vector3(-8.9f, 0f, 0f);
		main.posRight = Child("posRight", main.gameObject).transform;
		main.posRight.localPosition = new Vector3(8.9f, 0f, 0f);
		main.posUp = Child("posUp", main.gameObject).transform;
		main.posUp.localPosition = new Vector3(0f, 5f, 0f);
		main.posBotton = Child("posBotton", main.gameObject).transform;
		main.posBotton.localPosition = new Vector3(0f, -5f, 0f);
		main.player1Prefab = EngineHost.Prefab("player1");
		main.player2Prefab = EngineHost.Prefab("player2");
		main.player3Prefab = EngineHost.Prefab("player3");
		main.player4Prefab = EngineHost.Prefab("player4");
		main.player5Prefab = EngineHost.Prefab("player5");
		main.player6Prefab = EngineHost.Prefab("player6");
		main.poolManager = new GameObject("poolManager");
		main.bulletParent = new GameObject("bulletParent");
		main.enemyParent = new GameObject("enemyParent");
		main.enemyParentLvBoss = new GameObject("enemyParentLvBoss");
		main.getLevelBoss = Add<GetLevelBoss>("GetLevelBoss");
		main.lnumLifePlayer = Add<tk2dTextMesh>("lnumLifePlayer");
		main.lnumLevel = Add<tk2dTextMesh>("lnumLevel");
		main.lnumScore = Add<tk2dTextMesh>("lnumScore");
		main.lnumCombo = Add<UILabel>("lnumCombo");
		main.sCombo = Add<TweenScale>("sCombo").gameObject;
		// The stub tweens advance only while enabled, so each tween and button collider here
		// starts disabled until the game's code turns it on.
		main.sCombo.GetComponent<TweenScale>().enabled = false;

		GameObject camera = new GameObject("tk2dCamera");
		camera.AddComponent<Camera>();
		main.reloadPlayer = Add<ReloadPlayer>("ReloadPlayer");
		main.reloadPlayer.tk2dCameraMain = camera.AddComponent<tk2dCamera>();
		main.reloadPlayer.gameObject.AddComponent<BoxCollider>();
		Add<MainButton>("MainButton").pauseButton = Add<tk2dButton>("pauseButton");

		PopupPause pause = Add<PopupPause>("popupPause");
		pause.lNumLevel = Add<UILabel>("lNumLevel", pause.gameObject);
		main.popupPause = pause.gameObject;
		PopupGameLose lose = Add<PopupGameLose>("popupGameLose");
		lose.gameObject.AddComponent<TweenPosition>().enabled = false;
		lose.btnBonus = Child("btnBonus", lose.gameObject);
		main.popupGameLose = lose.gameObject;
		PopupGameWin win = Add<PopupGameWin>("popupGameWin");
		win.lScoreBonus = Add<UILabel>("lScoreBonus", win.gameObject);
		win.lTotalScore = Add<UILabel>("lTotalScore", win.gameObject);
		win.lHighScore = Add<UILabel>("lHighScore", win.gameObject);
		win.lHighScore.gameObject.AddComponent<TweenScale>().enabled = false;
		win.panelBtnNext = Add<TweenScale>("panelBtnNext", win.gameObject).gameObject;
		win.panelBtnReset = Add<TweenScale>("panelBtnReset", win.gameObject).gameObject;
		win.panelBtnLevel = Add<TweenScale>("panelBtnLevel", win.gameObject).gameObject;
		foreach (GameObject panel in new[] { win.panelBtnNext, win.panelBtnReset, win.panelBtnLevel })
		{
			panel.GetComponent<TweenScale>().enabled = false;
			Add<BoxCollider>("button", panel).enabled = false;
		}
		win.sNewHigh = Add<UISprite>("sNewHigh", win.gameObject).gameObject;
		win.sNewHigh.SetActive(false);
		win.fade = Add<UISprite>("fade", win.gameObject).gameObject;
		win.fade.GetComponent<UISprite>().enabled = false;
		main.popupGameWin = win.gameObject;
		// The popups are hidden only after all their parts are attached. EngineHost gives Awake
		// only to objects active in the scene, so these popups' scripts wake when first shown.
		pause.gameObject.SetActive(false);
		lose.gameObject.SetActive(false);
		win.gameObject.SetActive(false);

		GetLevelManager levels = Add<GetLevelManager>("GetLevelManager");
		main.getLevelManager = levels;
		levels.enemyList = new List<EnemyController>();
		foreach (string enemyName in new[] { "enemy1", "enemy2" })
		{
			// Each enemy prefab carries its EnemyController and its enemy_name, the same kind of
			// name that LevelData.Enemy holds.
			EnemyController enemy = EngineHost.Prefab(enemyName).AddComponent<EnemyController>();
			enemy.enemy_name = enemyName;
			levels.enemyList.Add(enemy);
		}
		levels.listItemInEnemy = new List<GameObject>();
		foreach (TypeItem type in new[] { TypeItem.bullet2, TypeItem.combo })
		{
			// Object names come from the enum value's name, itembullet2 and itemcombo. item_name
			// uses the differently cased itemBullet2 and itemCombo.
			ItemInEnemyManager item = EngineHost.Prefab("item" + type).AddComponent<ItemInEnemyManager>();
			item.item_name = type == TypeItem.combo ? "itemCombo" : "itemBullet2";
			item.typeItem = type;
			item.speedItem = 2f;
			Add<RotateItem>("sprite", item.gameObject).typeItem = TypeItemRotate.item;
			levels.listItemInEnemy.Add(item.gameObject);
		}

		// Enemies fly in from either side along a start path, then to their own point in two rows.
		GameObject paths = new GameObject("paths");
		levels.pathsStartList = new List<HOPath> {
			Path("startLeft", paths, new Vector3(-10f, 4f, 10f), new Vector3(-4f, -1f, 10f), new Vector3(0f, 2f, 10f)),
			Path("startRight", paths, new Vector3(10f, 4f, 10f), new Vector3(4f, -1f, 10f), new Vector3(0f, 2f, 10f)) };
		levels.pathGoPoinList = new List<HOPath>();
		levels.pathBackPoinList = new List<HOPath>();
		levels.pathPoinToAttackList = new List<HOPath>();
		for (int n = 1; n <= 8; n++)
		{
			// Points fill two rows of four. x = -4.5 + 3·((n-1) mod 4) gives -4.5, -1.5, 1.5 and
			// 4.5, and y is 4 for n 1 to 4 and 2.8 for n 5 to 8. For example, n = 6 lands at
			// (-1.5, 2.8, 10).
			Vector3 point = new Vector3(-4.5f + 3f * ((n - 1) % 4), n <= 4 ? 4f : 2.8f, 10f);
			// Each point gets three paths, named by a decoded prefix plus n: a one-point path to
			// it, a path dropping from y = 6 onto it, and a path from it straight down to y = 1.
			levels.pathGoPoinList.Add(Path(EncryptManager.getInstance().decode("GxAdLzI/Ox4AKQ==") + n, paths, point));
			levels.pathBackPoinList.Add(Path(EncryptManager.getInstance().decode("GxAdLyQxCBo5KA8+") + n, paths, new Vector3(point.x, 6f, 10f), point));
			levels.pathPoinToAttackList.Add(Path(EncryptManager.getInstance().decode("GxAdLzY/Ah89KCckHxAKLA==") + n, paths, point, new Vector3(point.x, 1f, 10f)));
		}
		// Both attack paths start at (0, 1), swing out to x = ±6 at y = -3 and end at (0, -7),
		// below posBotton's y of -5.
		levels.pathAttackList = new List<HOPath> {
			Path("attackLeft", paths, new Vector3(0f, 1f, 10f), new Vector3(-6f, -3f, 10f), new Vector3(0f, -7f, 10f)),
			Path("attackRight", paths, new Vector3(0f, 1f, 10f), new Vector3(6f, -3f, 10f), new Vector3(0f, -7f, 10f)) };
		// Starts empty; Main counts its entries every five seconds.
		levels.listEnemyShow = new List<GameObject>();
	}
}
