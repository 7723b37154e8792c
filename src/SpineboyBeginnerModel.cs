using UnityEngine;

/// <summary>
/// What the character does when asked: moves sideways, jumps from the ground and shoots at an interval.
/// </summary>
public class SpineboyBeginnerModel : MonoBehaviour
{
	public float moveSpeed = 4f;//units per second
	public float jumpDuration = 0.6f;//seconds in the air
	public float shootInterval = 0.12f;//seconds between shots

	public bool facingLeft;
	public float jumpTime;//seconds left in the air
	public int shotCount;

	private float lastShootTime = float.MinValue;

	public bool isGrounded
	{
		get { return jumpTime <= 0; }
	}

	void Update()
	{
		if(jumpTime > 0)
		{
			jumpTime -= Time.deltaTime;
		}
	}

	public void TryMove(float speed)
	{
		if(speed != 0)
		{
			facingLeft = speed < 0;
		}
		transform.Translate(new Vector3(speed * moveSpeed * Time.deltaTime, 0f, 0f));
	}

	public void TryJump()
	{
		if(isGrounded)
		{
			jumpTime = jumpDuration;
		}
	}

	public void TryShoot()
	{
		if(Time.time - lastShootTime >= shootInterval)
		{
			lastShootTime = Time.time;
			shotCount++;
		}
	}
}
