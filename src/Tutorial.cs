/*
 * Runs a scripted board tutorial whose phase counter moves from 0 to 1 to 2 through
 * ChangeIndicColor. ResetBoard reserves random and fixed block colors, forces the indicator
 * yellow, hides all signs and returns to phase 0. During play, Update shows touch signs in phase 0
 * after the sign timer fires and swipe signs in phase 1 when their cells hold blocks. A special
 * block in phase 2 disables the component, and OnDisable then starts refilling empty cells and
 * turns tutorialOn off.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	public myPoint[] touchPoints = null;
	public myPoint[] swipe1Points = null;
	public myPoint[] swipe2Points = null;

	public GameObject[] touchSigns = null;
	public GameObject[] swipeSigns = null;
	public GameObject indicSign = null;

	private Board mBoard = null;
	private int mPhase = 0;
	private Timer mSignTimer = null;
	private bool showSigns = false;

	public int phase
	{
		get { return mPhase; }
		set
		{
			mPhase = value;
			Debug.Log("phase : " + mPhase);
		}
	}

	void Awake()
	{
		mBoard = GameWorld.mBoard;
		// A timer is created only when none is held yet, then set up with onTimeToSign as its
		// handler name.
		if (mSignTimer == null) {
			mSignTimer = gameObject.AddComponent<Timer>();
		}
		mSignTimer.Setup(2.5f, "onTimeToSign", false);
	}

	public void ResetBoard()
	{
		// Only logs; the reset continues even with empty arrays.
		if (touchSigns.Length == 0 || swipeSigns.Length == 0) {
			Debug.LogError("Cannot find tutorial-sign object.. check it please.");
		}

		for (int i = 0; i < mBoard.mm; ++i)
		{
			for (int j = 0; j < mBoard.nn; ++j)
			{
				// Integer Random.Range excludes the upper bound, so 0 to 2 map to the three base
				// colors.
				int rand = Random.Range(0, 3);
				switch (rand)
				{
					case 0:
						mBoard.ReserveBlockSpawning(i, j, EBlockColor.Black);
						break;
					case 1:
						mBoard.ReserveBlockSpawning(i, j, EBlockColor.Blue);
						break;
					case 2:
						mBoard.ReserveBlockSpawning(i, j, EBlockColor.Green);
						break;
				}
			}
		}

		// These fixed reservations come after the random pass for the same cells.
		mBoard.ReserveBlockSpawning(1, 5, EBlockColor.Yellow);
		mBoard.ReserveBlockSpawning(6, 4, EBlockColor.Yellow);
		mBoard.ReserveBlockSpawning(6, 0, EBlockColor.Yellow);

		mBoard.ReserveBlockSpawning(3, 6, EBlockColor.Pink);
		mBoard.ReserveBlockSpawning(4, 6, EBlockColor.Pink);
		mBoard.ReserveBlockSpawning(2, 1, EBlockColor.Pink);
		mBoard.ReserveBlockSpawning(2, 2, EBlockColor.Pink);
		mBoard.ReserveBlockSpawning(2, 3, EBlockColor.Pink);
		mBoard.ReserveBlockSpawning(3, 3, EBlockColor.Pink);

		GameWorld.mMass.ChangeIndicColorForced(EBlockColor.Yellow);
		for (int i = 0; i < touchSigns.Length; ++i)
		{
			touchSigns[i].SetActiveRecursively(false);
		}
		for (int i = 0; i < swipeSigns.Length; ++i)
		{
			swipeSigns[i].SetActiveRecursively(false);
		}
		for (int i = 0; i < touchSigns.Length; ++i)
		{
			touchSigns[i].SetActiveRecursively(false);
		}
		for (int i = 0; i < swipeSigns.Length; ++i)
		{
			swipeSigns[i].SetActiveRecursively(false);
		}
		indicSign.SetActiveRecursively(false);
		mSignTimer.StopTimer();
		showSigns = false;
		phase = 0;
	}

	public void Play()
	{
		showSigns = false;
		// Restarts the sign delay; signs stay hidden until onTimeToSign sets showSigns.
		mSignTimer.StartTimer(2.5f);
	}

	public void MakeSpecialBlock(GridInfo grid)
	{
		// Phase 1 makes type 1 and waits for signs again; phase 2 makes type 0 and disables the
		// tutorial, which runs OnDisable; other phases do nothing.
		if (phase == 1) {
			mBoard.MakeSpecialBlockInstance(grid, 1);
			Play();
		} else if (phase == 2) {
			mBoard.MakeSpecialBlockInstance(grid, 0);
			this.enabled = false;
		}
	}

	public void ChangeIndicColor()
	{
		// Incremented before the checks, so a third call reaches the warning.
		++phase;

		if (phase == 1) {
			GameWorld.mMass.ChangeIndicColorForced(EBlockColor.Pink);
		} else if (phase == 2) {
			GameWorld.mMass.SendMessage("onTimeToChangeIndicColor");
		} else {
			Debug.LogWarning("must not enter this line. check it.");
		}
	}

	void Update()
	{
		if (GameWorld.mGM.gameState != EGameState.Play) {
			return;
		}

		int x = 0;
		int y = 0;

		if (phase == 0) {
			for (int i = 0; i < swipeSigns.Length; ++i) {
				swipeSigns[i].SetActiveRecursively(false);
			}

			if (showSigns) {
				for (int i = 0; i < touchPoints.Length; ++i) {
					x = touchPoints[i].x;
					y = touchPoints[i].y;

					// touchSigns[i] pairs with touchPoints[i] and shows only while that cell holds
					// a block.
					touchSigns[i].SetActiveRecursively(mBoard.gridInfo[x, y].bl != null);
				}
			} else {
				indicSign.SetActiveRecursively(true);
			}
		} else if (phase == 1) {
			for (int i = 0; i < touchSigns.Length; ++i) {
				touchSigns[i].SetActiveRecursively(false);
			}

			bool res = true;
			// Sign 0 shows only if every swipe1Points cell holds a block; one empty cell hides it.
			for (int i = 0; i < swipe1Points.Length; ++i) {
				x = swipe1Points[i].x;
				y = swipe1Points[i].y;

				if (mBoard.gridInfo[x, y].bl == null) {
					res = false;
					break;
				}
			}
			swipeSigns[0].SetActiveRecursively(res);

			res = true;
			for (int i = 0; i < swipe2Points.Length; ++i) {
				x = swipe2Points[i].x;
				y = swipe2Points[i].y;

				if (mBoard.gridInfo[x, y].bl == null) {
					res = false;
					break;
				}
			}
			swipeSigns[1].SetActiveRecursively(res);

			indicSign.SetActiveRecursively(true);
		} else {
			indicSign.SetActiveRecursively(false);

			for (int i = 0; i < touchSigns.Length; ++i) {
				touchSigns[i].SetActiveRecursively(false);
			}
			for (int i = 0; i < swipeSigns.Length; ++i) {
				swipeSigns[i].SetActiveRecursively(false);
			}
		}
	}

	void OnDisable()
	{
		for (int i = 0; i < mBoard.mm; ++i) {
			for (int j = 0; j < mBoard.nn; ++j) {
				// A random delay of 0.05 to 1 second per cell staggers the refill; only empty
				// cells start timers.
				float spawnDelay = Random.Range(0.05f, 1.0f);
				if (mBoard.gridInfo[i, j].bl == null) {
					mBoard.gridInfo[i, j].spawnTimer.StartTimer(spawnDelay);
				}
			}
		}

		if (indicSign) {
			indicSign.SetActiveRecursively(false);
		}

		Debug.Log("<--Tutorial> End");
		GameWorld.mGameInfo.tutorialOn = false;
	}

	void onTimeToSign()
	{
		if (phase == 0) {
			showSigns = true;
		}
		// In phase 1, Update shows the indicator again on the next frame; in phase 0, with
		// showSigns now true, it stays hidden.
		indicSign.SetActiveRecursively(false);
	}
}
