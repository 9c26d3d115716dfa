// Plain stand-in for the game's Android activity (its UnityPlayer side); Facebook login and the friends' score server are not rebuilt here.
public class UnityPlayer
{
	public static object currentActivity = new FacebookActivity();

	public static void UnitySendMessage(string obj, string method, string arg)
	{
		UnityEngine.Engine.QueueMessage(obj, method, arg);
	}
}
