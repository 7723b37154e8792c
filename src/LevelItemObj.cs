using UnityEngine;

/// <summary>
/// One item of the level list; a click on an unlocked item starts its level.
/// </summary>
public class LevelItemObj : MonoBehaviour
{
	public GameObject sLock;//lock sprite

	private int numLevel;

	public void SetLevel(int level)
	{
		numLevel = level;
		GetComponent<UILabel>().text = level.ToString();
		sLock.SetActive(level > CacheGame.GetMaxLevel());
	}

	//click, sent by NGUI
	void OnClick()
	{
		if(numLevel > CacheGame.GetMaxLevel())
		{
			return;
		}
		TCore.SoundManager.PlayClickButton();
		CacheGame.SetCurrentLevel(numLevel);
		Application.LoadLevel(EncryptManager.getInstance().decode("JhAAKQ=="));
	}
}
