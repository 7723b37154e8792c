/*
 * Drives a dropped pickup. It plays a sound when it starts and falls straight down at speedItem
 * units per second. When applied to the player, it grants an upgrade chosen by typeItem and then
 * hides itself. It also hides on entering a trigger whose tag matches a decoded string.
 */
using UnityEngine;

public class ItemInEnemyManager : MonoBehaviour {

	public string item_name;
	public float speedItem;

	public TypeItem typeItem;
	/// <summary>
	/// Cached in Awake so Update doesn't read transform every frame.
	/// </summary>
	private Transform tran_Cache;

	void Awake()
	{
		tran_Cache = transform;
	}

	void Start()
	{
		TCore.SoundManager.SoundItemShow();
	}
	void Update () {
		// Translate works in local space by default, so the item falls along its own down axis.
		// Scaling by deltaTime keeps the speed independent of frame rate.
		tran_Cache.Translate(Vector3.down*speedItem*Time.deltaTime);
	}

	public void SetItemToPlayer()
	{
		if(typeItem == TypeItem.bullet2)
		{
			CacheGame.SetTypeBullet(2);
		}
		else if(typeItem == TypeItem.bullet3)
		{
			CacheGame.SetTypeBullet(3);
		}
		else if(typeItem == TypeItem.bullet4)
		{
			CacheGame.SetTypeBullet(4);
		}
		else if(typeItem == TypeItem.bullet5)
		{
			CacheGame.SetTypeBullet(5);
		}
		else if(typeItem == TypeItem.bullet6)
		{
			CacheGame.SetTypeBullet(6);
		}
		else if(typeItem == TypeItem.bullet7)
		{
			CacheGame.SetTypeBullet(7);
		}
		else if(typeItem == TypeItem.bullet8)
		{
			CacheGame.SetTypeBullet(8);
		}
		else if(typeItem == TypeItem.bullet9)
		{
			CacheGame.SetTypeBullet(9);
		}
		else if(typeItem == TypeItem.bullet10)
		{
			CacheGame.SetTypeBullet(10);
		}
		else if(typeItem == TypeItem.twoBullet)
		{
			CacheGame.SetNumberBulletShoot(2);
		}
		else if(typeItem == TypeItem.threeBullet)
		{
			CacheGame.SetNumberBulletShoot(3);
		}
		else if(typeItem == TypeItem.shield)
		{
			CacheGame.SetShield(1);
		}
		else if(typeItem == TypeItem.combo)
		{
			CacheGame.SetNumberBulletCombo(CacheGame.GetNumberBulletCombo() + 1);
			MainScene.Instance.ChangeTextComboBullet();
		}
		
		this.gameObject.SetActive(false);
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.tag == EncryptManager.getInstance().decode("Gx4aBQkkHx4E"))
		{
			this.gameObject.SetActive(false);
		}
	}
}
