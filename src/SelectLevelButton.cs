/*
 * Back button for the level selection screen: plays the click sound and loads a scene whose name
 * is decoded at run time.
 */
using UnityEngine;

public class SelectLevelButton : MonoBehaviour 
{
	//start
	void Start () 
	{
		
	}
	
	//b-back to home
	public void ButtonBack()
	{
		TCore.SoundManager.PlayClickButton();
        Application.LoadLevel(EncryptManager.getInstance().decode("Ix4EIg=="));
	}
}
