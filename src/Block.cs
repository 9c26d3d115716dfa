using UnityEngine;

/// <summary>
/// A block on the board. Exploding, it tells the board and the HUD at once, and the board again
/// when the explosion is over, so it can go back to its pool.
/// </summary>
public class Block : MonoBehaviour
{
	public EBlockColor blockColor;
	public EBlockType type;
	[HideInInspector] public GridInfo grid;
	public int swipeCnt;
	public int multiple;
	public float explosionTime = 0.2f;

	private EBlockState mState = EBlockState.Idle;
	private bool mDying = false;
	private float mDeadTime = 0;

	private bool mBooked = false;
	private float mBookTime = 0;
	private System.Action<Block, EBlockColor> mBookAction;
	private EBlockColor mBookColor;

	public EBlockState state
	{
		get { return mState; }
		set
		{
			if (value == EBlockState.Explosion && mState == EBlockState.Explosion)
				return;

			mState = value;
			if (mState != EBlockState.Explosion)
			{
				mDying = false;
				return;
			}

			OnExplode();
			GameWorld.mBoard.SendMessage("onNtfBlockExploded", this);
			GameWorld.mGameHud.SendMessage("onNtfBlockExploded", this);

			if (animation && animation.clip)
			{
				animation.Play();
				mDeadTime = animation.clip.length;
			}
			else
			{
				mDeadTime = explosionTime;
			}
			mDying = true;
		}
	}

	public void Reset()
	{
		swipeCnt = 0;
		multiple = 0;
		mBooked = false;
		mBookAction = null;
	}

	protected virtual void OnExplode()
	{
	}

	void Update()
	{
		if (mBooked)
		{
			mBookTime -= Time.deltaTime;
			if (mBookTime <= 0)
			{
				mBooked = false;
				mBookAction(this, mBookColor);
			}
		}

		if (mDying)
		{
			mDeadTime -= Time.deltaTime;
			if (mDeadTime <= 0)
			{
				mDying = false;
				GameWorld.mBoard.SendMessage("onNtfBlockDead", this);
			}
		}
	}

	/// <summary>
	/// Runs action(block, color) after delay. Only an idle block that is not booked yet takes it.
	/// </summary>
	public static void BookNow(Block block, float delay, System.Action<Block, EBlockColor> action, EBlockColor color)
	{
		if (block.mState != EBlockState.Idle || block.mBooked)
			return;

		block.mBooked = true;
		block.mBookTime = delay;
		block.mBookAction = action;
		block.mBookColor = color;
	}

	/// <summary>
	/// An idle block of the given colour explodes; any other idle block goes to the board, which
	/// explodes special blocks.
	/// </summary>
	public static void ChainBurst(Block block, EBlockColor color)
	{
		if (block.state != EBlockState.Idle)
			return;

		if (block.blockColor == color)
			block.state = EBlockState.Explosion;
		else
			GameWorld.mBoard.SendMessage("onNtfBlockTouchedFromCollision", block);
	}
}
