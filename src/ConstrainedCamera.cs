/*
 * Each frame, after other updates, eases this object toward the target's position plus offset,
 * with that goal clamped on each axis to the min–max box.
 */
using UnityEngine;

public class ConstrainedCamera : MonoBehaviour{

	public Transform target;
	public Vector3 offset;
	public Vector3 min;
	public Vector3 max;
	public float smoothing = 5;
	

	void LateUpdate () {
		Vector3 targetCamPos = target.position+offset;

		targetCamPos.x = Mathf.Clamp(targetCamPos.x,min.x,max.x);
		targetCamPos.y = Mathf.Clamp(targetCamPos.y, min.y, max.y);
		targetCamPos.z = Mathf.Clamp(targetCamPos.z, min.z, max.z);

		// Lerp factor is smoothing times deltaTime: at 5 and 0.02 s it closes 10% of the remaining
		// gap per frame.
		transform.position = Vector3.Lerp (transform.position, targetCamPos, smoothing * Time.deltaTime);
	}
}
