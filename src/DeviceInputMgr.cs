/*
 * Maps device keys to navigation. Menu presses the option menu button, and Escape quits from the
 * main menu unless the menu is open, returns from the result screen to the main menu, and
 * elsewhere presses the menu button.
 */
using UnityEngine;

public class DeviceInputMgr : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
	{
        if(Input.GetKeyDown(KeyCode.Menu))
        {
			GameWorld.mOptionMenu.ClickMenuByButton();
		}
        else if(Input.GetKeyDown(KeyCode.Escape))
        {
			if(GameWorld.mGM.gameState == EGameState.MainMenu)
			{
				if(GameWorld.mOptionMenu.isOpened)
					GameWorld.mOptionMenu.ClickMenuByButton();
				else
					Application.Quit();
			}
			else if(GameWorld.mGM.gameState == EGameState.Result)
				GameWorld.mGM.gameState = EGameState.MainMenu;
			else
				GameWorld.mOptionMenu.ClickMenuByButton();
		}
	}
}
