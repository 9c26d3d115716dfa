// Stand-in for the Unity engine: the base of every engine object, with Unity's null rules, cloning and deferred destruction.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int sNextId;
		[NonSerialized] internal int mId = ++sNextId;
		[NonSerialized] internal bool mDestroyed;
		string mName = "";

		public virtual string name
		{
			get { return mName; }
			set { mName = value; }
		}

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.mDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a;
			bool bNull = !b;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Equals compares references only, so a destroyed object does not equal null here, unlike
		/// Unity, whose Equals follows the same null rule as ==.
		/// </summary>
		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return mId;
		}

		/// <summary>
		/// The body is empty in this stub, unlike Unity, which keeps the target alive across scene
		/// loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static void Destroy(Object target)
		{
			Engine.sDestroyQueue.Add(target);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.sObjects)
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.mComponents)
				{
					if (type.IsInstanceOfType(c))
						return c;
				}
			}
			return null;
		}

		// Clones a GameObject tree; references into the tree are pointed at the clones.
		public static Object Instantiate(Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = src.CloneTree(map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, map);
			}
			copy.name = src.name + "(Clone)";
			copy.mActive = src.mActive;
			Engine.Refresh(copy);
			return map[original];
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value;
					if (!f.IsDefined(typeof(NonSerializedAttribute)) && CopyValue(f.GetValue(src), map, out value))
						f.SetValue(dst, value);
				}
			}
		}

		// Copies what Unity serializes: values, strings, engine objects, arrays and [Serializable] classes.
		static bool CopyValue(object v, Dictionary<Object, Object> map, out object result)
		{
			result = v;
			if (v == null || v is string || v.GetType().IsValueType)
				return true;
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
			{
				Object clone;
				if (map.TryGetValue(o, out clone))
					result = clone;
				return true;
			}
			Array a = v as Array;
			if (a != null)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; ++i)
				{
					object item;
					if (CopyValue(a.GetValue(i), map, out item))
						copy.SetValue(item, i);
				}
				result = copy;
				return true;
			}
			if (v.GetType().IsDefined(typeof(SerializableAttribute), false) && v.GetType().Assembly != typeof(object).Assembly)
			{
				result = Activator.CreateInstance(v.GetType(), true);
				CopyFields(v, result, map);
				return true;
			}
			return false;
		}
	}
}
