/// <summary>
/// Pairs a block colour with the number of blocks of it.
/// </summary>
public class BlockNumInfo
{
	public EBlockColor color;
	public int num;
}
