/*
 * Picks a localized comment by score. Each conditions entry gives a score range, and PlayComment
 * gathers the indices that match, picks one at random and shows it through the comment key.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class CommentConditions
{
	public int minScore = 0;
	public int maxScore = 0;
}

public class Comment : MonoBehaviour
{
	private static Comment mInst;	
	public CommentConditions[] conditions;
	public UILocalize localComment;
	
	private ArrayList tmpList = new ArrayList();
	
	/// <summary>
	/// Finds an existing Comment in the scene, or creates a persistent object that holds one.
	/// </summary>
	public static Comment instance
	{
		get
		{
			if (mInst == null)
			{	
				mInst = GameObject.FindObjectOfType(typeof(Comment)) as Comment;
				
				if(mInst == null)
				{
					GameObject go = new GameObject("_Comment");
					DontDestroyOnLoad(go);
					mInst = go.AddComponent<Comment>();
				}
			}
			return mInst;
		}
	}
	
	public void PlayComment()
	{
		int keyCount = Localization.instance.GetKeyCount();
		
		tmpList.Clear();
		
		for(int i=0; i<instance.conditions.Length; ++i)
		{
			// Entries at or beyond the localization key count are skipped.
			if(i >= keyCount)
				break;
			
			long min = instance.conditions[i].minScore;
			long max = instance.conditions[i].maxScore;
			
			// A zero bound means no bound: 0/0 always matches, and 0/5000 matches scores up to
			// 5000.
			if(min == 0 && max == 0) 			tmpList.Add(i);
			else if(min == 0) 
			{
				if(GameWorld.mGameInfo.currentScore <= max)tmpList.Add(i);
			}
			else if(max == 0) 
			{
				if(GameWorld.mGameInfo.currentScore >= min)tmpList.Add(i);
			}
			else 
			{	
				if(GameWorld.mGameInfo.currentScore >= min && GameWorld.mGameInfo.currentScore <= max)
					tmpList.Add(i);
			} 
		}
		
		// If nothing matches, the displayed comment is left unchanged.
		if(tmpList.Count > 0)
		{
			int idx = UnityEngine.Random.Range(0, tmpList.Count);
			localComment.key = "comment" + tmpList[idx];
			localComment.LocalizeForced(Localization.instance);
		}
	}
}
