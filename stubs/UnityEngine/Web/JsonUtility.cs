// Engine stand-in: JsonUtility with Unity's serializer rules: fields only (public or [SerializeField], not static,
// readonly or [NonSerialized]) of serializable types (primitives, enums as numbers, strings, engine structs,
// [Serializable] classes and structs, List<T> and T[] of those); keys are
// case-sensitive; missing keys and values of another JSON kind leave the field as it was; unknown keys are ignored;
// a null class, list or array field is given an empty one; nesting stops at depth 10.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Only reading is provided here: unlike Unity's JsonUtility, this stub has no ToJson and no
	/// FromJsonOverwrite.
	/// </summary>
	public static class JsonUtility
	{
		const int MaxDepth = 10;
		const BindingFlags DeclaredFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
		static readonly Assembly s_Engine = typeof(Object).Assembly;

		// ---------------- public API ----------------

		public static T FromJson<T>(string json)
		{
			object o = FromJson(json, typeof(T));
			return o == null ? default(T) : (T)o;
		}

		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			if (type == null) throw new ArgumentNullException("type");
			if (type.IsAbstract || type.IsSubclassOf(typeof(Object))) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
			using (JsonDocument doc = Parse(json))
			{
				object obj = Create(type);
				ReadObject(doc.RootElement, obj, type, 0);
				return obj;
			}
		}

		// ---------------- fields ----------------
		static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] r;
			lock (s_Fields)
				if (s_Fields.TryGetValue(type, out r)) return r;
			List<Type> chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType) && t != typeof(Object) && t != typeof(Component)
				&& t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType) chain.Insert(0, t);
			bool engineStruct = type.IsValueType && type.Assembly == s_Engine;
			List<FieldInfo> list = new List<FieldInfo>();
			foreach (Type t in chain)
				foreach (FieldInfo f in t.GetFields(DeclaredFields))
				{
					if (f.IsLiteral || f.IsNotSerialized) continue;
					if (!engineStruct && (f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))) continue;
					if (f.GetCustomAttribute<CompilerGeneratedAttribute>() != null) continue;
					if (!IsSerializable(f.FieldType, true)) continue;
					list.Add(f);
				}
			r = list.ToArray();
			lock (s_Fields) s_Fields[type] = r;
			return r;
		}

		static bool IsSerializable(Type t, bool allowCollection)
		{
			if (t.IsPrimitive) return t != typeof(IntPtr) && t != typeof(UIntPtr);
			if (t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return allowCollection && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), false);
			if (IsList(t)) return allowCollection && IsSerializable(t.GetGenericArguments()[0], false);
			if (t.IsInterface || t.IsPointer || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.Assembly == typeof(object).Assembly) return false;
			if (t.IsValueType) return t.Assembly == s_Engine || t.IsSerializable;
			return t.IsSerializable;
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		static object Create(Type t)
		{
			if (t.IsValueType) return Activator.CreateInstance(t);
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		static object NewEmpty(Type t)
		{
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (IsList(t)) return Activator.CreateInstance(t);
			return Create(t);
		}

		static bool IsComposite(Type t) { return t != typeof(string) && !t.IsPrimitive && !t.IsEnum && !typeof(Object).IsAssignableFrom(t); }

		// ---------------- reading ----------------
		static JsonDocument Parse(string json)
		{
			JsonDocument doc;
			try { doc = JsonDocument.Parse(json, new JsonDocumentOptions { MaxDepth = 256 }); }
			catch (JsonException) { throw new ArgumentException("JSON parse error: Invalid value."); }
			if (doc.RootElement.ValueKind != JsonValueKind.Object) { doc.Dispose(); throw new ArgumentException("JSON must represent an object type."); }
			return doc;
		}

		static void ReadObject(JsonElement e, object target, Type type, int depth)
		{
			foreach (FieldInfo f in Fields(type))
			{
				Type ft = f.FieldType;
				bool composite = IsComposite(ft);
				if (composite && depth >= MaxDepth) continue;
				object current = f.GetValue(target);
				JsonElement v;
				object value;
				if (e.TryGetProperty(f.Name, out v) && TryRead(v, ft, current, depth, out value)) f.SetValue(target, value);
				else if (composite && current == null && !ft.IsValueType) f.SetValue(target, FillEmpty(NewEmpty(ft), ft, depth + 1));
			}
		}

		// A new nested class gets its own null class/list/array fields filled too.
		static object FillEmpty(object obj, Type type, int depth)
		{
			if (obj == null || obj is IList || depth >= MaxDepth) return obj;
			foreach (FieldInfo f in Fields(type))
				if (IsComposite(f.FieldType) && !f.FieldType.IsValueType && f.GetValue(obj) == null) f.SetValue(obj, FillEmpty(NewEmpty(f.FieldType), f.FieldType, depth + 1));
			return obj;
		}

		static bool TryRead(JsonElement e, Type t, object current, int depth, out object value)
		{
			value = null;
			JsonValueKind k = e.ValueKind;
			if (t == typeof(string)) { if (k != JsonValueKind.String) return false; value = e.GetString(); return true; }
			if (t == typeof(bool)) { if (k != JsonValueKind.True && k != JsonValueKind.False) return false; value = k == JsonValueKind.True; return true; }
			if (t.IsPrimitive || t.IsEnum)
			{
				if (k != JsonValueKind.Number) return false;
				value = ReadNumber(e, t);
				return true;
			}
			if (typeof(Object).IsAssignableFrom(t)) return false;   // references are not resolved outside the Editor
			if (t.IsArray || IsList(t))
			{
				if (k != JsonValueKind.Array) return false;
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				IList items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
				foreach (JsonElement item in e.EnumerateArray())
				{
					object iv;
					if (!TryRead(item, et, null, depth, out iv))
						iv = IsComposite(et) ? (et.IsValueType ? Create(et) : FillEmpty(NewEmpty(et), et, depth + 1)) : (et.IsValueType ? Activator.CreateInstance(et) : et == typeof(string) ? "" : null);
					items.Add(iv);
				}
				if (IsList(t)) { value = items; return true; }
				Array a = Array.CreateInstance(et, items.Count);
				items.CopyTo(a, 0);
				value = a;
				return true;
			}
			if (k != JsonValueKind.Object) return false;
			object obj = current ?? Create(t);
			ReadObject(e, obj, t, depth + 1);
			value = obj;
			return true;
		}

		static object ReadNumber(JsonElement e, Type t)
		{
			Type u = t.IsEnum ? Enum.GetUnderlyingType(t) : t;
			long l; ulong ul;
			if (!e.TryGetInt64(out l)) l = e.TryGetUInt64(out ul) ? unchecked((long)ul) : (long)e.GetDouble();
			object r;
			if (u == typeof(float)) r = (float)e.GetDouble();
			else if (u == typeof(double)) r = e.GetDouble();
			else if (u == typeof(ulong)) r = e.TryGetUInt64(out ul) ? ul : unchecked((ulong)l);
			else if (u == typeof(long)) r = l;
			else if (u == typeof(int)) r = unchecked((int)l);
			else if (u == typeof(uint)) r = unchecked((uint)l);
			else if (u == typeof(short)) r = unchecked((short)l);
			else if (u == typeof(ushort)) r = unchecked((ushort)l);
			else if (u == typeof(byte)) r = unchecked((byte)l);
			else if (u == typeof(sbyte)) r = unchecked((sbyte)l);
			else r = unchecked((char)l);
			return t.IsEnum ? Enum.ToObject(t, r) : r;
		}
	}
}
