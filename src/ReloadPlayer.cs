/*
 * Spawns the player object for the level and lets it be dragged within a bounded area. Start picks
 * one of six prefabs by level band, caches the camera and horizontal limits, and invokes a decoded
 * method name after 0.6 s. PlayerStart and the PlayerReload coroutine each create an instance
 * under this object and clear playerDied. The mouse handlers then move the most recent instance,
 * keeping the offset captured on press.
 */
using UnityEngine;
using tk2dRuntime.TileMap;
using System.Collections;

public class ReloadPlayer : MonoBehaviour 
{
	private GameObject playerUse;
	private bool isClick;
	
	public float playerSpeed = 8;//speed move
	public tk2dCamera tk2dCameraMain;
	
	/// <summary>
	/// Starts true, so mouse input is ignored until an instance exists.
	/// </summary>
	public bool playerDied = true;//player die
	
	//start
	void Start()
	{
		// Twenty levels per prefab: level 35 gets player2Prefab, and level 101 and above get
		// player6Prefab.
		if(CacheGame.GetCurrentLevel() <= 20)
		{
			playerUse = MainScene.Instance.player1Prefab;
		}
		else if(CacheGame.GetCurrentLevel() <= 40)
		{
			playerUse = MainScene.Instance.player2Prefab;
		}
		else if(CacheGame.GetCurrentLevel() <= 60)
		{
			playerUse = MainScene.Instance.player3Prefab;
		}
		else if(CacheGame.GetCurrentLevel() <= 80)
		{
			playerUse = MainScene.Instance.player4Prefab;
		}
		else if(CacheGame.GetCurrentLevel() <= 100)
		{
			playerUse = MainScene.Instance.player5Prefab;
		}
		else
		{
			playerUse = MainScene.Instance.player6Prefab;
		}
		
		//camera
		cmr = tk2dCameraMain.GetComponent<Camera>();
		
		// Horizontal drag limits, inset 0.26 from MainScene's cached left and right edges.
		posMaxMoveLeft = MainScene.Instance.posLeftX_Cache + 0.26f;
		posMaxMoveRight = MainScene.Instance.posRightX_Cache - 0.26f;
		
		Invoke(EncryptManager.getInstance().decode("Ox0IPgMiOAUINRI=") , 0.6f);//start player
	}
	
	/****move player****/
	private Camera cmr;
	private Vector3 screenPoint;
	private Vector3 offset;
	private GameObject playerInsComplete;
	private Transform playerInsComplete_Transform;

	private float posMaxMoveLeft;
	private float posMaxMoveRight;
	
	//player start
	void PlayerStart()
	{
		GameObject player = Instantiate(playerUse, Vector3.zero, Quaternion.identity) as GameObject;
		player.transform.parent = this.gameObject.transform;
		// Spawn point is relative to this object; the drag code also pins z to 21.
		player.transform.localPosition = new Vector3(0.0f, -4.56f, 21.0f);
		playerInsComplete = player;
		playerInsComplete_Transform = player.transform;
		playerDied = false;
	}

	///reload
	public void StartRealoadPlayer()
	{
        StartCoroutine(EncryptManager.getInstance().decode("Ox0IPgMiORQFKAc0"));
	}
	
	//player reload
	IEnumerator PlayerReload()
	{
		yield return new WaitForSeconds(1.0f);
	    GameObject goPlayerReload = Instantiate(playerUse, Vector3.zero, Quaternion.identity) as GameObject;//player
	    goPlayerReload.transform.parent = this.gameObject.transform;
	    goPlayerReload.transform.localPosition = new Vector3(0.0f, -4.6f, 21.0f);
		// Re-enables this object's collider, which Unity needs before it will deliver the OnMouse
		// events below.
		this.gameObject.GetComponent<BoxCollider>().enabled = true;
		
		playerInsComplete = goPlayerReload;
		playerInsComplete_Transform = goPlayerReload.transform;
		playerDied = false;
	}

	void OnMouseDown()
	{
		if (!playerDied)
		{
			screenPoint = cmr.WorldToScreenPoint(this.gameObject.transform.position);
			// Stores the gap between the player and the pressed point in world space at depth 21,
			// so dragging keeps that gap instead of snapping the player's center to the pointer.
			offset = playerInsComplete_Transform.position - cmr.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 21.0f));
		}
	}

	void OnMouseUp()
	{
		if (!playerDied)
		{

		}
	}

	void OnMouseDrag()
	{
		if (!playerDied && !MainScene.Instance.isGamePause)
		{
			Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 21.0f);
			Vector3 curPosition = cmr.ScreenToWorldPoint(curScreenPoint) + offset;
			playerInsComplete_Transform.position = curPosition;
			// Clamps y to [-4.68, 2.0] and x to the cached limits, writing z back as 21 each time.
			// For example, a drag to (5, 3) with a right limit of 2.5 ends at (2.5, 2.0).
			if (playerInsComplete_Transform.position.y > 2.0f)
			{
				playerInsComplete_Transform.position = new Vector3(playerInsComplete_Transform.position.x, 2.0f, 21.0f);
			}
			else if (playerInsComplete_Transform.position.y < -4.68f)
			{
				playerInsComplete_Transform.position = new Vector3(playerInsComplete_Transform.position.x, -4.68f, 21.0f);
			}
			if (playerInsComplete_Transform.position.x > posMaxMoveRight)
			{
				playerInsComplete_Transform.position = new Vector3(posMaxMoveRight, playerInsComplete_Transform.position.y, 21.0f);
			}
			else if (playerInsComplete_Transform.position.x < posMaxMoveLeft)
			{
				playerInsComplete_Transform.position = new Vector3(posMaxMoveLeft, playerInsComplete_Transform.position.y, 21.0f);
			}
		}
	}
}
