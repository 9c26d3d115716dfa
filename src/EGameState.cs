/// <summary>
/// Names the game's states, from none through the main menu, intro, play and outro to the result.
/// </summary>
public enum EGameState
{
	None,
	MainMenu,
	PreIntro,
	Intro,
	Play,
	Outro,
	PostOutro,
	Result,
}
