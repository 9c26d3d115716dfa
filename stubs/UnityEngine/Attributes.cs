// Stand-in for the Unity engine: the attributes and enums the scripts name.
using System;

namespace UnityEngine
{
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver,
	}

	public enum PlayMode
	{
		StopAll,
	}

	public enum SystemLanguage
	{
		English,
		Korean,
	}

	public enum KeyCode
	{
		T,
		Menu,
		Escape,
	}
}
