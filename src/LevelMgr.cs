using UnityEngine;

/// <summary>
/// The player's level: how many of levelScores the best round has reached. Each level has an emblem.
/// </summary>
public class LevelMgr : MonoBehaviour
{
	public long[] levelScores;
	public GameObject[] emblems;	// emblems[i] = emblem of level i + 1
	[HideInInspector] public bool wasLevelChanged = false;

	void Start()
	{
		PlayEmblem(false);
	}

	public void CalcLevel(long score)
	{
		int lv = 0;
		foreach (long levelScore in levelScores)
		{
			if (score >= levelScore)
				++lv;
		}

		// The level never goes down.
		if (lv > GameWorld.mGameInfo.level)
		{
			GameWorld.mGameInfo.level = lv;
			wasLevelChanged = true;
		}
	}

	public void PlayEmblem(bool play)
	{
		int level = GameWorld.mGameInfo.level;
		for (int i = 0; i < emblems.Length; ++i)
			emblems[i].SetActiveRecursively(i == level - 1);

		if (play && level > 0)
			emblems[level - 1].animation.Play();
	}
}
