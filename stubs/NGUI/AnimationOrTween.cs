// Replacement for NGUI's AnimationOrTween enums, written from their callers in src/.
namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	public enum EnableCondition
	{
		EnableThenPlay = 1,
	}

	public enum DisableCondition
	{
		DoNotDisable = 0,
	}
}
