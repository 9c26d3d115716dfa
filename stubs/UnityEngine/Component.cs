// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour, whose messages the Engine calls.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public override string name
		{
			get { return mGameObject.name; }
		}

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName) { mGameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { mGameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { mGameObject.SendMessage(methodName, options); }
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;
		[NonSerialized] internal bool mAwoken;
		[NonSerialized] internal bool mStarted;
		[NonSerialized] internal bool mLive;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value)
					return;
				mEnabled = value;
				Engine.Apply(this);
			}
		}

		// One frame's work of an enabled behaviour on an active object.
		internal virtual void Tick()
		{
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Only Update runs each frame here, whereas Unity also calls FixedUpdate and LateUpdate.
		/// </summary>
		internal override void Tick()
		{
			Engine.Call(this, "Update", null, false);
		}
	}
}
