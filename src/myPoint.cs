/// <summary>
/// A pair of integer coordinates that Unity can serialize.
/// </summary>
[System.Serializable]
public class myPoint
{
	public int x;
	public int y;
}
