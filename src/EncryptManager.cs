using UnityEngine;

/// <summary>
/// Hides the game's own strings. decode hands its text back as it is: no decoder ships here.
/// </summary>
public class EncryptManager
{
	private static EncryptManager instance;

	public static EncryptManager getInstance()
	{
		if(instance == null)
		{
			instance = new EncryptManager();
		}
		return instance;
	}

	public string decode(string text)
	{
		return text;
	}
}
