/*
 * Hooks the pause button's press to a handler that, unless the level is finished, plays a sound,
 * shows the pause popup and freezes time.
 */
using UnityEngine;

public class MainButton : MonoBehaviour {

	public tk2dButton pauseButton;

	void Start () {

		pauseButton.ButtonDownEvent += PauseButtonClickTK2D;

	}
	
	public void PauseButtonClickTK2D (tk2dButton button_)
	{
		if(!MainScene.Instance.isFinishLevel)
		{
			TCore.SoundManager.PlayShowPopup();
			MainScene.Instance.popupPause.SetActive(true);
			Time.timeScale = 0;
			MainScene.Instance.isGamePause = true;
		}
	}
	
}
