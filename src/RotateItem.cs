/*
 * Spins its object about the local z axis every frame, at a speed chosen once in Awake from the
 * item type; any other type leaves the speed at 0.
 */
using UnityEngine;

public class RotateItem : MonoBehaviour 
{
	public TypeItemRotate typeItem; //item type
	
	private float speedRotate; //speed rotate
	private Transform trans_Cache;
	
	//awake
	void Awake()
	{
		if(typeItem == TypeItemRotate.item)
		{
			speedRotate = 186.0f;
		}
		else if(typeItem == TypeItemRotate.bullet)
		{
			speedRotate = 88888.0f;
		}
		trans_Cache = transform;
	}
	
	//start
	void Start () 
	{

	}

	//update
	void Update () 
	{
		// Multiplying by deltaTime keeps the speed in degrees per second regardless of frame rate.
		trans_Cache.Rotate(0.0f, 0.0f, ((-speedRotate) * Time.deltaTime), Space.Self);
	}
}
