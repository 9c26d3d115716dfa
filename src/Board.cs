/*
 * Runs an mm-by-nn grid of blocks. Each cell owns a Timer that spawns a block when it fires,
 * per-color counts and lists track the live blocks, and touch swipes across blocks of one color
 * mark them for explosion. Block callbacks such as onNtfBlockExploded feed the counts, the score
 * and the respawn timers. When the last block of the indicator color disappears, its cell is
 * queued in sbGrids, and the next Update changes the indicator color, raises scoreRatio and spawns
 * a special block there. ResetBoard refills the board, StartGame enables play and
 * ActivatePlayTimer starts the countdown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Board : MonoBehaviour
{
	public int gridSize;
	public int nn;		// n : vertical (y-axis : up direction is +)
	public int mm;		// m : horizontal (x-axis : right direction is +)
	/// <summary>
	/// Indexed [m, n] and created in Start, so any access before Start finds null.
	/// </summary>
	public GridInfo[,] gridInfo;
	
	public Vector3 boardLeftBottomPos;
	/// <summary>
	/// One entry per color, indexed by (int)EBlockColor; num is the live count of that color.
	/// </summary>
	public BlockNumInfo[] blockNumInfos;
	/// <summary>
	/// Holds the same BlockNumInfo objects as blockNumInfos, re-sorted with DinoComparer after
	/// every count change; ChooseBlockColor picks by position in this order.
	/// </summary>
	public ArrayList blockNumPriors;
	
	/// <summary>
	/// Live blocks per color, indexed like blockNumInfos; touch tests read these lists instead of
	/// scanning the grid.
	/// </summary>
	private ArrayList[] blockLists;
	private int curAllBlockCount = 0;
	
	public float gamePlayTime;			// 게임 제한 시간 (초)
	public float curElapsedPlayTime;		// 현재 까지 경과한 시간 (초)
	private bool GameTimeCountEnabled;
	private float mScoreRatio;
	/// <summary>
	/// Cells whose removed block was the last one of the indicator color; Update handles and clears
	/// them while isPlay is true.
	/// </summary>
	private ArrayList sbGrids;
	/// <summary>
	/// Blocks exploded since the last indicator color change; each one adds 0.01 to scoreRatio at
	/// the next change.
	/// </summary>
	private int accumBlockCount;

	#region for touch
	public bool touchEnabled = false;
	private bool touchOver = false;
	/// <summary>
	/// Indicator color captured when a press starts; only blocks of this color, plus Extra blocks,
	/// can be hit by a swipe.
	/// </summary>
	private EBlockColor touchColor;
	private ArrayList touchTestList;
	#endregion for touch
		
	[HideInInspector] public bool isPlay = false;
	[HideInInspector] public Tutorial howToPlay;
	/// <summary>
	/// Maps gridIndex to its cell so the spawn timer callback, which receives only the index, can
	/// find the cell.
	/// </summary>
	[HideInInspector] private Dictionary<int, GridInfo> lookupGrid;
	
	public float scoreRatio
	{
		get { return mScoreRatio; }
		set
		{
			// Example: setting 1.5 keeps 1.5, and any value above 1000000 is held at 1000000.
			mScoreRatio = Mathf.Min(value, 1000000); // not over million percent
		}
	}
	
	public int remainPlayTime
	{
		// Each time is truncated before the subtraction: 60 and 59.7 give 60 - 59 = 1, so the game
		// ends only once elapsed time reaches a whole 60.
		get { return (int)gamePlayTime - (int)curElapsedPlayTime; }
	}

	#region MonoBehaviour Methods
	void Awake() 
	{
		gridSize = 50;
		nn = 8;
		mm = 8;
		blockNumInfos = new BlockNumInfo[6];
		blockNumPriors = new ArrayList();
		blockLists = new ArrayList[6];
		lookupGrid = new Dictionary<int, GridInfo>();
		sbGrids = new ArrayList();
		howToPlay = GetComponent<Tutorial>();
		touchTestList = new ArrayList();
        
        #region for supporting multi touch
    	// The entry for finger id 0 is created up front, so Update always has at least one touch
    	// to poll.
    	tiis = new Dictionary<int, TouchInputInfo>(); // just for default finger id ( 0 )
    	GetTii(0);
        #endregion for supporting multi touch
        
        // mm/2 and nn/2 are integer divisions. With mm = nn = 8 and gridSize 50 this gives (-175,
        // -356, 0), which centers the columns on x = 0 and shifts the board down by the fixed 181.
        boardLeftBottomPos = new Vector3((0.5f-mm/2)*gridSize, (0.5f-nn/2)*gridSize - 181, 0);
        for(int i=0; i<blockLists.Length; i++)
        	blockLists[i] = new ArrayList();
	}

       
    void SetTii(int id, TouchInputInfo tii)
    {
    	TouchInputInfo existing;
    	if( tiis.TryGetValue(id, out existing ) == false)
    	{
    		tiis.Add( id, tii );
    	}
    	else
    	{
    		tiis[id] = tii;
    	}
    }
    
    // Always returns non-null value.
    public TouchInputInfo GetTii(int id)
    {
    	TouchInputInfo tii;
    	if(tiis.TryGetValue(id, out tii) == false)
    	{
    		tii = new TouchInputInfo();
    		tiis.Add(id, tii);
    	}

    	return tii;
    }
	    
	// Use this for initialization
	void Start () 
	{
		gridInfo = new GridInfo[mm, nn];
		for(int j=0; j<mm; j++)
		{
			for(int i=0; i<nn; i++)
			{
				gridInfo[j , i] = new GridInfo();
				gridInfo[j , i].m = j;				// horizontal position in board grids
				gridInfo[j , i].n = i;				// vertical position in board grids
				// Flattened index: m = 2, n = 5 with nn = 8 gives 21. lookupGrid uses it as the
				// key.
				gridInfo[j , i].gridIndex = j * nn + i; 
				gridInfo[j , i].bl = null;	
				gridInfo[j , i].spawnTimer = gameObject.AddComponent<Timer>();
				// The Timer calls onTimeToSpawnBlock with this cell's index. It is armed later, by
				// ResetBoard or by a respawn.
				gridInfo[j , i].spawnTimer.Setup(5.0f, "onTimeToSpawnBlock", gridInfo[j , i].gridIndex, false);
				lookupGrid.Add(gridInfo[j , i].gridIndex, gridInfo[j , i]);
			}
		}
		
		for(int i=0; i<blockNumInfos.Length; i++)
		{
			// init block number informations
			BlockNumInfo bnInfo = new BlockNumInfo();
			bnInfo.color = (EBlockColor)i;
			bnInfo.num = 0;
			blockNumInfos[i] = bnInfo;
			// Both collections share the BlockNumInfo objects, so a num updated through
			// blockNumInfos is also seen in the sorted list.
			blockNumPriors.Add(bnInfo);
		}
		
		GameTimeCountEnabled = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(GameTimeCountEnabled)
		{
			// 플레이 시간 체크
			curElapsedPlayTime += Time.deltaTime;
			// Ending stops both counting and play, and the return skips touch and special-block
			// handling for this frame.
			if(remainPlayTime <= 0)
			{
				isPlay = false;
				GameTimeCountEnabled = false;
				GameWorld.mGM.SendMessage("onNtfGameEnd");
				return;
			}
		}
		
    	// Debug key that logs each color count in the current priority order.
    	if(Input.GetKeyDown(KeyCode.T))
    	{
    		foreach(BlockNumInfo info in blockNumPriors)
    		{
    			Debug.Log(info.color + " : " + info.num);
    		}
    	}
		
		#region for touch
    	if( touchEnabled )
    	{
    		foreach( var item in tiis )
    		{
    			int id =  item.Key;
    			updateTouch( id );
    		}
    	}
		#endregion for touch
		
		if(isPlay)
		{
			if(sbGrids.Count > 0)
			{
				DecideWhetherToChangeIndicColor();
				
				// Example: 12 blocks exploded since the previous change add 0.12 to the ratio.
				scoreRatio += 0.01f*accumBlockCount;
				accumBlockCount = 0;
				
				GridInfo grid = sbGrids[0] as GridInfo;
				// Cap on live Extra blocks. At 45 or more, the cell gets an ordinary respawn
				// instead.
				if(GetCurSpecialBlockNum() < 45) // limit to confine touchable area
				{
					if(howToPlay.enabled)
						howToPlay.MakeSpecialBlock(grid);
					else
						MakeSpecialBlockInstanceRandomly(grid);
				}
				else 
				{
					grid.spawnTimer.StartTimer(defaultSpawnTime, 1);
				}
				
				// Only the first queued cell can receive a special block; the other queued cells
				// are refilled by their timers.
				for(int i=1; i<sbGrids.Count; i++)
				{
					GridInfo tmpGrid = sbGrids[i] as GridInfo;
					tmpGrid.spawnTimer.StartTimer(defaultSpawnTime, 1);
				}
				sbGrids.Clear();
			}
		}
	}
	
	void onTimeToSpawnBlock(int gridIndex)
	{
		GridInfo grid = lookupGrid[gridIndex];
		// A reservation from ReserveBlockSpawning overrides the usual color choice once and is
		// then cleared.
		MakeColorBlockInstance(grid, grid.reserved ? grid.nextColor : ChooseBlockColor());
		grid.reserved = false;
	}
	#endregion MonoBehaviour Methods

	int GetCurSpecialBlockNum()
	{
		return blockNumInfos[(int)EBlockColor.Extra].num;
	}

	/// <summary>
	/// Takes a block from the color pool, places it at its cell, links block and cell both ways,
	/// then counts it. If the pool returns nothing, the cell stays empty and no timer is restarted
	/// here.
	/// </summary>
	public void MakeColorBlockInstance(GridInfo grid, EBlockColor color)
	{
		GameObject go = GameWorld.mColorBlockMgr.AllocColorBlockInstance(color);
		if(go == null)
		{
			Debug.LogError("Failed to get block instance from the block pool");
			return;	
		}
		go.transform.localPosition = GetBoardLocalPos(grid.m, grid.n);
		Block bl = go.GetComponent<Block>();
		bl.Reset();
		bl.grid = grid;
		bl.state = EBlockState.Idle;
		grid.bl = bl;
		IncreaseBlockCount(bl);
	}

	void MakeSpecialBlockInstanceRandomly(GridInfo grid)
	{
		// Uniform pick among all special block pools.
		int idx = Random.Range(0, GameWorld.mSpecialBlockMgr.specialBlockPools.Length);
		MakeSpecialBlockInstance(grid, idx);
	}
	
	public void MakeSpecialBlockInstance(GridInfo grid, int idx)
	{
		GameObject go = GameWorld.mSpecialBlockMgr.AllocSpecialBlockInstance(idx);
		go.transform.localPosition = GetBoardLocalPos(grid.m, grid.n);
		Block bl = go.GetComponent<SpecialBlock>();
		bl.Reset();
		bl.grid = grid;
		bl.state = EBlockState.Idle;
		grid.bl = bl;
		IncreaseBlockCount(bl);
	}

	/// <summary>
	/// The sort runs after every count change so blockNumPriors stays ordered for ChooseBlockColor.
	/// </summary>
	void IncreaseBlockCount(Block bl)
	{
		++curAllBlockCount;
		blockNumInfos[(int)bl.blockColor].num += 1;
		SortBlockPriors();
		
		ArrayList blocks = blockLists[(int)bl.blockColor];
		blocks.Add(bl);
	}
	
	void DecreaseBlockCount(Block bl)
	{
		GridInfo grid = bl.grid;
		// Clearing the cell makes it read as empty for swipe path checks. The counts below are
		// floored at 0, so removing an uncounted block leaves them at 0.
		grid.bl = null;
		curAllBlockCount = Mathf.Max(0, curAllBlockCount - 1);
		blockNumInfos[(int)bl.blockColor].num = Mathf.Max(0, blockNumInfos[(int)bl.blockColor].num - 1);
		SortBlockPriors();

		ArrayList blocks = blockLists[(int)bl.blockColor];
		blocks.Remove(bl);
	}
	
	// return a new block color type
	public EBlockColor ChooseBlockColor()
	{		
		// Step one returns the first color in priority order that has no live blocks, skipping
		// Extra, so a missing normal color is filled first.
		for(int i=0; i<blockNumPriors.Count; ++i)
		{
			BlockNumInfo bnInfo = blockNumPriors[i] as BlockNumInfo;
			if (bnInfo.num == 0)
			{
				if(bnInfo.color != EBlockColor.Extra)
					return bnInfo.color;
			}
		}		
		
		SortBlockPriors();
		
		int idx = 0;
		// Step two is a weighted pick by priority position: position 0 has a 10% chance, 1 has
		// 15%, 2 has 20%, 3 has 25% and 4 has 30%. Position 5 is never picked, and r = 50 selects
		// position 3.
		int r = Random.Range(0, 100);
		if(r < 10) idx = 0;
		else if(r < 25) idx = 1;
		else if(r < 45) idx = 2;
		else if(r < 70) idx = 3;
		else idx = 4;
		
		BlockNumInfo bnInfo2 = blockNumPriors[idx] as BlockNumInfo;
		// If the chosen position holds Extra, a random color from the mass is used instead.
		if(bnInfo2.color == EBlockColor.Extra) 
			return GameWorld.mMass.GetRandomColor();
		
		return bnInfo2.color;
	}

	public float defaultSpawnTime = 3;

	DinoComparer dc = new DinoComparer();
	public void SortBlockPriors()
	{
		blockNumPriors.Sort(dc);
	}
	
	public void ResetBoard()
	{
		// Each round lasts 60 seconds, and the countdown only starts with ActivatePlayTimer.
		gamePlayTime = 60;
		curElapsedPlayTime = 0;
		GameTimeCountEnabled = false;

		accumBlockCount = 0;
		scoreRatio = 1.0f;
		
		isPlay = false;
		touchEnabled = true;
		
		curAllBlockCount = 0;
		for(int i=0; i<blockNumInfos.Length; ++i)
			blockNumInfos[i].num = 0;
		
		foreach(ArrayList list in blockLists)
			list.Clear();
				
		sbGrids.Clear();
		
		float time = 0;
		for(int m=0; m<mm; ++m)
		{
			for(int n=0; n<nn; ++n)
			{			
				// A random delay of 0.05 to 1 second per cell makes the board refill in a
				// staggered way.
				time = Random.Range(0.05f, 1.0f);

				// Existing blocks go back to their pools without DecreaseBlockCount, because the
				// counts and lists were already zeroed above.
				if(gridInfo[m,n].bl)
				{
					DestroyBlock(gridInfo[m,n].bl);
					gridInfo[m,n].bl = null;
					gridInfo[m,n].reserved = false;
				}
				gridInfo[m,n].spawnTimer.StartTimer(time);
			}
		}
	}

	public void ReserveBlockSpawning(int m, int n, EBlockColor color)
	{
		gridInfo[m,n].reserved = true;
		gridInfo[m,n].nextColor = color;
	}
	
	public void StartGame()
	{
		isPlay = true;

		// If the board holds no block of the indicator color, a new color is picked at once,
		// because no explosion could empty that color.
		if(blockNumInfos[(int)GameWorld.mMass.currColor].num == 0) // it enclasing empty problem
			DecideWhetherToChangeIndicColor();
	}
	
	public void EndGame()
	{
		GameTimeCountEnabled = false;
		
		accumBlockCount = 0;
		isPlay = false;
		
		curAllBlockCount = 0;
		for(int i=0; i<blockNumInfos.Length; ++i)
			blockNumInfos[i].num = 0;
		
		foreach(ArrayList list in blockLists)
			list.Clear();
	}
	
	public void DestroyBlockForced(Block bl)
	{
		// Same accounting as an explosion, but with no score and no respawn timer unless the cell
		// is queued in sbGrids.
		DecreaseBlockCount(bl);
		
		if(bl.blockColor == GameWorld.mMass.currColor)
		{
			if(blockNumInfos[(int)GameWorld.mMass.currColor].num == 0)
			{
				sbGrids.Add(bl.grid);
			}
		}
		
		DestroyBlock(bl);
	}
	
	public void ActivatePlayTimer()
	{
		GameTimeCountEnabled = true;
	}
	

	void DestroyBlock(Block bl)
	{
		// Returns the instance to the pool that matches its type.
		if(bl.type == EBlockType.Special)
		{
			GameWorld.mSpecialBlockMgr.FreeSpecialBlockInstance(bl as SpecialBlock);
		}
		else
		{
			GameWorld.mColorBlockMgr.FreeColorBlockInstance(bl);
		}
	}
	
	#region for color change
	bool DecideWhetherToChangeIndicColor()
	{
		// In tutorial mode the Tutorial component picks the color; otherwise the mass is messaged.
		// In both cases the running spawn timers are sped up.
		if(howToPlay.enabled)
			howToPlay.ChangeIndicColor();
		else
			GameWorld.mMass.SendMessage("onTimeToChangeIndicColor");
		
		AccelerateSpawning();
		return true;
	}
	#endregion for color change

	void onNtfBlockExploded(Block bl)
	{
		accumBlockCount += 1;
		// Only normal blocks score points, but every type counts toward accumBlockCount.
		if(bl.type == EBlockType.Normal)
		{
			long score = CalcScore(bl);
			GameWorld.mEffectMgr.PlayBlockScore(score, bl.blockColor);
		}
		// Counting down first means num == 0 below marks the last block of the indicator color.
		DecreaseBlockCount(bl);
		
		if(bl.blockColor == GameWorld.mMass.currColor)
		{
			if(blockNumInfos[(int)GameWorld.mMass.currColor].num == 0)
			{
				sbGrids.Add(bl.grid);
			}
		}
		else
		{
			// For other colors, the cell refills after defaultSpawnTime, or stays empty in
			// tutorial mode. A block of the indicator color that is not the last one gets no timer
			// here.
			if(howToPlay.enabled)
				bl.grid.spawnTimer.StopTimer();
			else
				bl.grid.spawnTimer.StartTimer(defaultSpawnTime, 1);
		}
	}
	
	void onNtfBlockDead(Block bl)
	{
		DestroyBlock(bl);
	}
	
	void AccelerateSpawning()
	{
		for(int m=0; m<mm; ++m)
		{
			for(int n=0; n<nn; ++n)
			{				
				// Only timers already counting are doubled; idle cells keep their normal speed.
				if(gridInfo[m,n].spawnTimer.IsRunning())
					gridInfo[m,n].spawnTimer.speed = 2;
			}
		}
	}

	public Vector3 GetBoardLocalPos(int m, int n)
	{
		// Example with the 8x8 layout: cell (0, 0) is at (-175, -356) and cell (7, 7) is at (175,
		// -6). z is fixed at -200.
		return new Vector3(boardLeftBottomPos.x + m*gridSize, boardLeftBottomPos.y + n*gridSize, -200);
	}
	
	public bool IsValidGrid(int m, int n)
	{
		return IsValidGridH(m) && IsValidGridV(n);
	}
	
	public bool IsValidGridV(int n)
	{
		return 0 <= n && n < nn;
	}

	public bool IsValidGridH(int m)
	{
		return 0 <= m && m < mm;
	}

	#region Toucn On/Off Handling
	void OnUserPressDown( int id )
	{
		onEnterTouchOverStart( id );
	}
	
	void OnUserPressUp( int id )
	{
		onEnterTouchOverEnd( id );
	}
	
	void onEnterTouchOverStart(int id)
	{
		// touchColor is shared by all fingers, so a new press by any finger resets it.
		touchColor = GameWorld.mMass.currColor;
    	TouchInputInfo tii  = GetTii( id );
    	tii.newTouchOver = true;
		tii.lastTouchOnGrid = null;
		// Clearing lastTouchOnGrid makes the next hit count as the start of a new swipe.
		tii.swipeCount = 0;
	}

	bool updateTouch(int id)
	{
		TouchInputInfo tii = GetTii( id );
    	
    	// Runs only between press and release.
    	if( tii.newTouchOver == false )
		{
			return false;
		}
    	
		Vector2 touchPos = UICamera.GetLastTouchPos( id );
		
		// Once a swipe has started, moves within a squared distance of 60 pixels are ignored.
		if (tii.lastTouchOnGrid != null && Vector2.SqrMagnitude(touchPos - tii.lastTouchOnPos) <= 60f)
		{
			return false;
		}
		
		// Direction comes from the larger axis of motion since the last processed position; dx =
		// 30, dy = -10 gives right.
		float dx = touchPos.x - tii.lastTouchOnPos.x;
		float dy = touchPos.y - tii.lastTouchOnPos.y;
		ECheckSide cs;
		if (Mathf.Abs(dx) >= Mathf.Abs(dy))
			cs = dx >= 0 ? ECheckSide.right : ECheckSide.left;
		else
			cs = dy >= 0 ? ECheckSide.top : ECheckSide.bottom;
		
		tii.lastTouchOnPos = UICamera.GetLastTouchPos( id );
		
		#region judge the touched block
		// Half-size of the hit box, scaled by screen height: at 800 pixels it is 50 * 1 * 0.84 =
		// 42 pixels.
		float maxDistance = 50f * UnityEngine.Screen.height * 0.00125f * 0.84f;
		touchTestList.Clear();
		foreach(Block bl in blockLists[(int)touchColor])
		{
			touchTestList.Add(bl);
		}
		// Extra blocks are always candidates, whatever the swipe color.
		foreach(Block bl in blockLists[(int)EBlockColor.Extra])
		{
			touchTestList.Add(bl);
		}
		Block touchBl = null;
		float currentMouseDistance = float.MaxValue;
		foreach(Block bl in touchTestList)
		{
			if(bl.state != EBlockState.Idle)
				continue;
			
			Vector2 screenPos = UICamera.currentCamera.WorldToScreenPoint(bl.transform.position);
						
			float xDistance = Mathf.Abs(UICamera.GetLastTouchPos( id ).x - screenPos.x);
			float yDistance = Mathf.Abs(UICamera.GetLastTouchPos( id ).y - screenPos.y);
			float mouseDistance = Vector2.Distance(screenPos, UICamera.GetLastTouchPos( id ));
			
			// Keeps the nearest idle block whose screen position lies inside the square hit box;
			// on a tie, the later block wins.
			if(xDistance <= maxDistance && yDistance <= maxDistance
				&& mouseDistance <= currentMouseDistance)
			{
				// After the first hit, a candidate must be in the same row or column as the last
				// cell and strictly beyond it in the swipe direction, which also excludes the last
				// cell itself.
				if (tii.lastTouchOnGrid != null)
				{
					if (cs == ECheckSide.right && (tii.lastTouchOnGrid.n != bl.grid.n || tii.lastTouchOnGrid.m >= bl.grid.m))
						continue;
					else if (cs == ECheckSide.left && (tii.lastTouchOnGrid.n != bl.grid.n || tii.lastTouchOnGrid.m <= bl.grid.m))
						continue;
					else if (cs == ECheckSide.top && (tii.lastTouchOnGrid.m != bl.grid.m || tii.lastTouchOnGrid.n >= bl.grid.n))
						continue;
					else if (cs == ECheckSide.bottom && (tii.lastTouchOnGrid.m != bl.grid.m || tii.lastTouchOnGrid.n <= bl.grid.n))
						continue;
				}
				
				touchBl = bl;
				currentMouseDistance = mouseDistance;
			}
		}
		#endregion judge the touched block
		
		if( touchBl != null )
		{
			#region door problem
			bool confirmMatch = false;
	
			if (tii.lastTouchOnGrid == null)
			{
				confirmMatch = true;
			}
			else if (tii.lastTouchOnGrid.m == touchBl.grid.m && tii.lastTouchOnGrid.n == touchBl.grid.n)
			{
				confirmMatch = false;
			}
			else if (tii.lastTouchOnGrid.m == touchBl.grid.m) // vertical
			{
				int fixedM = touchBl.grid.m;
				// The range covers cells from just past the last hit up to the new hit. Last n = 3
				// and new n = 6 checks 4 to 6; last n = 3 and new n = 1 checks 1 to 2.
				int minN = touchBl.grid.n <= tii.lastTouchOnGrid.n ? touchBl.grid.n : tii.lastTouchOnGrid.n + 1;
				int maxN = touchBl.grid.n <= tii.lastTouchOnGrid.n ? tii.lastTouchOnGrid.n - 1 : touchBl.grid.n;
				confirmMatch = true;
				// Every cell in the range must hold an idle block of touchColor, so a swipe cannot
				// jump over gaps or other colors.
				for (int n = minN; n <= maxN; n++)
					if (gridInfo[fixedM, n].bl == null || 
						gridInfo[fixedM, n].bl.state != EBlockState.Idle || 
						gridInfo[fixedM, n].bl.blockColor != touchColor)
					{
						confirmMatch = false;
						break;
					}
			}
			else if (tii.lastTouchOnGrid.n == touchBl.grid.n) // horizontal
			{
				int fixedN = touchBl.grid.n;
				int minM = touchBl.grid.m <= tii.lastTouchOnGrid.m ? touchBl.grid.m : tii.lastTouchOnGrid.m + 1;
				int maxM = touchBl.grid.m <= tii.lastTouchOnGrid.m ? tii.lastTouchOnGrid.m - 1 : touchBl.grid.m;
				confirmMatch = true;
				for (int m = minM; m <= maxM; m++)
					if (gridInfo[m, fixedN].bl == null ||
						gridInfo[m, fixedN].bl.state != EBlockState.Idle ||
						gridInfo[m, fixedN].bl.blockColor != touchColor)
					{
						confirmMatch = false;
						break;
					}
			}

			if (confirmMatch)
			{
				if( touchBl != null )
				{
					// 플레이중인 블럭을 발견한다.
					// 지금 이순간 다시 확인 눌릴 수도 있기 때문에 상태를 체크해준다.
					if( touchBl.state == EBlockState.Idle )
					{
						if (tii.lastTouchOnGrid == null)
						{
							// The first hit of a swipe gets swipeCnt 1.
							tii.swipeCount++;
							
							touchBl.state = EBlockState.Explosion;
							touchBl.swipeCnt = tii.swipeCount;
						}
						else if (tii.lastTouchOnGrid.m == touchBl.grid.m) // vertical
						{
							int fixedM = touchBl.grid.m;
							int minN = touchBl.grid.n <= tii.lastTouchOnGrid.n ? touchBl.grid.n : tii.lastTouchOnGrid.n + 1;
							int maxN = touchBl.grid.n <= tii.lastTouchOnGrid.n ? tii.lastTouchOnGrid.n - 1 : touchBl.grid.n;
							
							// Each cell in the range gets the next swipeCount in index order, so
							// later blocks of a long swipe carry higher counts for CalcScore.
							for (int n = minN; n <= maxN; n++)
							{
								tii.swipeCount++;
								
								gridInfo[fixedM, n].bl.swipeCnt = tii.swipeCount;
								gridInfo[fixedM, n].bl.state = EBlockState.Explosion;
							}
						}
						else if (tii.lastTouchOnGrid.n == touchBl.grid.n) // horizontal
						{
							int fixedN = touchBl.grid.n;
							int minM = touchBl.grid.m <= tii.lastTouchOnGrid.m ? touchBl.grid.m : tii.lastTouchOnGrid.m + 1;
							int maxM = touchBl.grid.m <= tii.lastTouchOnGrid.m ? tii.lastTouchOnGrid.m - 1 : touchBl.grid.m;
							
							for (int m = minM; m <= maxM; m++)
							{
								tii.swipeCount++;
								
								gridInfo[m, fixedN].bl.swipeCnt = tii.swipeCount;
								gridInfo[m, fixedN].bl.state = EBlockState.Explosion;
							}
						}
						tii.lastTouchOnGrid = touchBl.grid;
					}
				}
			}
			#endregion door problem
		}
		
		// When the swipe color is Extra, a press is processed only once.
		if (touchColor == EBlockColor.Extra)
		{
			tii.newTouchOver = false;
		}

		return true;
	}

	// 2014.03.14 added to support multi touch
	private Dictionary< int, TouchInputInfo > tiis;

	void onEnterTouchOverEnd(int id)
	{
		TouchInputInfo tii  = GetTii( id );
    	tii.newTouchOver = false;
		return;
	}
	#endregion Toucn On/Off Handling
	 
	void onNtfBlockTouchedFromCollision(Block bl)
	{
		// A collision triggers only special blocks; other types are left alone.
		if(bl.type == EBlockType.Special)
		{
			bl.state = EBlockState.Explosion;
		}
	}

	long CalcScore(Block bl)
	{
		// Example: scoreRatio 1.12, swipeCnt 3 and multiple 0 give 112 + 224 + 0 = 336, which is
		// also added to the current score.
		long defaultScore = (long)(100 * scoreRatio);
		long cntScore = (bl.swipeCnt > 0) ? defaultScore*(bl.swipeCnt - 1) : 0;
		long mulScore = defaultScore*bl.multiple;
		long finalScore = defaultScore + cntScore + mulScore; 
		GameWorld.mGameInfo.currentScore += finalScore;
		return finalScore;
	}

	enum ECheckSide
	{
		left, 
		right, 
		top, 
		bottom, 
	}
}
