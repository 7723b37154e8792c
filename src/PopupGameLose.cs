using UnityEngine;

/// <summary>
/// Lose popup: the bonus button shows only when a rewarded ad is ready.
/// </summary>
public class PopupGameLose : MonoBehaviour
{
	public GameObject btnBonus;

	public void SetupShowLose()
	{
		// Finished and frozen until MainScene.ClosePopupLose continues the level.
		MainScene.Instance.isFinishLevel = true;
		Time.timeScale = 0;
		MainScene.Instance.UnityAdsSkip();
	}
}
