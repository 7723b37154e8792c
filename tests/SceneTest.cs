using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine, cleared saves and the example's scenes.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Program.Register();
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		Random.InitState(1);
	}

	protected static MainScene Main { get { return MainScene.Instance; } }

	// Opens the lose popup as MainScene's ShowPopupLose does.
	protected static void ShowLose()
	{
		Main.popupGameLose.SetActive(true);
		Main.popupGameLose.GetComponent<TweenPosition>().enabled = true;
		Main.popupGameLose.GetComponent<PopupGameLose>().SetupShowLose();
	}

	// Loads a scene and runs its first frame, so that every Start has run.
	protected static void Load(params string[] scenes)
	{
		foreach (string scene in scenes)
		{
			Application.LoadLevel(scene);
			EngineHost.Frame(Program.FrameLength);
		}
	}

	protected static void Run(float seconds)
	{
		EngineHost.Run(seconds, Program.FrameLength);
	}

	protected static string Hidden(string text)
	{
		return EncryptManager.getInstance().decode(text);
	}

	// Lives, bullets shot at once, bullet type, combo and shield, as saved.
	protected static int[] Loadout()
	{
		return new[] { "NumberLifePlayer", "NumberBulletShoot", "TypeBullet", "NumberBulletCombo", "Shield" }.Select(key => PlayerPrefs.GetInt(key, -1)).ToArray();
	}

	protected static bool Playing(string sound)
	{
		return TCore.SoundManager.Source(sound).isPlaying;
	}
}
