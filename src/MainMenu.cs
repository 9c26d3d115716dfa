/*
 * Runs the main menu's two pages, home (0) and leaderboard (1), through notification handlers for
 * arrow clicks, page-change completion and login changes. Setting curPageIndex syncs the arrow
 * buttons and the result score; logging in resets the Leaderboard and requests a score list, and
 * Leaderboard.Update later calls UpdateUserRank once that data arrives.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public GameObject btnArrowLeft = null;
	public GameObject btnArrowRight = null;
	public GameObject pages = null;

	public GameObject btnLogin = null;

	public GameObject myRanking = null;
	public UILabel myRankingLabel = null;
	public GameObject myRankingCircle = null;

	public Leaderboard leaderBoard = null;
	public GameObject loadingIcon = null;

	public string youtubeURL = null;

	private int mCurPageIndex = 0;

	//----------------------------------------------------------------------
	public int curPageIndex
	{
		get { return mCurPageIndex; }
		set
		{
			mCurPageIndex = value;
			// Only 0 and 1 change the UI; any other value is stored with no visible effect.
			switch (mCurPageIndex)
			{
				case 0:
					btnArrowLeft.SetActiveRecursively(false);
					if (GameWorld.mFacebook.isLoggedin)
					{
						btnArrowRight.SetActiveRecursively(true);
					}
					// The result score is toggled only while the game logo is hidden.
					if (!GameWorld.mGameHud.gameLogo.active)
					{
						GameWorld.mGameHud.resultScore.SetActiveRecursively(true);
					}
					break;

				case 1:
					btnArrowLeft.SetActiveRecursively(true);
					btnArrowRight.SetActiveRecursively(false);
					if (!GameWorld.mGameHud.gameLogo.active)
					{
						GameWorld.mGameHud.resultScore.SetActiveRecursively(false);
					}
					break;
			}
		}
	}

	//----------------------------------------------------------------------
	void Awake()
	{
		// init page
		curPageIndex = 0;
		// The setter shows the right arrow when already logged in; this hides it anyway until
		// onNtfLoggedInFacebook shows it.
		btnArrowRight.SetActiveRecursively(false);
	}

	//----------------------------------------------------------------------
	public void UpdateUserRank()
	{
		GameWorld.mMainMenu.loadingIcon.SetActiveRecursively(false);

		if (GameWorld.mFacebook.isLoggedin)
		{
			string res = leaderBoard.GetRanking(GameWorld.mFacebook.userID);
			if (res != null)
			{
				myRankingLabel.text = res;
				myRankingCircle.SetActiveRecursively(false);
				return;
			}
		}
		// Reached when logged out or when the user has no row yet.
		myRankingLabel.text = string.Empty;
	}

	//----------------------------------------------------------------------
	public void ResetPages()
	{
		curPageIndex = 0;
		pages.transform.localPosition = Vector3.zero;
	}

	//----------------------------------------------------------------------
	void onNtfClickArrowLeft()
	{
		curPageIndex = 0;
		GameWorld.mSfx.PlaySfxSound("PageChanging");
		leaderBoard.draggableCam.enabled = false;
	}

	//----------------------------------------------------------------------
	void onNtfClickArrowRight()
	{
		// When logged out, the right arrow cannot open the leaderboard page.
		curPageIndex = GameWorld.mFacebook.isLoggedin ? 1 : 0;
		GameWorld.mSfx.PlaySfxSound("PageChanging");
		leaderBoard.draggableCam.enabled = true;
		leaderBoard.draggableCam.currentMomentum = Vector2.zero;
	}

	//----------------------------------------------------------------------
	void onNtfChangingMenuPageCompleted()
	{
		leaderBoard.ResetItemsPos();

		// user's item is out of date
		if (curPageIndex == 1)
		{
			if (GameWorld.mFacebook.isLoggedin)
			{
				// GetScore gives -1 for a missing user, so any non-negative local high triggers a
				// refetch; e.g. local 1200 over listed 1000 clears the rows and requests a new
				// list.
				if (GameWorld.mGameInfo.highScore > leaderBoard.GetScore(GameWorld.mFacebook.userID))
				{
					leaderBoard.ResetLeaderboard();
					GameWorld.mFacebook.RequestScoreList();
				}
			}
		}
	}

	//----------------------------------------------------------------------
	void onNtfLoggedInFacebook()
	{
		if (curPageIndex == 0)
		{
			btnArrowRight.SetActiveRecursively(true);
		}
		leaderBoard.ResetLeaderboard();
		myRankingLabel.text = string.Empty;
		myRanking.SetActiveRecursively(true);
		btnLogin.SetActiveRecursively(false);
		GameWorld.mFacebook.RequestScoreList();
	}

	//----------------------------------------------------------------------
	void onNtfLoggedOutFacebook()
	{
		if (GameWorld.mGM.gameState == EGameState.MainMenu)
		{
			if (curPageIndex == 1)
			{
				// Simulates a left-arrow click so its own click handling runs when leaving the
				// leaderboard page.
				btnArrowLeft.SendMessage("OnClick");
			}
		}
		curPageIndex = 0;

		btnArrowRight.SetActiveRecursively(false);
		myRanking.SetActiveRecursively(false);
		btnLogin.SetActiveRecursively(true);
	}

	void onNtfYouTubeBtnClicked()
	{
		// Opens only a non-empty URL.
		if (youtubeURL.Length > 0)
		{
			Application.OpenURL(youtubeURL);
		}
	}
}
