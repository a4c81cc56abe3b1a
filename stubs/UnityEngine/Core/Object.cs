// Engine stand-in: UnityEngine.Object, the base of every engine object (see README.md).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextInstanceID;
		internal string m_Name = "";
		internal bool m_Destroyed;
		internal bool m_DestroyPending;
		internal int m_InstanceID = --s_NextInstanceID;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public int GetInstanceID() { return m_InstanceID; }

		public override int GetHashCode() { return m_InstanceID; }

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null && !(other is Object)) return false;
			return CompareBaseObjects(this, o);
		}

		public override string ToString() { return m_Destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

		static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }

		static bool CompareBaseObjects(Object a, Object b)
		{
			bool aNull = !IsAlive(a), bNull = !IsAlive(b);
			if (aNull && bNull) return true;
			if (aNull || bNull) return false;
			return ReferenceEquals(a, b);
		}

		public static implicit operator bool(Object exists) { return IsAlive(exists); }
		public static bool operator ==(Object x, Object y) { return CompareBaseObjects(x, y); }
		public static bool operator !=(Object x, Object y) { return !CompareBaseObjects(x, y); }

		// ---- instantiate ----
		public static Object Instantiate(Object original) { return Serialization.Instantiate(original, null, false, null, null); }
		public static Object Instantiate(Object original, Transform parent) { return Serialization.Instantiate(original, parent, false, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Serialization.Instantiate(original, null, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

		// ---- destroy ----
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!IsAlive(obj)) return;
			if (t > 0f) { Player.ScheduleDestroy(obj, Time.time + t); return; }
			Player.ScheduleDestroy(obj, -1f);
		}
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		/// <summary>
		/// allowDestroyingAssets is ignored, so assets are destroyed too. Unity refuses unless it
		/// is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (IsAlive(obj)) Player.DestroyNow(obj); }

		internal virtual void Internal_Destroy() { m_Destroyed = true; }

		// Assets (materials, textures, meshes, scriptable objects) are cloned member by member.
		internal virtual Object Internal_CloneAsset()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_InstanceID = --s_NextInstanceID;
			copy.m_DestroyPending = false;
			return copy;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			// A child object marks its whole root here, whereas Unity applies DontDestroyOnLoad
			// only to root objects and warns otherwise.
			if (go != null) Player.MarkDontDestroyOnLoad(go.transform.root.gameObject);
		}

		// ---- find ----
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Player.FindObjects(type)) return o;
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in Player.FindObjects(typeof(T))) list.Add((T)o);
			return list.ToArray();
		}
		public static Object[] FindObjectsOfType(Type type) { return new List<Object>(Player.FindObjects(type)).ToArray(); }
	}
}
