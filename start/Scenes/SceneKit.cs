// The start's one helper for scene building: objects, components and the null references that a scene would have set.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Start
{
	public static class SceneKit
	{
		/// <summary>A new object under the parent, with these components.</summary>
		public static GameObject Make(string name, Transform parent, params Type[] components)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		/// <summary>A new object under the parent carrying one component, returned.</summary>
		public static T Make<T>(string name, Transform parent) where T : Component
		{
			return Make(name, parent, typeof(T)).GetComponent<T>();
		}

		/// <summary>
		/// Gives each null serialized object reference of the component a new child named after the field, carrying a
		/// component of the field's type (a GameObject field gets the child itself), or a blank asset of the field's type.
		/// Fields named in skip stay null. Returns the component.
		/// </summary>
		public static T Fill<T>(T c, params string[] skip) where T : Component
		{
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || Array.IndexOf(skip, f.Name) >= 0) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)) continue;
					if ((UnityEngine.Object)f.GetValue(c) != null) continue;
					UnityEngine.Object v = NewReference(f.FieldType, f.Name, c.transform);
					if (v != null) f.SetValue(c, v);
				}
			return c;
		}

		static UnityEngine.Object NewReference(Type type, string name, Transform parent)
		{
			if (type == typeof(GameObject)) return Make(name, parent);
			if (type == typeof(Transform)) return Make(name, parent).transform;
			if (type == typeof(RectTransform)) return Make(name, parent, typeof(RectTransform)).transform;
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) return null;
				return Make(name, parent, type).GetComponent(type);
			}
			if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract) return ScriptableObject.CreateInstance(type);
			return Resources.Load(name, type);
		}

		/// <summary>Sets a field (any visibility) of a component by name.</summary>
		public static void Set(object target, string field, object value)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(target, value); return; }
			}
			throw new MissingFieldException(target.GetType().Name, field);
		}

		/// <summary>Reads a field (any visibility) of a component by name.</summary>
		public static object Get(object target, string field)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (f != null) return f.GetValue(target);
			}
			throw new MissingFieldException(target.GetType().Name, field);
		}
	}
}
