/*
 * Shows a leaderboard table with one ScoreItem row per player id, filled from player data read
 * through calls on the Android activity. While logged in on the main menu, Update polls for new
 * data, then rebuilds rows, ranks them, reconciles the stored high score and refreshes the rank
 * label in MainMenu. mRecords maps each id to its row for GetRanking and GetScore, and
 * ResetLeaderboard empties both the map and the rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class Leaderboard : MonoBehaviour
{
	public GameObject prefabItem = null;
	public ScoreItem inviteItem = null;
	public UIDraggableCamera draggableCam = null;
	public Transform camInitPos = null;

	private UITable mTable = null;
	/// <summary>
	/// Player id to its row; an id gets one row no matter how often it is added.
	/// </summary>
	private Dictionary<string, ScoreItem> mRecords = null;
	private List<Transform> tmpList = null;

	private bool refresh = false;


	void Awake()
	{
		mTable = GetComponent<UITable>();
		mRecords = new Dictionary<string, ScoreItem>();

		// Lowest long value, so no parsed score is below the invite row's.
		inviteItem.scoreValue = long.MinValue;
	}

	void Update()
	{
		if (gameObject.transform.localPosition.x != 42.0f) {
			gameObject.transform.localPosition = new Vector3(42.0f, 3930.648f, 0.0f);
		}

		if (!GameWorld.mFacebook.isLoggedin)
		{
			return;
		}
		if (GameWorld.mGM.gameState != EGameState.MainMenu)
		{
			return;
		}
		if (IsScoreDataUpdated())
		{
			ReplaceScoreItems();
			SortItemsByScore();

			// -1 means the user is not in the list.
			long onlineScore = GetScore(GameWorld.mFacebook.userID);
			if (onlineScore >= 0)
			{
				GameWorld.mGameInfo.validOnline = true;
				// Example: local high 500 and listed 700 give a high score of 700; a lower listed
				// score instead saves and adopts highScoreOnline.
				if (onlineScore >= GameWorld.mGameInfo.highScore)
				{
					GameWorld.mGameInfo.highScore = onlineScore;
				}
				else
				{
					GameWorld.mGameInfo.SaveHighScore(GameWorld.mGameInfo.highScoreOnline);
					GameWorld.mGameInfo.highScore = GameWorld.mGameInfo.highScoreOnline;
				}
			}

			GameWorld.mMainMenu.UpdateUserRank();
		}
	}

	private bool IsScoreDataUpdated()
	{
		return AndroidManager.Instance.activity.Call<bool>("IsScoreDataUpdated");
	}

	private void ReplaceScoreItems()
	{
		int plNum = GetAwsPlayersNum();

		for (int i = 0; i < plNum; ++i)
		{
			// Rows for ids already present are updated in place; long.Parse throws if a score
			// string is not a whole number.
			AddScoreItem(GetAwsPlayerId(i), GetAwsPlayerName(i), long.Parse(GetAwsPlayerScore(i)));
		}
	}

	private void SortItemsByScore()
	{
		mTable.Reposition();
		tmpList = mTable.children;

		int rank = 1;
		// Walks rows in table order after Reposition and gives equal scores equal ranks without
		// gaps: scores 900, 900, 700 get ranks 1, 1, 2.
		for (int i = 0, im = tmpList.Count; i < im; ++i)
		{
			ScoreItem scoreItem = tmpList[i].gameObject.GetComponent<ScoreItem>();
			if (scoreItem)
			{
				if (i > 0)
				{
					ScoreItem prevScoreItem = tmpList[i - 1].gameObject.GetComponent<ScoreItem>();
					if (scoreItem.scoreValue < prevScoreItem.scoreValue)
					{
						rank++;
					}
				}

				scoreItem.rank.text = rank.ToString();
			}
		}
	}

	private void AddScoreItem(string id, string name, long score)
	{
		if (!mRecords.ContainsKey(id))
		{
			GameObject newItemObj = Instantiate(prefabItem) as GameObject;
			if (newItemObj)
			{
				// Parented under the table object so Reposition lays it out; scale is set back to
				// 1 after parenting.
				newItemObj.transform.parent = gameObject.transform;
				newItemObj.transform.position = gameObject.transform.position;
				newItemObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

				ScoreItem newItem = newItemObj.GetComponent<ScoreItem>();
				if (newItem)
				{
					mRecords.Add(id, newItem);
				}

				UIDragCamera uiDragCam = newItemObj.GetComponent<UIDragCamera>();
				if (uiDragCam)
				{
					uiDragCam.draggableCamera = draggableCam;
				}
			}
		}

		mRecords[id].scoreValue = score;
		// Negative scores show an empty label; 1234567 formats as 1,234,567 with the culture's
		// group separator.
		mRecords[id].score.text = score >= 0 ? string.Format("{0:#,0}", score) : string.Empty;
		mRecords[id].playerName.text = name;
	}

	public string GetRanking(string id)
	{
		if (mRecords.ContainsKey(id))
		{
			return mRecords[id].rank.text;
		}

		// Null tells MainMenu.UpdateUserRank that the user has no row.
		return null;
	}

	public long GetScore(string id)
	{
		if (mRecords.ContainsKey(id))
		{
			return mRecords[id].scoreValue;
		}

		// -1 marks a missing id; Update and MainMenu rely on it being negative.
		return -1;
	}

	public void ResetItemsPos()
	{
		draggableCam.transform.position = camInitPos.position;
	}

	public void ResetLeaderboard()
	{
		// delete all items
		Transform trans = transform;
		// Destroy is deferred to the end of the frame, so childCount stays fixed while this loop
		// runs.
		for (int i = 0; i < trans.childCount; ++i)
		{
			Transform child = trans.GetChild(i);
			if (child.gameObject)
			{
				if (child.gameObject.transform != inviteItem.gameObject.transform)
				{
					Destroy(child.gameObject);
				}
			}
		}

		// reset dictionary
		mRecords.Clear();

		// refresh the table
		mTable.repositionNow = true;
	}

	/// <summary>
	/// Each GetAws method returns 0 or an empty string when logged out instead of calling into the
	/// activity.
	/// </summary>
	private int GetAwsPlayersNum()
	{
		if (GameWorld.mFacebook.isLoggedin)
		{
			return AndroidManager.Instance.activity.CallStatic<int>("GetAwsPlayersNum");
		}
		return 0;
	}

	private string GetAwsPlayerId(int idx)
	{
		if (GameWorld.mFacebook.isLoggedin)
		{
			return AndroidManager.Instance.activity.CallStatic<string>("GetAwsPlayerId", idx);
		}
		return string.Empty;
	}

	private string GetAwsPlayerName(int idx)
	{
		if (GameWorld.mFacebook.isLoggedin)
		{
			return AndroidManager.Instance.activity.CallStatic<string>("GetAwsPlayerName", idx);
		}
		return string.Empty;
	}

	private string GetAwsPlayerScore(int idx)
	{
		if (GameWorld.mFacebook.isLoggedin)
		{
			return AndroidManager.Instance.activity.CallStatic<string>("GetAwsPlayerScore", idx);
		}
		return string.Empty;
	}

	void aaaa()
	{
		Debug.Log("234234");
	}
}
