/*
 * On start, stretches this object's x scale and x position by 1.5 times the screen's
 * width-to-height ratio. For example, a 16:9 screen gives about 2.67, so a y scale of 1 becomes an
 * x scale of 2.67; z scale becomes 0.1 and z position 0.
 */
using UnityEngine;

public class Scale : MonoBehaviour 
{
	//start
	void Start () 
	{
		float scale_w = (480.0f/320.0f) * (((float) Screen.width) / Screen.height);
		float local_scale_x = this.transform.localScale.y * scale_w;
		float local_pos_x = this.transform.localPosition.x * scale_w;
		this.transform.localScale = new Vector3(local_scale_x, this.transform.localScale.y, 0.1f);
		this.transform.localPosition = new Vector3(local_pos_x, this.transform.localPosition.y, 0.0f);
	}

	//update
	void Update () 
	{

	}
}
