/*
 * Swaps two panels by moving one just past the right edge of the screen (Screen.width + 1) and the
 * other to the origin; entering the game also asks GameManager to PlayGame.
 */
using UnityEngine;

public class GameState : MonoBehaviour {
	

	public GameObject Panel0;
	public GameObject Panel1;

	void onEnterGame()
	{	
		Panel0.transform.localPosition = new Vector3(Screen.width + 1, 0, 0);
		Panel1.transform.localPosition = new Vector3(0, 0, 0);
		
		GameWorld.mGM.SendMessage("PlayGame");
		
		Debug.Log("1)????????????????????????");
		
	}
	
	void onEnterMainMenu()
	{
		Panel1.transform.localPosition = new Vector3(Screen.width + 1, 0, 0);
		Panel0.transform.localPosition = new Vector3(0, 0, 0);
		
		Debug.Log("2)????????????????????????");
	}
}
