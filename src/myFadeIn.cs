/// <summary>
/// myFadeOut towards full alpha.
/// </summary>
public class myFadeIn : myFadeOut
{
	protected override float targetAlpha
	{
		get { return 1; }
	}
}
