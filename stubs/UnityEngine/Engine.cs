// Stand-in for the Unity engine: the frame stepper and message dispatch that the player and the tests drive the game through.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> sObjects = new List<GameObject>();
		internal static List<Behaviour> sBehaviours = new List<Behaviour>();
		internal static List<Object> sDestroyQueue = new List<Object>();
		static List<string[]> sMessages = new List<string[]>();
		static Dictionary<string, MethodInfo[]> sMethods = new Dictionary<string, MethodInfo[]>();

		// One frame: queued native messages, then Start for behaviours not yet started, then Update, then destruction.
		public static void Step(float deltaTime)
		{
			Time.unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Input.BeginFrame();

			List<string[]> messages = sMessages;
			sMessages = new List<string[]>();
			foreach (string[] m in messages)
			{
				GameObject go = GameObject.Find(m[0]);
				if (go == null)
					Debug.LogError("UnitySendMessage: no object " + m[0]);
				else
					go.SendMessage(m[1], m[2]);
			}

			List<Behaviour> all = new List<Behaviour>(sBehaviours);
			foreach (Behaviour b in all)
			{
				if (b.mLive && !b.mStarted)
				{
					b.mStarted = true;
					Call(b, "Start", null, false);
				}
			}
			foreach (Behaviour b in all)
			{
				if (b.mLive && b.mStarted)
					b.Tick();
			}

			Input.EndFrame();
			DestroyQueued();
		}

		public static void Clear()
		{
			foreach (GameObject go in sObjects)
				go.mDestroyed = true;
			foreach (Behaviour b in sBehaviours)
				b.mDestroyed = true;
			sObjects.Clear();
			sBehaviours.Clear();
			sDestroyQueue.Clear();
			sMessages.Clear();
			Time.timeScale = 1;
			Debug.errorCount = 0;
			Input.EndFrame();
			Application.hasQuit = false;
		}

		public static void QueueMessage(string objectName, string method, string arg)
		{
			sMessages.Add(new string[] { objectName, method, arg });
		}

		static void DestroyQueued()
		{
			List<Object> queue = new List<Object>(sDestroyQueue);
			sDestroyQueue.Clear();
			foreach (Object o in queue)
			{
				if (!o)
					continue;
				GameObject go = o as GameObject;
				if (go != null)
				{
					go.transform.parent = null;
					DestroyTree(go);
				}
				else
				{
					DestroyComponent((Component)o);
				}
			}
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.mChildren.ToArray())
				DestroyTree(child.gameObject);
			foreach (Component c in go.mComponents.ToArray())
				DestroyComponent(c);
			go.mDestroyed = true;
			sObjects.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null)
			{
				// Only OnDisable is sent here, whereas Unity also calls OnDestroy on a destroyed
				// behaviour that has awoken.
				if (b.mLive)
				{
					b.mLive = false;
					Call(b, "OnDisable", null, false);
				}
				sBehaviours.Remove(b);
			}
			c.mGameObject.mComponents.Remove(c);
			c.mDestroyed = true;
		}

		// Brings every behaviour of the tree in line with its object's activity: Awake, OnEnable, OnDisable, in creation order.
		internal static void Refresh(GameObject root)
		{
			List<Behaviour> list = new List<Behaviour>();
			Collect(root, list);
			list.Sort((a, b) => a.mId.CompareTo(b.mId));
			foreach (Behaviour b in list)
				Apply(b);
		}

		static void Collect(GameObject go, List<Behaviour> list)
		{
			foreach (Component c in go.mComponents)
			{
				if (c is Behaviour)
					list.Add((Behaviour)c);
			}
			foreach (Transform child in go.transform.mChildren)
				Collect(child.gameObject, list);
		}

		internal static void Apply(Behaviour b)
		{
			if (b.mDestroyed)
				return;
			if (b.gameObject.activeInHierarchy && !b.mAwoken)
			{
				b.mAwoken = true;
				Call(b, "Awake", null, false);
			}
			bool live = b.enabled && b.gameObject.activeInHierarchy;
			if (live != b.mLive)
			{
				b.mLive = live;
				Call(b, live ? "OnEnable" : "OnDisable", null, false);
			}
		}

		internal static void Send(GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy)
			{
				foreach (Component c in go.mComponents.ToArray())
				{
					if (c is MonoBehaviour && Call(c, method, value, hasValue))
						received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		// Calls a method by name, public or not, declared on the type or a base; with a value, a one-parameter method that takes
		// it is preferred, else a parameterless one. An exception is logged and the caller goes on.
		internal static bool Call(object target, string method, object value, bool hasValue)
		{
			MethodInfo chosen = null;
			foreach (MethodInfo m in Methods(target.GetType(), method))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && hasValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
				{
					chosen = m;
					break;
				}
				if (ps.Length == 0 && chosen == null)
					chosen = m;
			}
			if (chosen == null)
				return false;
			try
			{
				chosen.Invoke(target, chosen.GetParameters().Length == 1 ? new object[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (sMethods.TryGetValue(key, out found))
				return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.IsAbstract && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
				}
			}
			found = list.ToArray();
			sMethods[key] = found;
			return found;
		}
	}
}
