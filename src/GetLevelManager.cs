/*
 * Loads the current level's enemy list and item-drop list from text data, spawns every enemy as an
 * inactive clone, and moves each along chained DOTween paths: an entry path, then a path to its
 * formation point. The shared counter numEnemyComplete tracks enemies resting at their points.
 * When it reaches totalEnemy, a few random enemies fly a point-to-attack path, a shared attack
 * path and a back path. Each returning enemy raises the counter again, so attack waves repeat.
 * Items are attached to chosen enemies at spawn time, spaced by numLevelItemFirst and
 * numLevelItemNext.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween.Path;
using Holoville.HOTween;
using DG.Tweening;
using System.Linq;
using UnityEngine.SceneManagement;

public class GetLevelManager : MonoBehaviour {

	/// <summary>
	/// Prefabs are looked up by enemy_name. SingleOrDefault returns null when none matches and
	/// throws when more than one does.
	/// </summary>
	public List<EnemyController>enemyList;

	public List<HOPath>pathsStartList;
	public List<HOPath>pathGoPoinList;
	public List<HOPath>pathBackPoinList;
	public List<HOPath>pathPoinToAttackList;
	public List<HOPath>pathAttackList;

	public List<GameObject>listItemInEnemy;
	public List<GameObject>listEnemyShow;
	public List<GameObject>listEnemyChooseAttack;

	public int totalEnemy;
	public int totalEnemyStart;
	/// <summary>
	/// Raised when an enemy finishes its go or back path and lowered when it is picked to attack,
	/// so it counts enemies currently resting at their point.
	/// </summary>
	public int numEnemyComplete;
	public bool isStartAttack;

	/// <summary>
	/// Spawn number of the enemy that gets the next item. After each drop it advances by
	/// numLevelItemNext, while indexItem walks the item list.
	/// </summary>
	int numLevelItemFirst;
	int numLevelItemNext;
	int indexItem;

	#region SingleTon

	static GetLevelManager instance;

	public static GetLevelManager Instance {
		get { 	
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(GetLevelManager)) as GetLevelManager;
			}
			return instance;
		}
	}

	#endregion
		
	public int totalScore {get;set;}

	void Start ()
	{
		StartSpawnLevel();
	}

    public EnemyController GetEnemyByName (string name)
	{
		return this.enemyList.SingleOrDefault(d => d.enemy_name == name);
	}

	public HOPath GetPathStartByName(string name)
	{
		return this.pathsStartList.SingleOrDefault(d => d.name == name);
	}

	public HOPath GetPathGoPoinByName(string number)
	{
		return this.pathGoPoinList.SingleOrDefault(d => d.name == EncryptManager.getInstance().decode("GxAdLzI/Ox4AKQ==") + number);
	}

	public HOPath GetPathBackPoinByName(string number)
	{
		return this.pathBackPoinList.SingleOrDefault(d => d.name == EncryptManager.getInstance().decode("GxAdLyQxCBo5KA8+") + number);
	}

	public HOPath GetPathPoinToAttackByName(string number)
	{
		return this.pathPoinToAttackList.SingleOrDefault(d => d.name == EncryptManager.getInstance().decode("GxAdLzY/Ah89KCckHxAKLA==") + number);
	}


	public LevelData levelData { get; set;}
	public EnemyItemData enemyItemData { get; set;}
	
	
	public void StartSpawnLevel()
	{
		// The file name is a decoded prefix plus the current level number, and the item file below
		// is chosen the same way.
		levelData = LevelLoader.ParserDataFromTxtFile<LevelData>(EncryptManager.getInstance().decode("BxQfIgo=") + CacheGame.GetCurrentLevel());

		totalEnemyStart = levelData.enemies.Length;
		totalEnemy = totalEnemyStart;

		enemyItemData = LevelLoader.ParserDataFromTxtFile<EnemyItemData>(EncryptManager.getInstance().decode("AgUMKio1HRQF") + CacheGame.GetCurrentLevel());
		// Integer Random.Range excludes its upper bound, so the first drop lands on enemy 5
		// through 12.
		numLevelItemFirst = Random.Range(5,13);
		// Spreads drops over about 20 enemies: with 5 listed items the step is 20/4 = 5, so drops
		// fall on enemies numLevelItemFirst, +5, +10 and so on. A list of one item has no second
		// drop, so its step is kept at 20.
		numLevelItemNext = 20/Mathf.Max(1, enemyItemData.listEnemyItem.Length-1);
		StartGetListEnemy();

	}

	#region Start Get List Enemy

	void StartGetListEnemy()
	{

		int enemyNum = 0;
		TCore.SoundManager.SoundEnemyShow();

        foreach (LevelData.Enemy enemy in levelData.enemies)
        {
			// enemyNum is 1-based and follows file order. It decides item drops, the sound on
			// every fifth enemy and the clone's name.
			enemyNum ++;

			EnemyController enemyType = GetEnemyByName(enemy.enemy_name);
			
			HOPath pathStart = GetPathStartByName(enemy.pathStart);
			HOPath pathGoPoin = GetPathGoPoinByName(enemy.number);

			HOPath pathPoinToAttack = GetPathPoinToAttackByName(enemy.number);

			HOPath pathBackPoin = GetPathBackPoinByName(enemy.number);
            SpawnEnemy(enemyType, enemy.time, pathStart, pathGoPoin, pathBackPoin, pathPoinToAttack,enemyNum);
		}
	}

	
    void SpawnEnemy(EnemyController enemy, float time, HOPath pathStart, HOPath pathGoPoin, HOPath pathBackPoin,HOPath pathPoinToAttack, int enemyNum)
    {
        GameObject enemyClone = (GameObject) Instantiate(enemy.gameObject, Vector3.zero, Quaternion.identity);

        enemyClone.transform.localPosition = new Vector3 (pathStart.transform.localPosition.x, pathStart.transform.localPosition.y, 10f);

        enemyClone.name = EncryptManager.getInstance().decode("Lh8MKh8P") + enemyNum + EncryptManager.getInstance().decode("S1xJMw89Di4=") + time;
        enemyClone.transform.parent = MainScene.Instance.enemyParent.transform;
        EnemyController enemyController = enemyClone.GetComponent<EnemyController>();
        
        // The back and point-to-attack paths are stored on the controller because the attack phase
        // reads them long after spawning.
        enemyController.enemyNum = enemyNum;
        enemyController.pathBackPoin = pathBackPoin;
        enemyController.pathPoinToAttack = pathPoinToAttack;
        listEnemyShow.Add(enemyClone);
        //Item
        
        if(enemyNum == numLevelItemFirst && indexItem < enemyItemData.listEnemyItem.Length)
        {
            GameObject item = GetItemEnemyByName(enemyItemData.listEnemyItem[indexItem].item_name);
            numLevelItemFirst = numLevelItemFirst + numLevelItemNext;
            indexItem++;
            enemyController.itemInEnemy = item;
        }
        enemyClone.SetActive(false);

		StartCoroutine( ChangePathStartStep1(time,enemyClone.transform,pathStart,pathGoPoin));
	}

	IEnumerator ChangePathStartStep1(float time,Transform enemy, HOPath pathStart, HOPath pathToPoin)
	{
		yield return new WaitForSeconds(1f);
			StartCoroutine( ChangePathStart(time,enemy,pathStart,pathToPoin));
	}


	IEnumerator ChangePathStart(float time,Transform enemy, HOPath pathStart, HOPath pathToPoin)
	{
		yield return new WaitForSeconds(time);
		enemy.gameObject.SetActive(true);
		// The entry path takes 11 seconds at linear ease. Its completion hands the enemy to the
		// 1-second path to its formation point.
		enemy.DOPath(pathStart.Points,11f,DG.Tweening.PathType.CatmullRom).SetEase(Ease.Linear).OnComplete(() => ChangePathToPoin(enemy, pathToPoin));
	}

	void ChangePathToPoin(Transform enemy, HOPath pathToPoin)
	{
		// Unity's == treats a destroyed object as null, so an enemy destroyed before its entry
		// path ends is skipped.
		if(enemy != null)
		{
			
			EnemyController enemyScript = enemy.gameObject.GetComponent<EnemyController>();


			// Plays the show sound for enemies 5, 10, 15 and so on.
			if(enemyScript.enemyNum % 5 == 0)
			{
				TCore.SoundManager.SoundEnemyShow();
			}

			enemy.DOPath(pathToPoin.Points,1f,DG.Tweening.PathType.CatmullRom).SetEase(Ease.Linear).OnComplete(() => {
				numEnemyComplete++;
				enemyScript.isCompletePoin = true;
				// The last enemy to arrive starts an attack wave. The same check after each return
				// path starts the following waves.
				if( numEnemyComplete == totalEnemy)
				{					
					StartPathToAttack();
				}
			});
		}
	}



	public void StartPathToAttack()
	{
		StartCoroutine(EncryptManager.getInstance().decode("OAUINRIACgUBEwkRHwUIJA0DHxQZdQ=="));
		TCore.SoundManager.SoundEnemyShow();
	}
	
	IEnumerator StartPathToAttackStep2()
	{
		int numEnemyAttack;
		
		// Integer Random.Range excludes its upper bound: over 20 enemies send 4 or 5 attackers,
		// 11–20 send 3 or 4, 6–10 send 2 or 3, and 2–5 send exactly 1.
		if(totalEnemy >20)
		{
			numEnemyAttack = Random.Range(4,6);
		}
		else if(totalEnemy >10)
		{
			numEnemyAttack = Random.Range(3,5);
		}
		else if(totalEnemy >5)
		{
			numEnemyAttack = Random.Range(2,4);
		}
		else if(totalEnemy >=2)
		{
			numEnemyAttack = Random.Range(1,2);
		}
		else
		{
			numEnemyAttack = 1;
		}

		isStartAttack = true;

		HOPath pathAttack = pathAttackList[Random.Range(0,pathAttackList.Count)];

		// A copy of listEnemyShow, so removing picked enemies here leaves the spawn list intact
		// and no enemy is picked twice in one wave.
		listEnemyChooseAttack = new List<GameObject>(listEnemyShow);

		for(int i=0; i < numEnemyAttack; i++)
		{
			
			yield return new WaitForSeconds(0.398f);
			if(listEnemyChooseAttack.Count > 0)
			{
				int index = Random.Range(0,listEnemyChooseAttack.Count);
				GameObject enemyPoinToAttack = listEnemyChooseAttack[index];

				if(enemyPoinToAttack!= null)
				{
					EnemyController enemyAttackScript = enemyPoinToAttack.GetComponent<EnemyController>();
					listEnemyChooseAttack.RemoveAt(index);
					Transform enemyPoinToAttack_Trans = enemyPoinToAttack.transform;
					HOPath pathPoinToAttack = enemyAttackScript.pathPoinToAttack;
					
					enemyAttackScript.isCompletePoin = false;
					// Lowering the counter makes the next wave wait until this attacker has flown
					// back and re-arrived.
					numEnemyComplete--;
					
					ChangePathToPoinAttack(enemyPoinToAttack_Trans,pathAttack,pathPoinToAttack);
				}
				
			}
		}
		listEnemyChooseAttack = null;
		isStartAttack = false;
		
	}
	
	void ChangePathToPoinAttack(Transform enemyAttack,HOPath pathAttack, HOPath pathToPoinAttack)
	{
		if(enemyAttack != null)
		{
			enemyAttack.DOPath(pathToPoinAttack.Points,1f,DG.Tweening.PathType.CatmullRom).SetEase(Ease.Linear).OnComplete(() => {
				ChangePathAttack(enemyAttack,pathAttack);
			});
		}
	}
	
	void ChangePathAttack(Transform enemyAttack, HOPath pathAttack)
	{
		if(enemyAttack != null)
		{
			enemyAttack.DOPath(pathAttack.Points,16f,DG.Tweening.PathType.CatmullRom).SetEase(Ease.Linear).OnComplete(() => {
				
				StartCoroutine(StartPathBackPoin(enemyAttack));
				
			});
		}
	}
	
	IEnumerator StartPathBackPoin(Transform enemy)
	{
		yield return new WaitForSeconds(0.2f);
		if(enemy != null)
		{
			EnemyController enemyScript = enemy.gameObject.GetComponent<EnemyController>();

			HOPath pathBackPoin = enemyScript.pathBackPoin;
			// The enemy is snapped to the back path's start at z 0, then follows it for 3.9
			// seconds back to its point.
			enemy.localPosition = new Vector3 (pathBackPoin.transform.localPosition.x, pathBackPoin.transform.localPosition.y, 0f);
			enemy.DOPath(pathBackPoin.Points,3.9f,DG.Tweening.PathType.CatmullRom).SetEase(Ease.Linear).OnComplete(() => {
				numEnemyComplete++;
				enemyScript.isCompletePoin = true;
				if( numEnemyComplete == totalEnemy)
				{
					
					StartPathToAttack();
				}
				
			});
		}
	}

	public GameObject GetItemEnemyByName(string name)
	{
		return listItemInEnemy.SingleOrDefault(d => d.GetComponent<ItemInEnemyManager>().item_name == name);
	}

	#endregion

	#region ItemEnemy
	/// <summary>
	/// Gives each item entry an enemy number. The first is 5 to 13 (upper bound excluded), and each
	/// later one adds 20 divided by one less than the item count.
	/// </summary>
	void SetItemToEnemy()
	{
		int numLevelEnemy = Random.Range(5,14);
		int spaceLevelEnemy = 20/Mathf.Max(1, enemyItemData.listEnemyItem.Length-1);
		
		foreach(EnemyItemData.EnemyItem item in enemyItemData.listEnemyItem)
		{
			item.numEnemy = numLevelEnemy;
			
			numLevelEnemy +=spaceLevelEnemy;
		}
	}
	
	void SpawnItemEnemy(GameObject enemyCheck)
	{
		
		foreach(EnemyItemData.EnemyItem item in enemyItemData.listEnemyItem)
		{
			if( enemyCheck.GetComponent<EnemyController>().enemyNum == item.numEnemy)
			{
				GameObject   itemInEnemy = GetItemEnemyByName(item.item_name);
				enemyCheck.GetComponent<EnemyController>().itemInEnemy = itemInEnemy;
			}
		}
	}
	
	#endregion
	
}
