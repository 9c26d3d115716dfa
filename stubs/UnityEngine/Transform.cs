// Stand-in for the Unity engine: Transform. World position = parent position + parent lossyScale x local position
// (parent rotation is left out).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Vector3 mLocalPosition = Vector3.zero;
		Vector3 mLocalScale = Vector3.one;
		Quaternion mLocalRotation = Quaternion.identity;
		[NonSerialized] Transform mParent;
		[NonSerialized] internal List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition
		{
			get { return mLocalPosition; }
			set { mLocalPosition = value; }
		}

		public Vector3 localScale
		{
			get { return mLocalScale; }
			set { mLocalScale = value; }
		}

		public Quaternion localRotation
		{
			get { return mLocalRotation; }
			set { mLocalRotation = value; }
		}

		public Vector3 lossyScale
		{
			get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); }
		}

		public Vector3 position
		{
			get { return mParent == null ? mLocalPosition : mParent.position + Vector3.Scale(mParent.lossyScale, mLocalPosition); }
			set
			{
				if (mParent == null)
				{
					mLocalPosition = value;
					return;
				}
				Vector3 s = mParent.lossyScale;
				Vector3 d = value - mParent.position;
				mLocalPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		// Keeps the local values, unlike Unity, which keeps the world ones.
		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (mParent == value)
					return;
				if (mParent != null)
					mParent.mChildren.Remove(this);
				mParent = value;
				if (value != null)
					value.mChildren.Add(this);
				Engine.Refresh(gameObject);
			}
		}

		public int childCount { get { return mChildren.Count; } }

		public Transform GetChild(int index)
		{
			return mChildren[index];
		}

		public void Rotate(Vector3 axis, float angle)
		{
			mLocalRotation = mLocalRotation * Quaternion.AngleAxis(angle, axis);
		}
	}
}
