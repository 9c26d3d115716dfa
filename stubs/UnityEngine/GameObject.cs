// Stand-in for the Unity engine: GameObject, a named holder of components in the transform tree.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal bool mActive = true;
		[NonSerialized] internal List<Component> mComponents = new List<Component>();
		[NonSerialized] Transform mTransform;

		public GameObject(string name)
		{
			this.name = name;
			mTransform = (Transform)Add(typeof(Transform));
			Engine.sObjects.Add(this);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public bool activeInHierarchy
		{
			get { return mActive && !mDestroyed && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			mActive = value;
			Engine.Refresh(this);
		}

		public void SetActiveRecursively(bool value)
		{
			SetTree(value);
			Engine.Refresh(this);
		}

		void SetTree(bool value)
		{
			mActive = value;
			foreach (Transform child in mTransform.mChildren)
				child.gameObject.SetTree(value);
		}

		internal Component Add(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.mGameObject = this;
			mComponents.Add(c);
			Behaviour b = c as Behaviour;
			if (b != null)
				Engine.sBehaviours.Add(b);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Add(typeof(T));
			Engine.Refresh(this);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in mComponents)
			{
				if (c is T)
					return (T)(object)c;
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in mComponents)
			{
				if (c is T)
					list.Add((T)(object)c);
			}
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> list = new List<T>();
			CollectInChildren(list);
			return list.ToArray();
		}

		void CollectInChildren<T>(List<T> list)
		{
			if (!activeInHierarchy)
				return;
			list.AddRange(GetComponents<T>());
			foreach (Transform child in mTransform.mChildren)
				child.gameObject.CollectInChildren(list);
		}

		public void SendMessage(string methodName)
		{
			Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Engine.Send(this, methodName, null, false, options);
		}

		/// <summary>
		/// A name containing '/' is matched here as a plain name, unlike Unity, whose Find reads it
		/// as a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.sObjects)
			{
				if (go.name == name && go.activeInHierarchy)
					return go;
			}
			return null;
		}

		// Builds an inactive copy of this tree; the caller copies the fields and activates it.
		internal GameObject CloneTree(Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name);
			copy.mActive = false;
			map[this] = copy;
			map[mTransform] = copy.mTransform;
			foreach (Component c in mComponents)
			{
				if (c != mTransform)
					map[c] = copy.Add(c.GetType());
			}
			foreach (Transform child in mTransform.mChildren)
			{
				GameObject childCopy = child.gameObject.CloneTree(map);
				childCopy.mActive = child.gameObject.mActive;
				childCopy.transform.parent = copy.mTransform;
			}
			return copy;
		}
	}
}
