/*
 * Fills a scrollable level list and sets where its scrollbar starts when the scene opens. Start
 * reads a cached entry flag from CacheGame and sets the scrollbar from either the highest unlocked
 * level or the current level. It then builds one level item in each existing slot. Both scrollbar
 * methods map a level number onto the same stepped table of positions, running from 1.0 for the
 * lowest levels to 0.0 past level 99.
 */
using UnityEngine;

public class GetListLevel : MonoBehaviour 
{
	/// <summary>
	/// Parent whose direct children are the slots; the order of the children sets each slot's level
	/// number, counting from 1.
	/// </summary>
	public GameObject listLevel;
	public GameObject levelItem;//level item
	public GameObject levelBossItem;//boss item

	public UIScrollBar scrollBar;
	
	//start
	void Start () 
	{
		// A cached value of 1 positions by the highest unlocked level; any other value positions
		// by the current level.
		if(CacheGame.GetToSelectScene() == 1)
		{
			ScrollBarFromHome();
		}
		else
		{
			ScrollBarFromMain();
		}
		SetNumLevel();
	}
	
	public void SetNumLevel()
	{
		int count = 0;
		// Each slot hides its own sprite and receives one item instance. Every twentieth slot (20,
		// 40, 60...) gets the boss prefab instead of the normal one.
		foreach (Transform childLevelObj in listLevel.transform)
		{
			count++;
			childLevelObj.gameObject.GetComponent<UISprite>().enabled = false;
			if(count % 20 == 0)
			{
				GameObject lvItemObj = NGUITools.AddChild(childLevelObj.gameObject, levelBossItem);
                // The object name is a decoded prefix followed by the level number, and SetLevel
                // receives that same number.
                lvItemObj.name = EncryptManager.getInstance().decode("JxQfIgoZBQJJ") + count;
				lvItemObj.gameObject.GetComponent<LevelItemObj>().SetLevel(count);
			}
			else
			{
				GameObject lvItemObj = NGUITools.AddChild(childLevelObj.gameObject, levelItem);
                lvItemObj.name = EncryptManager.getInstance().decode("JxQfIgoZBQJJ") + count;
				lvItemObj.gameObject.GetComponent<LevelItemObj>().SetLevel(count);
			}
		}
	}
	
	//scrollbar reset
	public void ScrollBarFromHome()
	{
		// Thresholds are tested in ascending order and the first bound the level fits wins. For
		// example, max level 30 fails 10, 20 and 26 and lands on 34, giving 0.760.
		if(CacheGame.GetMaxLevel() <= 10)
		{
			scrollBar.value = 1.0f;
		}
		else if(CacheGame.GetMaxLevel() <= 20)
		{
			scrollBar.value = 0.91f;
		}
		else if(CacheGame.GetMaxLevel() <= 26)
		{
			scrollBar.value = 0.83f;
		}
		else if(CacheGame.GetMaxLevel() <= 34)
		{
			scrollBar.value = 0.760f;
		}
		else if(CacheGame.GetMaxLevel() <= 41)
		{
			scrollBar.value = 0.676f;
		}
		else if(CacheGame.GetMaxLevel() <= 48)
		{
			scrollBar.value = 0.600f;
		}
		else if(CacheGame.GetMaxLevel() <= 55)
		{
			scrollBar.value = 0.535f;
		}
		else if(CacheGame.GetMaxLevel() <= 62)
		{
			scrollBar.value = 0.454f;
		}
		else if(CacheGame.GetMaxLevel() <= 68)
		{
			scrollBar.value = 0.386f;
		}
		else if(CacheGame.GetMaxLevel() <= 77)
		{
			scrollBar.value = 0.315f;
		}
		else if(CacheGame.GetMaxLevel() <= 85)
		{
			scrollBar.value = 0.232f;
		}
		else if(CacheGame.GetMaxLevel() <= 91)
		{
			scrollBar.value = 0.154f;
		}
		else if(CacheGame.GetMaxLevel() <= 99)
		{
			scrollBar.value = 0.086f;
		}
		else
		{
			scrollBar.value = 0.0f;
		}
	}
	
	//scrollbar continue
	public void ScrollBarFromMain()
	{
		// Same table as ScrollBarFromHome, driven by the current level instead, so a change to one
		// table should be made in both.
		if(CacheGame.GetCurrentLevel() <= 10)
		{
			scrollBar.value = 1.0f;
		}
		else if(CacheGame.GetCurrentLevel() <= 20)
		{
			scrollBar.value = 0.91f;
		}
		else if(CacheGame.GetCurrentLevel() <= 26)
		{
			scrollBar.value = 0.83f;
		}
		else if(CacheGame.GetCurrentLevel() <= 34)
		{
			scrollBar.value = 0.760f;
		}
		else if(CacheGame.GetCurrentLevel() <= 41)
		{
			scrollBar.value = 0.676f;
		}
		else if(CacheGame.GetCurrentLevel() <= 48)
		{
			scrollBar.value = 0.600f;
		}
		else if(CacheGame.GetCurrentLevel() <= 55)
		{
			scrollBar.value = 0.535f;
		}
		else if(CacheGame.GetCurrentLevel() <= 62)
		{
			scrollBar.value = 0.454f;
		}
		else if(CacheGame.GetCurrentLevel() <= 68)
		{
			scrollBar.value = 0.386f;
		}
		else if(CacheGame.GetCurrentLevel() <= 77)
		{
			scrollBar.value = 0.315f;
		}
		else if(CacheGame.GetCurrentLevel() <= 85)
		{
			scrollBar.value = 0.232f;
		}
		else if(CacheGame.GetCurrentLevel() <= 91)
		{
			scrollBar.value = 0.154f;
		}
		else if(CacheGame.GetCurrentLevel() <= 99)
		{
			scrollBar.value = 0.086f;
		}
		else
		{
			scrollBar.value = 0.0f;
		}
	}
}
