/// <summary>
/// A block is either idle or exploding.
/// </summary>
public enum EBlockState
{
	Idle,
	Explosion,
}
