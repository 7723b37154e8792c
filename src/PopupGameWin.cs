/*
 * Runs the level-complete popup. On start it marks the level finished, starts coroutines named by
 * decoded strings, and queues delayed sounds. It also raises the unlocked maximum and computes the
 * bonus and total scores. GetScoreBonus and GetTotalScore count those scores up on their labels,
 * and the second one shows the high-score effect when the record is met. The public Finish methods
 * reveal the bonus label, reset the high-score scale and enable the button colliders. The three
 * button handlers leave through ShowAdmob's banner and a scene load.
 */
using UnityEngine;
using System.Collections;

public class PopupGameWin : MonoBehaviour
{
    private int currentLevel;
    private int maxLevelUnlock;
    public UILabel lScoreBonus;
    public UILabel lTotalScore;
    public UILabel lHighScore;
    
    public GameObject panelBtnNext;
    public GameObject panelBtnReset;
    public GameObject panelBtnLevel;
	
    /// <summary>
    /// Both are set in SetScoreBonus before anything reads them; totalScore adds the in-game score
    /// to the bonus.
    /// </summary>
    public int scoreBonus;
    public int totalScore;
	
    public GameObject sNewHigh;
    public GameObject fade;

	//starting
	void Start () 
    {
		MainScene.Instance.isFinishLevel = true;
        StartCoroutine(EncryptManager.getInstance().decode("OBkGMCAxDxQ="));
        StartCoroutine(EncryptManager.getInstance().decode("OAUINRIDBAQHIzE5BQ=="));

        //sound
        StartCoroutine(this.StartSoundBooom(0.2f));
        StartCoroutine(this.StartSoundBooom(0.5f));
        StartCoroutine(this.StartSoundBooom(0.8f));
        StartCoroutine(this.StartSoundBooom(1.0f));
        StartCoroutine(this.StartSoundBooom(1.9f));
        //update max level
        if (CacheGame.GetCurrentLevel() >= CacheGame.GetMaxLevel() && CacheGame.GetCurrentLevel() < 110)
        {
            int maxLevel = CacheGame.GetMaxLevel();
            CacheGame.SetMaxLevel(maxLevel + 1);
        }
        lScoreBonus.text = EncryptManager.getInstance().decode("KR4HMhVwS0E=");
        lTotalScore.text = EncryptManager.getInstance().decode("OBIGNQNwSw==")+ MainScene.Instance.numScore;
        // SetScoreBonus must run first, because SetHighScore compares the stored record against
        // totalScore.
        SetScoreBonus();
        SetHighScore();
    }

    //show big banner
    IEnumerator ShowBigBanner()
    {
        yield return new WaitForSeconds(.6f);
    }

    IEnumerator StartSoundBooom(float time)
    {
        yield return new WaitForSeconds(time);
        TCore.SoundManager.SoundGameLose();
    }

    /// <summary>
    /// After 2.6 s plays the win sound and enables the scale tweens on the three button panels;
    /// their colliders are switched on separately in FinishScaleBtnReset.
    /// </summary>
    IEnumerator StartSoundWin()
    {
        yield return new WaitForSeconds(2.6f);
        TCore.SoundManager.PlayGameWin();
        this.panelBtnNext.GetComponent<TweenScale>().enabled = true;
        this.panelBtnReset.GetComponent<TweenScale>().enabled = true;
        this.panelBtnLevel.GetComponent<TweenScale>().enabled = true;
    }

    IEnumerator ShowFade()
    {
        yield return new WaitForSeconds(1.0f);
        fade.GetComponent<UISprite>().enabled = true;
    }

    //button next
    public void NextLevel()
    {
        TCore.SoundManager.PlayClickButton();
        // Wraps after the last level: level 110 gives (110 % 110) + 1 = 1, and level 37 gives 38.
        int lev = (CacheGame.GetCurrentLevel() % 110) + 1;
        CacheGame.SetCurrentLevel(lev);
        ShowAdmob.Instance.ShowBigBanner();
        Application.LoadLevel(EncryptManager.getInstance().decode("JhAAKQ=="));
    }
    //button reset
    public void ButtonReset()
    {
        TCore.SoundManager.PlayClickButton();
        // Restores the carried-over player state (3 lives, one bullet of type 1, no combo, shield
        // 2) before reloading, with the same values SelectLevelScene sets on start.
        CacheGame.SetNumberLifePlayer(3);
        CacheGame.SetNumberBulletShoot(1);
        CacheGame.SetTypeBullet(1);
        CacheGame.SetNumberBulletCombo(0);
        CacheGame.SetShield(2);
        ShowAdmob.Instance.ShowBigBanner();
        Application.LoadLevel(EncryptManager.getInstance().decode("JhAAKQ=="));
    }
    //back list level
    public void BackListLevel()
    {
        ShowAdmob.Instance.ShowBigBanner();
        Application.LoadLevel(EncryptManager.getInstance().decode("OBQFIgUkJxQfIgo="));
    }

	//finish popup win
	public void FinishPopupWin () 
	{
        lScoreBonus.gameObject.SetActive(true);
        StartCoroutine(EncryptManager.getInstance().decode("LBQdFAU/GRQrKAglGA=="));
	}

	//finish show high score
	public void FinishHighScore()
	{
		lHighScore.gameObject.transform.localScale = Vector3.one;
	}

	//finish scale button
	public void FinishScaleBtnReset()
	{
		panelBtnNext.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = true;
		panelBtnLevel.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = true;
		panelBtnReset.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = true;
	}
	
	//set high score
	void SetHighScore()
	{
        // The label shows the stored record before it is replaced, so a beaten record only appears
        // once the total-score count finishes.
        lHighScore.text = EncryptManager.getInstance().decode("IxgOLzUzBAMMZ0Y=")+CacheGame.GetHighScore(CacheGame.GetCurrentLevel());
		if (CacheGame.GetHighScore(CacheGame.GetCurrentLevel()) < totalScore)
		{
            CacheGame.SetHighScore(CacheGame.GetCurrentLevel(), totalScore);
		}
	}

	//set score bonus
	void SetScoreBonus()
	{
        // Both parts fall as time and bullets rise; for example, timePlay 50 gives 1268 - 600 =
        // 668, and 300 bullets give 2168 - 1500 = 668. A part below its floor (26 or 28) is
        // replaced by a random 30–49 or 25–49, because integer Random.Range excludes the upper
        // bound.
        int timeScore = 1268 - (MainScene.Instance.timePlay * 12);
        int numBulletScore = 2168 - (MainScene.Instance.numBulletPlayerUse * 5);
		// Level 12 adds 120.
		int plusScore = CacheGame.GetCurrentLevel()* 10;
		if(timeScore < 26)
		{
			timeScore = Random.Range(30, 50);
		}
		if(numBulletScore < 28)
		{
			numBulletScore = Random.Range(25, 50);
		}
		scoreBonus = timeScore + numBulletScore + plusScore;
		totalScore = scoreBonus + MainScene.Instance.numScore;
	}

	///set number score bonus
	IEnumerator GetScoreBonus()
	{
		// Counts from 0 toward scoreBonus every 0.01 s, stepping by 96, 25, 2 or 1 depending on
		// the gap left. Large bonuses finish quickly while the last points tick one by one, and
		// the value is clamped to scoreBonus for the final label.
		int scoreBonusStart = 0;
		TCore.SoundManager.SoundScore();
		while(true)
		{
			yield return new WaitForSeconds(0.01f);
			if(scoreBonus - scoreBonusStart > 150)
			{
				scoreBonusStart = scoreBonusStart + 96;
			}
			else if(scoreBonus - scoreBonusStart > 50)
			{
				scoreBonusStart = scoreBonusStart + 25;
			}
			else if(scoreBonus - scoreBonusStart > 10)
			{
				scoreBonusStart = scoreBonusStart + 2;
			}
			else
			{
				scoreBonusStart = scoreBonusStart + 1;
			}
            lScoreBonus.text = EncryptManager.getInstance().decode("KR4HMhVwSw==") + scoreBonusStart;
			if(scoreBonusStart >= scoreBonus)
			{
				scoreBonusStart = scoreBonus;
			   	break;
			}
		}
        lScoreBonus.text = EncryptManager.getInstance().decode("KR4HMhVwSw==") + scoreBonusStart;
        StartCoroutine(EncryptManager.getInstance().decode("LBQdEwkkCh06JAkiDg=="));
	}


	IEnumerator GetTotalScore ()
	{
		// Starts from the in-game score (total minus bonus) and steps by 120, 40, 2 or 1. For
		// example, a gap of 200 drops to 80, then 40, then shrinks by 2 until it is 15 or less,
		// and by 1 after that.
		int numScoreStart = totalScore - scoreBonus;
		TCore.SoundManager.SoundScore();
		while (true)
		{
			yield return new WaitForSeconds(0.01f);
			if(totalScore - numScoreStart > 150)
			{
				numScoreStart = numScoreStart + 120;
			}
			else if(totalScore - numScoreStart > 50)
			{
				numScoreStart = numScoreStart + 40;
			}
			else if(totalScore - numScoreStart > 15)
			{
				numScoreStart = numScoreStart + 2;
			}
			else
			{
				numScoreStart = numScoreStart + 1;
			}
            lTotalScore.text = EncryptManager.getInstance().decode("Px4dJgoDCB4bIkZw") + numScoreStart;
			if(numScoreStart >= totalScore)
			{
				numScoreStart = totalScore;
				break;
			}
		}
        lTotalScore.text = EncryptManager.getInstance().decode("Px4dJgoDCB4bIkZw") + totalScore;
		// SetHighScore already stored totalScore when it was higher, so this test passes on a new
		// record or an exact tie, and the label now reads the updated stored value.
		if(CacheGame.GetHighScore(CacheGame.GetCurrentLevel()) <= totalScore)
		{
			//new high score
			sNewHigh.SetActive(true);
            lHighScore.text = EncryptManager.getInstance().decode("IxgOLzUzBAMMZ0Y=") + CacheGame.GetHighScore(CacheGame.GetCurrentLevel());
			lHighScore.gameObject.GetComponent<TweenScale>().enabled = true;
			TCore.SoundManager.SoundHightScore();
		}
	}
}
