// Stand-in for the Unity engine: the Android bridge. A Java class name stands for the class of its last part in stubs/Android,
// and calls go by name to the stand-in object.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected object mTarget;

		internal AndroidJavaObject(object target)
		{
			mTarget = target;
		}

		public void Call(string methodName, params object[] args)
		{
			Invoke(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return (T)Invoke(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)Invoke(methodName, args);
		}

		object Invoke(string methodName, object[] args)
		{
			Type type = mTarget as Type ?? mTarget.GetType();
			MethodInfo m = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
			return m.Invoke(m.IsStatic ? null : mTarget, args);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(typeof(AndroidJavaClass).Assembly.GetType(className.Substring(className.LastIndexOf('.') + 1)))
		{
		}

		public T GetStatic<T>(string fieldName)
		{
			object value = ((Type)mTarget).GetField(fieldName).GetValue(null);
			return (T)(object)new AndroidJavaObject(value);
		}
	}
}
