/*
 * Reads and writes saved progress through PlayerPrefs. When a key is unset, the getters fall back
 * to defaults: current and max level 1, high score 0, lives 3, combo bullets 0 and list origin 1.
 * The shot count, bullet type and shield have setters only here.
 */
using UnityEngine;

/// <summary>
/// Saved progress and loadout, each value under its own PlayerPrefs key.
/// </summary>
public static class CacheGame
{
	public static int GetCurrentLevel()
	{
		return PlayerPrefs.GetInt("CurrentLevel", 1);
	}

	public static void SetCurrentLevel(int level)
	{
		PlayerPrefs.SetInt("CurrentLevel", level);
	}

	public static int GetMaxLevel()
	{
		// LevelItemObj locks every level above this value, so with no save only level 1 is open.
		return PlayerPrefs.GetInt("MaxLevel", 1);
	}

	public static void SetMaxLevel(int level)
	{
		PlayerPrefs.SetInt("MaxLevel", level);
	}

	//best total of one level
	public static int GetHighScore(int level)
	{
		// The key carries the level number, so level 12 reads "HighScore12". Each level keeps its
		// own best total.
		return PlayerPrefs.GetInt("HighScore" + level, 0);
	}

	public static void SetHighScore(int level, int score)
	{
		PlayerPrefs.SetInt("HighScore" + level, score);
	}

	public static int GetNumberLifePlayer()
	{
		return PlayerPrefs.GetInt("NumberLifePlayer", 3);
	}

	public static void SetNumberLifePlayer(int number)
	{
		PlayerPrefs.SetInt("NumberLifePlayer", number);
	}

	public static int GetNumberBulletCombo()
	{
		return PlayerPrefs.GetInt("NumberBulletCombo", 0);
	}

	public static void SetNumberBulletCombo(int number)
	{
		PlayerPrefs.SetInt("NumberBulletCombo", number);
	}

	public static void SetNumberBulletShoot(int number)
	{
		PlayerPrefs.SetInt("NumberBulletShoot", number);
	}

	public static void SetTypeBullet(int type)
	{
		PlayerPrefs.SetInt("TypeBullet", type);
	}

	public static void SetShield(int shield)
	{
		PlayerPrefs.SetInt("Shield", shield);
	}

	// 1: the level list was opened from home, 2: from the game.
	public static int GetToSelectScene()
	{
		return PlayerPrefs.GetInt("ToSelectScene", 1);
	}

	public static void SetToSelectScene(int scene)
	{
		PlayerPrefs.SetInt("ToSelectScene", scene);
	}
}
