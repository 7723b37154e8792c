using UnityEngine;

/// <summary>
/// Reads a level's text resource and parses it.
/// </summary>
public static class LevelLoader
{
	public static T ParserDataFromTxtFile<T>(string name)
	{
		TextAsset textAsset = Resources.Load<TextAsset>(name);
		return JsonUtility.FromJson<T>(textAsset.text);
	}
}
