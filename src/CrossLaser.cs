/*
 * Once delay seconds pass after its MyEffect starts, books a chain burst on every block in row
 * centerN and column centerM, except the center, staggered by distance from it. It stays enabled
 * until the effect's life ends.
 */
using UnityEngine;

[RequireComponent (typeof(MyEffect))]
public class CrossLaser : MonoBehaviour
{
	public int centerM;
	public int centerN;
	public float delay;
	
	private float accumTime = 0;
	
	// Update is called once per frame
	void Update () 
	{
		accumTime += Time.deltaTime;
		
		if(accumTime >= delay)
		{
			for(int m=0; m<GameWorld.mBoard.mm; ++m)
			{
				if(m == centerM) continue;
				
				// Row cells start 0.1 seconds plus 0.01 per cell of distance, so a cell 3 away
				// gives 0.13.
				float timeBase = 0.1f + Mathf.Abs(m - centerM)*0.01f;
				if(GameWorld.mBoard.gridInfo[m, centerN].bl != null)
				{
					Block.BookNow(GameWorld.mBoard.gridInfo[m, centerN].bl, timeBase, Block.ChainBurst, GameWorld.mMass.currColor);
				}
			}
			
			for(int n=0; n<GameWorld.mBoard.nn; ++n)
			{
				if(n == centerN) continue;
				
				float timeBase = Mathf.Abs(n - centerN)*0.01f;
				if(GameWorld.mBoard.gridInfo[centerM, n].bl != null)
				{
					Block.BookNow(GameWorld.mBoard.gridInfo[centerM, n].bl, timeBase, Block.ChainBurst, GameWorld.mMass.currColor);
				}
			}			
		}
	}

	void onNtfMyEffectPlayStarted()
	{
		enabled = true;
		accumTime = 0;
	}

	void onNtfMyEffectLifeOver()
	{
		enabled = false;
	}

}
