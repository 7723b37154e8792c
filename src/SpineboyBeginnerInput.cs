/*
 * Each frame, forwards input to the model: the raw horizontal axis always, shoot while attack is
 * held, jump only on the press frame.
 */
using UnityEngine;

public class SpineboyBeginnerInput : MonoBehaviour {

	public SpineboyBeginnerModel model;
	public string horizontalAxis = "Horizontal";
	public string attackButton =  "Fire1";
	public string jumpButton = "Jump";

	/// <summary>
	/// Editor-time fill-in from the same GameObject when no model is assigned.
	/// </summary>
	void OnValidate () {
		if (model == null)
			model = GetComponent<SpineboyBeginnerModel>();

	}

	// Update is called once per frame
	void Update () {
		if (model == null)
			return;
		
		float horizontal = Input.GetAxisRaw(horizontalAxis);
		model.TryMove(horizontal);
		if (Input.GetButton(attackButton))
			model.TryShoot();
		if (Input.GetButtonDown(jumpButton))
			model.TryJump();
	}
}
