/// <summary>
/// Marks a block as an ordinary colour block or a special one.
/// </summary>
public enum EBlockType
{
	Normal = 0,
	Special,
}
