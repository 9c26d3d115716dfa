/// <summary>
/// One cell of the board. A class, so Board's arrays and lists share and change the same cell.
/// </summary>
public class GridInfo
{
	public int m;
	public int n;
	public int gridIndex;
	public Block bl;
	public Timer spawnTimer;
	public bool reserved;
	public EBlockColor nextColor;
}
