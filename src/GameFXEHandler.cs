/*
 * Receives notifications by method name and forwards them to the shared GameWorld objects, either
 * advancing the game state, re-showing the option menu or playing a sound.
 */
using UnityEngine;

public class GameFXEHandler : MonoBehaviour 
{
	void NtfEnterPlayAnimEnd0()
	{
		GameWorld.mOptionMenu.SetActiveOption(true);
	}
	
	void NtfEnterPlayAnimEnd1() 
	{
		GameWorld.mGM.gameState = EGameState.Intro;
	}

	void NtfExitPlayAnimEnd() 
	{
		GameWorld.mGM.gameState = EGameState.Result;
	}

	void NtfTryNextMessageShown()
	{
		// Random.Range with ints excludes the upper bound, so this picks one of TryNext1 to
		// TryNext5.
		int id = Random.Range(1, 6);
		GameWorld.mSfx.PlaySfxSound("TryNext" + id);
	}

	void NtfHighScoreMarkShown()
	{
		GameWorld.mSfx.PlaySfxSound("HighScoreBroken");
	}

	void NtfGameStarted()
	{
		GameWorld.mSfx.PlaySfxSound("GameStartBell");
	}

}
