// Stand-in for the Unity engine: Animation plays a clip with no renderer; its events are sent to the animated object as play
// passes them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length = 1;
		public List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent evt)
		{
			events.Add(evt);
			events.Sort((a, b) => a.time.CompareTo(b.time));
		}
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		[NonSerialized] Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();
		[NonSerialized] bool mPlaying;
		[NonSerialized] float mTime;
		[NonSerialized] int mNextEvent;
		[NonSerialized] int mPlayCount;

		public bool isPlaying { get { return mPlaying; } }

		public AnimationState this[string clipName]
		{
			get
			{
				AnimationState state;
				// Any name gets a state here, whereas Unity gives null for a clip it lacks.
				if (!mStates.TryGetValue(clipName, out state))
				{
					state = new AnimationState();
					mStates[clipName] = state;
				}
				return state;
			}
		}

		public bool Play()
		{
			if (!clip)
				return false;
			mPlaying = true;
			mTime = 0;
			mNextEvent = 0;
			++mPlayCount;
			return true;
		}

		public bool Play(PlayMode mode)
		{
			return Play();
		}

		public void Stop()
		{
			mPlaying = false;
		}

		internal override void Tick()
		{
			if (!mPlaying)
				return;
			int playCount = mPlayCount;
			mTime += Time.deltaTime * this[clip.name].speed;
			while (mNextEvent < clip.events.Count && clip.events[mNextEvent].time <= mTime)
			{
				SendMessage(clip.events[mNextEvent++].functionName);
				if (!mPlaying || playCount != mPlayCount)
					return;
			}
			// Play always ends at the clip's length here, whereas Unity's wrap mode can loop it.
			if (mTime >= clip.length)
				mPlaying = false;
		}
	}
}
