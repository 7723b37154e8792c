/*
 * Holds the scene's shared references and HUD, reached through a lazily found singleton. On start
 * it fills the life, level and score labels and launches a one-second play timer. Other code calls
 * in to add score with a counting animation, show win or lose popups after a short delay, revive
 * the player after a loss and refresh the combo label. Pausing, from the Escape key or the pause
 * button, stops time by setting Time.timeScale to 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class MainScene : MonoBehaviour {

	public Transform posLeft;
	public Transform posRight;

	public Transform posUp;
	public Transform posBotton;

	public float posLeftX_Cache;
	public float posRightX_Cache;

	public GameObject player1Prefab;
	public GameObject player2Prefab;
	public GameObject player3Prefab;
	public GameObject player4Prefab;
	public GameObject player5Prefab;
	public GameObject player6Prefab;

	public GameObject poolManager;
	public GameObject bulletParent;
	public Transform tranformBulletParent;

	public GameObject enemyParent;
	public Transform parentEnemy_Cache;

	public GameObject enemyParentLvBoss;
	public Transform enemyParentLvBoss_Cache;

	public GetLevelManager getLevelManager;
	public GetLevelBoss getLevelBoss;

	public GameObject popupGameWin;
	public GameObject popupGameLose;
	public GameObject popupPause;

	public ReloadPlayer reloadPlayer;

	public tk2dTextMesh lnumLifePlayer;
	public tk2dTextMesh lnumLevel;
	public tk2dTextMesh lnumScore;

	public UILabel lnumCombo;
	public GameObject sCombo;


	public bool isFinishLevel;
	public bool isGamePause;
	public int timePlay;
	public int numBulletPlayerUse;

	public int numScore;
	int numScoreStartAdd;
	public int numEnemyBulletShow;

	#region Singleton

	private static MainScene _instance;
	public static MainScene Instance 
	{
		get 
		{
			if( _instance == null )
			{
				_instance = (MainScene) GameObject.FindObjectOfType(typeof(MainScene));
			}
			return _instance;
		}
	}
	#endregion

	#region <Common Behaviour>

	/// <summary>
	/// Transforms and edge x positions are cached in Awake so they are ready before any Start in
	/// the scene reads them.
	/// </summary>
	void Awake()
	{
		tranformBulletParent = bulletParent.transform;
		parentEnemy_Cache = enemyParent.transform;
		enemyParentLvBoss_Cache = enemyParentLvBoss.transform;

		posLeftX_Cache = posLeft.localPosition.x;
		posRightX_Cache = posRight.localPosition.x;
	}

	void Start()
	{
		TCore.SoundManager.StopHomeBG();
		TCore.SoundManager.StopGameWin();

		CacheGame.SetToSelectScene(2);
		lnumLifePlayer.text = EncryptManager.getInstance().decode(string.Empty) + CacheGame.GetNumberLifePlayer();
		lnumLevel.text = EncryptManager.getInstance().decode("JwdTZw==") + CacheGame.GetCurrentLevel();
		lnumScore.text = EncryptManager.getInstance().decode("OBIGNQNqS0E=");

		StartCoroutine(EncryptManager.getInstance().decode("KhUNEw89DiEFJh81GQ=="));
		lnumCombo.text = CacheGame.GetNumberBulletCombo() + EncryptManager.getInstance().decode(string.Empty);
	}



	void Update()
	{
		// GetKeyDown fires once per press, so a held key opens the pause popup once.
		if(Input.GetKeyDown(KeyCode.Escape) && !isFinishLevel)
		{
			TCore.SoundManager.PlayShowPopup();
			popupPause.SetActive(true);
			Time.timeScale = 0;
			isGamePause = true;
		}
	}

	/// <summary>
	/// Counts seconds of play. WaitForSeconds uses scaled time, so a pause stops the count. Every
	/// 11th second plays the enemy sound, and the loop ends once isFinishLevel is set.
	/// </summary>
	IEnumerator AddTimePlayer()
	{
		while(true)
		{
			yield return new WaitForSeconds(1f);
			timePlay++;
			if(timePlay%11 == 0 && !isFinishLevel)
			{

				TCore.SoundManager.SoundEnemyShow();
			}

			if(isFinishLevel)
			{
				break;
			}
		}
	}



	#endregion

	#region <Public Method>

	public void StartAddScore(int scoreAdd)
	{
		StartCoroutine(AddScore(scoreAdd));
	}

	/// <summary>
	/// Counts the label up by one every 0.01 seconds, starting at most 36 below the new total. For
	/// example, adding 100 to a score of 50 shows 115 through 150 in 36 steps.
	/// </summary>
	IEnumerator AddScore(int scoreAdd)
	{
		numScore += scoreAdd;
		if(scoreAdd > 36)
		{
			numScoreStartAdd = numScore - 36;
		}
		else
		{
			numScoreStartAdd = numScore - scoreAdd;
		}
		while(true)
		{
			yield return new WaitForSeconds(0.01f);
			numScoreStartAdd ++;

			lnumScore.text = EncryptManager.getInstance().decode("OBIGNQNqSw==")+numScoreStartAdd;
			if(numScoreStartAdd >= numScore)
			{
				numScoreStartAdd = numScore;
				break;
			}
		}
		lnumScore.text = EncryptManager.getInstance().decode("OBIGNQNqSw==") + numScore;
	}

	public void StartShowPopupWin()
	{
		StartCoroutine(EncryptManager.getInstance().decode("OBkGMDY/GwQZEA8+"));
	}

	IEnumerator ShowPopupWin()
	{
		yield return new WaitForSeconds(0.05f);
		// The popup appears only if the level isn't marked finished when the delay ends.
		if(!isFinishLevel)
		{
			popupGameWin.SetActive(true);
		}
	}


	public void StartShowPopupLose()
	{
		StartCoroutine(EncryptManager.getInstance().decode("OBkGMDY/GwQZCwkjDg=="));
	}

	IEnumerator ShowPopupLose()
	{
		yield return new WaitForSeconds(0.2f);
		if(!isFinishLevel)
		{
			popupGameLose.SetActive(true);
			popupGameLose.GetComponent<TweenPosition>().enabled = true;
			popupGameLose.GetComponent<PopupGameLose>().SetupShowLose();
		}
	}

	/// <summary>
	/// Revives the player after a loss. It restores time scale to 1, sets one life, resets the lose
	/// popup's tween and moves it back to y 1286, hides it, then reloads the player.
	/// </summary>
	public void ClosePopupLose()
	{
		isFinishLevel = false;
		Time.timeScale = 1;

		CacheGame.SetNumberLifePlayer(1);
		lnumLifePlayer.text = EncryptManager.getInstance().decode(string.Empty) + CacheGame.GetNumberLifePlayer();

		popupGameLose.GetComponent<TweenPosition>().ResetToBeginning();
		popupGameLose.transform.localPosition = new Vector3(0,1286,0);

		popupGameLose.SetActive(false);
		
		reloadPlayer.StartRealoadPlayer();
	}

	public void UnityAdsSkip()
	{
		SocialManager.Instance.RequestUnityAds();
	}

	/// <summary>
	/// Shows the new combo count, turns it red and plays a scale tween. FinishSpriteCombo undoes
	/// both.
	/// </summary>
	public void ChangeTextComboBullet()
	{
		lnumCombo.text =  CacheGame.GetNumberBulletCombo() + EncryptManager.getInstance().decode(string.Empty);
		sCombo.GetComponent<TweenScale>().enabled = true;
		lnumCombo.color = Color.red;
	}

	public void FinishSpriteCombo()
	{
		sCombo.transform.localScale = Vector3.one;
		sCombo.GetComponent<TweenScale>().ResetToBeginning();
		sCombo.GetComponent<TweenScale>().enabled = false;
		lnumCombo.color = Color.white;
	}

	#endregion
}
