/*
 * Runs a text-driven session of the game: Main builds the scene with Scene.Build, steps the engine
 * once, and then passes each line of standard input to Execute until input ends or the application
 * quits. Execute splits a line into words and dispatches on the command name together with the
 * word count. The commands click buttons, set sliders, feed touches and keys to the board, send
 * messages, wait a number of seconds, or print the scene state. Find and Number report or throw on
 * bad names and numbers. Show prints labels, sprites and a letter grid of the board with screen
 * coordinates.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The player: builds the scene, then runs commands read from standard input, one a line.
/// </summary>
public static class Program
{
	/// <summary>
	/// Each engine step advances by this time, so 30 steps make one second of game time.
	/// </summary>
	const float frameTime = 1f / 30;
	/// <summary>
	/// The index is EBlockColor. Show prints X for special blocks before it reads this array, so
	/// Extra needs no letter.
	/// </summary>
	static string[] letters = { "K", "B", "G", "Y", "P" };

	public static void Main()
	{
		Scene.Build();
		// The engine is stepped once before the first command is read.
		Engine.Step(frameTime);
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null)
			Execute(line);
	}

	public static void Execute(string line)
	{
		// A null separator array splits on any whitespace, and dropping empty entries makes
		// repeated spaces harmless.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		try
		{
			// The key pairs the name with the word count. For example, "slide BgmSlider 0.5"
			// becomes "slide/3", and a command with the wrong count falls through to default.
			switch (w[0] + "/" + w.Length)
			{
			case "click/2":
				GameObject button = Find(w[1]);
				if (button == null)
					return;
				// Only a present but disabled collider blocks the click. An object with no
				// collider still gets OnClick.
				if (button.collider != null && !button.collider.enabled)
					Console.WriteLine(w[1] + " can't be clicked now.");
				else
					button.SendMessage("OnClick");
				break;
			case "slide/3":
				GameObject go = Find(w[1]);
				if (go == null)
					return;
				if (go.GetComponent<UISlider>() == null)
					Console.WriteLine(w[1] + " is not a slider.");
				else
					go.GetComponent<UISlider>().sliderValue = Number(w[2]);
				break;
			case "press/4":
			case "move/4":
				// w[1] is the touch id and w[2], w[3] are screen x and y. Both commands move the
				// touch, but only press also starts a press on the board.
				UICamera.SetLastTouchPos(int.Parse(w[1], CultureInfo.InvariantCulture), new Vector2(Number(w[2]), Number(w[3])));
				if (w[0] == "press")
					GameWorld.mBoard.SendMessage("OnUserPressDown", int.Parse(w[1], CultureInfo.InvariantCulture));
				break;
			case "release/2":
				GameWorld.mBoard.SendMessage("OnUserPressUp", int.Parse(w[1], CultureInfo.InvariantCulture));
				break;
			case "key/2":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				break;
			case "send/3":
			case "send/4":
				GameObject receiver = Find(w[1]);
				// With four words, w[3] goes as the message's string argument. With three words,
				// the message is sent with no argument.
				if (receiver != null && w.Length == 4)
					receiver.SendMessage(w[2], w[3]);
				else if (receiver != null)
					receiver.SendMessage(w[2]);
				break;
			case "wait/2":
				// The number of steps is the seconds divided by the frame time, rounded. For
				// example, "wait 1" runs 30 steps and "wait 0.01" rounds 0.3 to 0 steps. A
				// negative time runs none.
				for (int i = (int)Math.Round(Number(w[1]) / frameTime); i > 0 && !Application.hasQuit; --i)
					Engine.Step(frameTime);
				break;
			case "show/1":
				Show();
				break;
			default:
				Console.WriteLine("Unknown command: " + line);
				break;
			}
		}
		catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException)
		{
			Console.WriteLine("Bad number or key in: " + line);
		}
	}

	static GameObject Find(string name)
	{
		// GameObject.Find matches by name among active objects only, so a hidden object is
		// reported as missing here.
		GameObject go = GameObject.Find(name);
		if (go == null)
			Console.WriteLine("No active object named " + name + ".");
		return go;
	}

	static float Number(string text)
	{
		// The invariant culture makes "0.5" parse the same whatever the machine's locale is.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// The state, the target colour, every active label, the active sprites but blocks and score pop-ups, and the board with its cells' screen positions.
	static void Show()
	{
		Console.WriteLine("State: " + GameWorld.mGM.gameState + ", target colour: " + GameWorld.mMass.currColor);
		foreach (UILabel label in Scene.root.GetComponentsInChildren<UILabel>())
			Console.WriteLine("  " + label.name + ": " + label.text);
		StringBuilder sprites = new StringBuilder("  Sprites:");
		foreach (MonoBehaviour sprite in Scene.root.GetComponentsInChildren<MonoBehaviour>())
		{
			if ((sprite is UISprite || sprite is tk2dBaseSprite) && sprite.GetComponent<Block>() == null && sprite.GetComponent<MyEffect>() == null)
				sprites.Append(" " + sprite.name);
		}
		Console.WriteLine(sprites);

		Board board = GameWorld.mBoard;
		// Before the board has a grid, only the state, labels and sprites are printed.
		if (board.gridInfo == null)
			return;
		StringBuilder text = new StringBuilder("Board (K Black, B Blue, G Green, Y Yellow, P Pink, X special), screen x:\n       ");
		// The header row gives the screen x of each column, measured at row 0.
		for (int m = 0; m < board.mm; ++m)
			text.Append(((int)ScreenPos(board, m, 0).x).ToString().PadLeft(5));
		// Rows print from the highest n down. Each row starts with the screen y of its column 0.
		for (int n = board.nn - 1; n >= 0; --n)
		{
			text.Append("\n  y " + ((int)ScreenPos(board, 0, n).y).ToString().PadLeft(3));
			for (int m = 0; m < board.mm; ++m)
			{
				Block bl = board.gridInfo[m, n].bl;
				// For example, a blue normal block prints "B", a special block prints "X" and an
				// empty cell prints ".". Each entry is right-aligned in five characters.
				text.Append((bl == null ? "." : bl.type == EBlockType.Special ? "X" : letters[(int)bl.blockColor]).PadLeft(5));
			}
		}
		Console.WriteLine(text);
	}

	static Vector3 ScreenPos(Board board, int m, int n)
	{
		Transform t = board.transform;
		// The cell's local board position is scaled by the board's world scale and added to its
		// world position, then the UI camera turns that into screen pixels. The caller truncates
		// the result to whole pixels.
		return UICamera.currentCamera.WorldToScreenPoint(t.position + Vector3.Scale(t.lossyScale, board.GetBoardLocalPos(m, n)));
	}
}
