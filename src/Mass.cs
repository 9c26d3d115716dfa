using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The target-colour indicator: blocks of currColor are the ones the player can clear.
/// </summary>
public class Mass : MonoBehaviour
{
	public tk2dBaseSprite sprite;
	public Color[] colors;	// index = EBlockColor
	[HideInInspector] public EBlockColor currColor;

	private List<EBlockColor> mCandidates = new List<EBlockColor>();

	public EBlockColor GetRandomColor()
	{
		return (EBlockColor)Random.Range(0, (int)EBlockColor.Extra);
	}

	public void ChangeIndicColorRandomly()
	{
		ChangeIndicColorForced(GetRandomColor());
	}

	public void ChangeIndicColorForced(EBlockColor color)
	{
		currColor = color;
		sprite.color = colors[(int)color];
		GameWorld.mGameHud.SendMessage("onNtfIndicColorChanged");
	}

	/// <summary>
	/// Picks another colour, one that still has blocks on the board when there is any.
	/// </summary>
	void onTimeToChangeIndicColor()
	{
		mCandidates.Clear();
		for (int i = 0; i < (int)EBlockColor.Extra; ++i)
		{
			if ((EBlockColor)i != currColor && GameWorld.mBoard.blockNumInfos[i].num > 0)
				mCandidates.Add((EBlockColor)i);
		}

		if (mCandidates.Count == 0)
		{
			for (int i = 0; i < (int)EBlockColor.Extra; ++i)
			{
				if ((EBlockColor)i != currColor)
					mCandidates.Add((EBlockColor)i);
			}
		}

		ChangeIndicColorForced(mCandidates[Random.Range(0, mCandidates.Count)]);
	}

	public void StartMass()
	{
		animation.Play();
	}

	public void StopMass()
	{
		animation.Stop();
	}
}
