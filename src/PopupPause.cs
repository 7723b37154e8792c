/*
 * Handles the pause popup: it shows the current level and offers three choices. The player can
 * leave for the level list, restart with reset player state, or resume.
 */
using UnityEngine;

public class PopupPause : MonoBehaviour 
{
	public UILabel lNumLevel;
	
	//starting
	void Start()
	{
        lNumLevel.text = EncryptManager.getInstance().decode("JxQfIgpwSw==") + CacheGame.GetCurrentLevel();
	}
	
	//button back list level
	public void BackListLevel()
	{
		// Each handler sets time scale back to 1 before leaving or resuming, so the next scene or
		// the resumed game runs at normal speed.
		Time.timeScale = 1.0f;
		TCore.SoundManager.PlayClickButton();
        Application.LoadLevel(EncryptManager.getInstance().decode("OBQFIgUkJxQfIgo="));
	}
	
	//button reset
	public void Reset()
	{
		Time.timeScale = 1.0f;
		TCore.SoundManager.PlayClickButton();
		CacheGame.SetNumberLifePlayer(3);
		CacheGame.SetNumberBulletShoot(1);
		CacheGame.SetTypeBullet(1);
		CacheGame.SetNumberBulletCombo(0);
		CacheGame.SetShield(2);
        Application.LoadLevel(EncryptManager.getInstance().decode("JhAAKQ=="));
	}
	
	//continue
	public void Resume()
	{
		Time.timeScale = 1.0f;
		TCore.SoundManager.PlayClickButton();
		// Resume only hides the popup and clears MainScene's pause flag, which ReloadPlayer's
		// OnMouseDrag checks before moving the player.
		MainScene.Instance.popupPause.SetActive(false);
		MainScene.Instance.isGamePause = false;
	}
}
