/*
 * Level selection scene controller with a lazily found instance. On start it swaps the background
 * music, restores normal time scale and resets the carried-over player state. Escape plays a click
 * and loads a decoded scene name.
 */
using UnityEngine;

public class SelectLevelScene : MonoBehaviour 
{
	public UIPanel panelBG;
	private static SelectLevelScene _instance;
	public static SelectLevelScene Instance
	{
		get
		{
			// Searches the scene on first access; if no object is found, the search runs again on
			// every later call.
			if(_instance == null)
			{
				_instance = FindObjectOfType<SelectLevelScene>();
			}
			return _instance;
		}
	}

	//starting
	void Start () 
	{
		TCore.SoundManager.StopMainBG();
        TCore.SoundManager.StopMain2BG();
        TCore.SoundManager.StopMainChickenBG();
        TCore.SoundManager.PlayHomeBG();
		
		Time.timeScale = 1.0f;
		// Same defaults as the reset buttons in PopupGameWin and PopupPause, so every run entered
		// from here starts fresh.
		CacheGame.SetNumberLifePlayer(3);
		CacheGame.SetNumberBulletShoot(1);
		CacheGame.SetTypeBullet(1);
		CacheGame.SetNumberBulletCombo(0);
		CacheGame.SetShield(2);
	}
	
	//update
	void Update()
	{
        //back from to main home
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TCore.SoundManager.PlayClickButton();
            Application.LoadLevel(EncryptManager.getInstance().decode("Ix4EIg=="));
        }
	}
}
