/*
 * Tracks the Facebook login state and forwards Facebook requests to the Android activity by method
 * name. The Android side reports back through the onNtf methods, which switch GameInfo's active
 * high score and notify the main menu.
 */
using UnityEngine;

public class MyFacebook : MonoBehaviour 
{
	public bool isLoggedin = false;
	public string userID = "";

	// Update is called once per frame
	void Update () {

		// Sends the score-list check every frame while the player is logged in, in the main menu,
		// and has a user ID.
		if (isLoggedin && 
			GameWorld.mGM.gameState == EGameState.MainMenu &&
			userID.Length != 0) 
		{
			AndroidManager.Instance.activity.Call("CheckScoreListReq");
		}
	}

	public void Restore()
	{
        AndroidManager.Instance.activity.Call("RestoreFacebook");
	}

	public void Login () 
	{
		GameWorld.mSfx.PlaySfxSound("FbBtnClicked");

	    AndroidManager.Instance.activity.Call("LoginFacebook");
	}

	public void Logout()
	{
		if (isLoggedin)
		{
	        AndroidManager.Instance.activity.Call("LogoutFacebook");
		}
	}

	public void Invite()
	{
		if (isLoggedin)
		{
	        AndroidManager.Instance.activity.Call("AppRequest");
		}
	}

	public void RequestScoreList()
	{
		GameWorld.mMainMenu.loadingIcon.SetActiveRecursively(true);
		if (isLoggedin)
		{
	        AndroidManager.Instance.activity.Call("RequestScoreList");
		}
	}

	void onNtfLoggedIn()
	{
		isLoggedin = true;
		// With the login flag now set, reassigning the online score through highScore makes
		// GameInfo refresh the HUD with it.
		GameWorld.mGameInfo.AdjOnlineHighScore();
		GameWorld.mMainMenu.SendMessage("onNtfLoggedInFacebook");
	}

	void onNtfUserInfoRecv()
	{
		userID = AndroidManager.Instance.activity.CallStatic<string>("GetUserID");
	}

	void onNtfLoggedOut()
	{
		isLoggedin = false;
		GameWorld.mGameInfo.highScoreOnline = -1;
		// With the flag cleared, reassigning the offline score switches the HUD back to the
		// offline high score.
		GameWorld.mGameInfo.AdjOfflineHighScore();
		GameWorld.mMainMenu.SendMessage("onNtfLoggedOutFacebook");
	}
}
