// Engine stand-in: the serializer's rules that scripts feel: Instantiate copies serialized fields (with
// references inside the copy remapped), and serialized strings, lists, arrays and [Serializable] classes are never null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Serialization
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> s_Serialized = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, FieldInfo[]> s_All = new Dictionary<Type, FieldInfo[]>();
		static readonly Assembly s_Engine = typeof(Object).Assembly;

		internal static bool IsTypeNamed(Type t, string name) { return t.Name == name || t.FullName == name; }

		// Engine components copy all their state; scripts and plain [Serializable] classes only serialized fields.
		static bool IsEngineType(Type t) { return t.Assembly == s_Engine && !typeof(MonoBehaviour).IsAssignableFrom(t) && !typeof(ScriptableObject).IsAssignableFrom(t); }

		static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] r;
			if (s_Serialized.TryGetValue(type, out r)) return r;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!IsSerializableType(f.FieldType, 0)) continue;
					list.Add(f);
				}
			r = list.ToArray();
			s_Serialized[type] = r;
			return r;
		}

		static FieldInfo[] AllFields(Type type)
		{
			FieldInfo[] r;
			if (s_All.TryGetValue(type, out r)) return r;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(Behaviour) || t == typeof(Transform)) continue;
				foreach (FieldInfo f in t.GetFields(Fields))
					if (!f.IsLiteral && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)) list.Add(f);
			}
			r = list.ToArray();
			s_All[type] = r;
			return r;
		}

		static bool IsSerializableType(Type t, int depth)
		{
			if (depth > 1 || t == typeof(object)) return false;
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer) return false;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), depth + 1);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0], depth + 1);
			if (t.IsGenericType) return false;
			if (t.IsValueType) return t.Assembly == s_Engine || t.IsSerializable;
			if (t.IsAbstract) return false;
			return t.IsSerializable || (t.Assembly == s_Engine && t.Namespace != null && t.Namespace.StartsWith("UnityEngine"));
		}

		// ---------------- null filling ----------------
		internal static void FillNulls(object obj) { FillNulls(obj, 0); }
		static void FillNulls(object obj, int depth)
		{
			// Nested serializable classes are filled only down to depth 7 here; Unity's serializer
			// goes down to a depth limit of 10.
			if (obj == null || depth > 7) return;
			Type type = obj.GetType();
			if (IsEngineType(type)) return;
			foreach (FieldInfo f in SerializedFields(type))
			{
				object v = f.GetValue(obj);
				Type ft = f.FieldType;
				if (v == null)
				{
					if (typeof(Object).IsAssignableFrom(ft)) continue;
					v = NewEmpty(ft);
					if (v == null) continue;
					f.SetValue(obj, v);
				}
				if (!ft.IsValueType && !typeof(Object).IsAssignableFrom(ft) && ft != typeof(string) && !(v is IList)) FillNulls(v, depth + 1);
			}
		}
		static object NewEmpty(Type ft)
		{
			if (ft == typeof(string)) return "";
			if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
			if (!ft.IsValueType && !ft.IsAbstract && (ft.IsSerializable || ft.Assembly == s_Engine))
			{
				try { return Activator.CreateInstance(ft, true); } catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(ft); }
			}
			return null;
		}

		// ---------------- instantiate ----------------
		internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? pos, Quaternion? rot)
		{
			if (ReferenceEquals(original, null) || !original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject;
			if (srcGo == null && original is Component) srcGo = ((Component)original).gameObject;
			if (srcGo == null)
			{
				Object a = original.Internal_CloneAsset();
				a.name = original.name + "(Clone)";
				return a;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<(Component src, Component dst)> pairs = new List<(Component, Component)>();
			GameObject clone;
			Player.s_Suspended++;
			try
			{
				clone = CloneTree(srcGo, null, map, pairs);
				foreach (var p in pairs) CopyComponent(p.src, p.dst, map);
				foreach (var p in pairs) if (!IsEngineType(p.dst.GetType())) FillNulls(p.dst);
				clone.m_Name = srcGo.m_Name + "(Clone)";
				Transform t = clone.transform, s = srcGo.transform;
				if (pos.HasValue)
				{
					t.position = pos.Value; t.rotation = rot.Value;
					if (parent != null) t.SetParent(parent, true);
				}
				else if (parent != null)
				{
					if (worldSpace) { t.position = s.position; t.rotation = s.rotation; t.SetParent(parent, true); }
					else t.SetParent(parent, false);
				}
				else if (s.m_Parent != null) { t.position = s.position; t.rotation = s.rotation; t.localScale = s.lossyScale; }
			}
			finally { Player.s_Suspended--; }
			foreach (var p in pairs) Player.ComponentRegistered(p.dst);
			if (Player.s_Suspended == 0 && clone.activeInHierarchy) Player.Activated(clone);
			object result;
			return map.TryGetValue(original, out result) ? (Object)result : clone;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			GameObject go = src.m_Transform is RectTransform ? new GameObject(src.m_Name, typeof(RectTransform)) : new GameObject(src.m_Name);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.m_Layer = src.m_Layer;
			go.m_Tag = src.m_Tag;
			go.isStatic = src.isStatic;
			map[src] = go;
			map[src.m_Transform] = go.m_Transform;
			if (parent != null) go.m_Transform.SetParent(parent, false);
			Transform st = src.m_Transform, dt = go.m_Transform;
			dt.m_LocalPosition = st.m_LocalPosition; dt.m_LocalRotation = st.m_LocalRotation; dt.m_LocalScale = st.m_LocalScale;
			if (st is RectTransform) pairs.Add((st, dt));
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_GameObject = go;
				go.m_Components.Add(n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform child in src.m_Transform.m_Children) if (!child.m_Destroyed) CloneTree(child.m_GameObject, dt, map, pairs);
			return go;
		}

		static void CopyComponent(Component src, Component dst, Dictionary<object, object> map)
		{
			Type type = src.GetType();
			bool engine = IsEngineType(type);
			foreach (FieldInfo f in engine ? AllFields(type) : SerializedFields(type))
			{
				if (engine && f.IsInitOnly && !f.FieldType.IsGenericType) continue;
				object v = CopyValue(f.GetValue(src), map, 0, engine);
				if (f.IsInitOnly)
				{
					// read-only collections of engine components: refill in place
					IList dl = f.GetValue(dst) as IList, sl = v as IList;
					if (dl != null && sl != null && !dl.IsFixedSize) { dl.Clear(); foreach (object e in sl) dl.Add(e); }
					continue;
				}
				f.SetValue(dst, v);
			}
			if (src is Behaviour) ((Behaviour)dst).m_Enabled = ((Behaviour)src).m_Enabled;
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth, bool engine)
		{
			if (v == null) return null;
			if (v is Object)
			{
				object m;
				return map.TryGetValue(v, out m) ? m : v;
			}
			// The copy takes the value's runtime type, so a derived instance keeps its data; Unity
			// serializes a plain class as the field's declared type and drops the derived part.
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
			if (v is Delegate) return null;
			if (depth > 8) return v;
			if (t.IsArray)
			{
				Array a = (Array)v;
				if (a.Rank != 1) return engine ? v : null;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1, engine), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(CopyValue(e, map, depth + 1, engine));
				return n;
			}
			bool engineClass = t.Assembly == s_Engine;
			if (t.IsSerializable || engineClass && !engine)
			{
				object n;
				try { n = Activator.CreateInstance(t, true); } catch (MissingMethodException) { n = RuntimeHelpers.GetUninitializedObject(t); }
				foreach (FieldInfo f in engineClass ? AllFields(t) : SerializedFields(t))
				{
					if (f.IsInitOnly) continue;
					f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1, engineClass));
				}
				return n;
			}
			return v;
		}
	}
}
