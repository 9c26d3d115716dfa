// Board keeps one count per value, Extra (the special blocks) included.
public enum EBlockColor
{
	Black,
	Blue,
	Green,
	Yellow,
	Pink,
	Extra,
}
