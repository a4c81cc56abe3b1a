// Engine stand-in: legacy animation: Animation (a component that plays its AnimationClips by name, with
// AnimationState time/speed/wrap mode), AnimationClip (curves bound to properties, sampled onto the object),
// AnimationCurve and Keyframe. Playing states advance each frame by Time.deltaTime * speed; the frame loop
// calls Animation.Internal_Update after Update, so a clip's curves move the object in game
// time and a clip of WrapMode Once/Default stops (and rewinds) when its length has passed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Curves, clips and the legacy Animation component run entirely on the CPU. Each enabled
	/// AnimationState advances in Internal_Update. Its clip then writes each curve's value onto a
	/// component member, found by reflection through AnimatedProperty under Unity's binding names.
	/// </summary>
	public enum WrapMode { Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	[Serializable]
	public struct Keyframe
	{
		float m_Time, m_Value, m_InTangent, m_OutTangent;
		public Keyframe(float time, float value) { m_Time = time; m_Value = value; m_InTangent = 0f; m_OutTangent = 0f; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { m_Time = time; m_Value = value; m_InTangent = inTangent; m_OutTangent = outTangent; }
		public float time { get { return m_Time; } set { m_Time = value; } }
		public float value { get { return m_Value; } set { m_Value = value; } }
		public float inTangent { get { return m_InTangent; } set { m_InTangent = value; } }
		public float outTangent { get { return m_OutTangent; } set { m_OutTangent = value; } }
	}

	[Serializable]
	public class AnimationCurve
	{
		List<Keyframe> m_Keys = new List<Keyframe>();
		WrapMode m_PreWrapMode = WrapMode.ClampForever, m_PostWrapMode = WrapMode.ClampForever;

		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys
		{
			get { return m_Keys.ToArray(); }
			set { m_Keys = new List<Keyframe>(value ?? new Keyframe[0]); m_Keys.Sort((a, b) => a.time.CompareTo(b.time)); }
		}
		public Keyframe this[int index] { get { return m_Keys[index]; } }
		public int length { get { return m_Keys.Count; } }
		public WrapMode preWrapMode { get { return m_PreWrapMode; } set { m_PreWrapMode = value; } }
		public WrapMode postWrapMode { get { return m_PostWrapMode; } set { m_PostWrapMode = value; } }

		// Hermite interpolation between keys by their tangents, as Unity evaluates curves.
		public float Evaluate(float time)
		{
			int n = m_Keys.Count;
			if (n == 0) return 0f;
			if (n == 1) return m_Keys[0].value;
			float first = m_Keys[0].time, last = m_Keys[n - 1].time, span = last - first;
			if (time < first) time = Wrap(time, first, span, m_PreWrapMode);
			else if (time > last) time = Wrap(time, first, span, m_PostWrapMode);
			int i = 0;
			while (i < n - 2 && time > m_Keys[i + 1].time) i++;
			Keyframe k0 = m_Keys[i], k1 = m_Keys[i + 1];
			float dt = k1.time - k0.time;
			if (dt <= 0f) return k1.value;
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return time >= k1.time ? k1.value : k0.value;
			float s = Mathf.Clamp01((time - k0.time) / dt), s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * dt * k0.outTangent + (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * dt * k1.inTangent;
		}
		static float Wrap(float time, float first, float span, WrapMode mode)
		{
			if (span <= 0f) return first;
			if (mode == WrapMode.Loop) return first + Mathf.Repeat(time - first, span);
			if (mode == WrapMode.PingPong) return first + Mathf.PingPong(time - first, span);
			return Mathf.Clamp(time, first, first + span);
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			if (timeStart == timeEnd) return new AnimationCurve(new Keyframe(timeStart, valueStart));
			float t = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, t), new Keyframe(timeEnd, valueEnd, t, 0f));
		}
	}

	public sealed class AnimationClip : Object
	{
		sealed class Binding { public string path; public Type type; public string property; public AnimationCurve curve; }
		List<Binding> m_Bindings = new List<Binding>();
		float m_MinLength;

		public AnimationClip() { }

		/// <summary>Host helper: a clip of the given length without curves (a clip that only takes time).</summary>
		public static AnimationClip Host_Create(string name, float length) { return new AnimationClip { name = name, m_MinLength = Mathf.Max(0f, length) }; }

		public WrapMode wrapMode { get; set; }
		public float length
		{
			get
			{
				float len = m_MinLength;
				foreach (Binding b in m_Bindings) if (b.curve.length > 0) len = Mathf.Max(len, b.curve[b.curve.length - 1].time);
				return len;
			}
		}

		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			m_Bindings.RemoveAll(b => b.path == (relativePath ?? "") && b.type == type && b.property == propertyName);
			if (curve != null) m_Bindings.Add(new Binding { path = relativePath ?? "", type = type, property = propertyName, curve = curve });
		}

		// Writes the value of every curve at the time onto the object's (or its child's) component property.
		public void SampleAnimation(GameObject go, float time)
		{
			if (go == null) return;
			foreach (Binding b in m_Bindings.ToArray())
			{
				Transform t = string.IsNullOrEmpty(b.path) ? go.transform : go.transform.Find(b.path);
				if (t == null) continue;
				AnimatedProperty.Set(t, b.type, b.property, b.curve.Evaluate(time));
			}
		}

		internal override Object Internal_CloneAsset()
		{
			AnimationClip c = (AnimationClip)base.Internal_CloneAsset();
			c.m_Bindings = new List<Binding>();
			foreach (Binding b in m_Bindings) c.m_Bindings.Add(new Binding { path = b.path, type = b.type, property = b.property, curve = new AnimationCurve(b.curve.keys) { preWrapMode = b.curve.preWrapMode, postWrapMode = b.curve.postWrapMode } });
			return c;
		}
	}

	// Sets an animated float on a component by Unity's binding name ("m_LocalPosition.x", "localScale.y", "m_Color.a", "m_Enabled").
	internal static class AnimatedProperty
	{
		static readonly Dictionary<(Type, string), (Func<object, object> get, Action<object, object> set, Type type)> s_Cache = new Dictionary<(Type, string), (Func<object, object>, Action<object, object>, Type)>();

		internal static void Set(Transform t, Type type, string property, float v)
		{
			if (type == typeof(GameObject))
			{
				if (property == "m_IsActive" || property == "activeSelf") t.gameObject.SetActive(v > 0.5f);
				return;
			}
			Component c = type == null || type.IsAssignableFrom(t.GetType()) ? t : t.GetComponent(type);
			if (c == null || string.IsNullOrEmpty(property)) return;
			int dot = property.IndexOf('.');
			string member = Alias(dot < 0 ? property : property.Substring(0, dot)), sub = dot < 0 ? null : property.Substring(dot + 1);
			var acc = Find(c.GetType(), member);
			if (acc.type == null) return;
			object cur = acc.get(c), next = With(cur, acc.type, sub, v);
			if (next != null) acc.set(c, next);
		}

		static string Alias(string m)
		{
			switch (m)
			{
				case "localEulerAnglesRaw": case "localEulerAnglesBaked": case "localEulerAnglesHint": case "m_LocalEulerAngles": case "m_LocalEulerAnglesHint": return "localEulerAngles";
			}
			if (m.StartsWith("m_", StringComparison.Ordinal) && m.Length > 2) return char.ToLowerInvariant(m[2]) + m.Substring(3);
			return m;
		}

		static (Func<object, object> get, Action<object, object> set, Type type) Find(Type t, string member)
		{
			var key = (t, member);
			if (s_Cache.TryGetValue(key, out var acc)) return acc;
			const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			PropertyInfo p = null;
			for (Type x = t; x != null && p == null; x = x.BaseType) p = x.GetProperty(member, F | BindingFlags.DeclaredOnly);
			if (p != null && p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0) acc = (o => p.GetValue(o), (o, v) => p.SetValue(o, v), p.PropertyType);
			else
			{
				FieldInfo f = null;
				for (Type x = t; x != null && f == null; x = x.BaseType) f = x.GetField(member, F | BindingFlags.DeclaredOnly);
				acc = f != null ? (o => f.GetValue(o), (o, v) => f.SetValue(o, v), f.FieldType) : (null, null, null);
			}
			s_Cache[key] = acc;
			return acc;
		}

		static object With(object cur, Type type, string sub, float v)
		{
			if (type == typeof(float)) return v;
			if (type == typeof(int)) return (int)Math.Round(v);
			if (type == typeof(bool)) return v > 0.5f;
			if (type == typeof(Vector2)) { Vector2 q = (Vector2)cur; if (sub == "x") q.x = v; else if (sub == "y") q.y = v; else return null; return q; }
			if (type == typeof(Vector3)) { Vector3 q = (Vector3)cur; if (sub == "x") q.x = v; else if (sub == "y") q.y = v; else if (sub == "z") q.z = v; else return null; return q; }
			if (type == typeof(Vector4)) { Vector4 q = (Vector4)cur; if (sub == "x") q.x = v; else if (sub == "y") q.y = v; else if (sub == "z") q.z = v; else if (sub == "w") q.w = v; else return null; return q; }
			if (type == typeof(Quaternion)) { Quaternion q = (Quaternion)cur; if (sub == "x") q.x = v; else if (sub == "y") q.y = v; else if (sub == "z") q.z = v; else if (sub == "w") q.w = v; else return null; return q; }
			if (type == typeof(Color)) { Color q = (Color)cur; if (sub == "r") q.r = v; else if (sub == "g") q.g = v; else if (sub == "b") q.b = v; else if (sub == "a") q.a = v; else return null; return q; }
			return null;
		}
	}

	public sealed class AnimationState
	{
		internal Animation m_Owner;
		AnimationClip m_Clip;
		string m_Name;

		internal AnimationState(Animation owner, AnimationClip clip, string name, WrapMode wrap)
		{
			m_Owner = owner; m_Clip = clip; m_Name = name; wrapMode = wrap;
		}

		public bool enabled { get; set; }
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public int layer { get; set; }
		public AnimationClip clip { get { return m_Clip; } }
		public string name { get { return m_Name; } set { m_Name = value; } }
		public float length { get { return m_Clip != null ? m_Clip.length : 0f; } }

		// The time at which the clip is sampled, after the wrap mode.
		internal float SampleTime
		{
			get
			{
				float l = length;
				switch (wrapMode)
				{
					case WrapMode.Loop: return l > 0f ? Mathf.Repeat(time, l) : 0f;
					case WrapMode.PingPong: return l > 0f ? Mathf.PingPong(time, l) : 0f;
					default: return Mathf.Clamp(time, 0f, l);
				}
			}
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		AnimationClip m_Animation;
		List<AnimationClip> m_Animations = new List<AnimationClip>();
		WrapMode m_WrapMode;
		bool m_PlayAutomatically = true;
		[NonSerialized] List<AnimationState> m_States;

		static readonly List<Animation> s_Live = new List<Animation>();

		public AnimationClip clip { get { return m_Animation; } set { m_Animation = value; if (value != null && m_States != null && Find(value.name) == null) AddState(value, value.name); } }
		public bool playAutomatically { get { return m_PlayAutomatically; } set { m_PlayAutomatically = value; } }
		public AnimationState this[string name] { get { return Find(name); } }

		List<AnimationState> States
		{
			get
			{
				if (m_States != null) return m_States;
				m_States = new List<AnimationState>();
				foreach (AnimationClip c in m_Animations) if (c != null && FindIn(c.name) == null) AddState(c, c.name);
				if (m_Animation != null && FindIn(m_Animation.name) == null) AddState(m_Animation, m_Animation.name);
				return m_States;
			}
		}
		AnimationState FindIn(string name) { foreach (AnimationState s in m_States) if (s.name == name) return s; return null; }
		AnimationState Find(string name) { foreach (AnimationState s in States) if (s.name == name) return s; return null; }
		AnimationState AddState(AnimationClip c, string name)
		{
			AnimationState s = new AnimationState(this, c, name, c.wrapMode != WrapMode.Default ? c.wrapMode : m_WrapMode);
			m_States.Add(s);
			return s;
		}

		// ---- clips ----
		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) throw new NullReferenceException("The clip to add is null.");
			AnimationClip c = clip;
			if (newName != clip.name) { c = (AnimationClip)clip.Internal_CloneAsset(); c.name = newName; }
			RemoveClip(newName);
			m_Animations.Add(c);
			if (m_States != null) AddState(c, newName);
		}
		public void RemoveClip(string clipName)
		{
			m_Animations.RemoveAll(c => c != null && c.name == clipName);
			if (m_States != null) m_States.RemoveAll(s => s.name == clipName);
		}
		public AnimationClip GetClip(string name) { AnimationState s = Find(name); return s != null ? s.clip : null; }
		public IEnumerator GetEnumerator() { return States.ToArray().GetEnumerator(); }

		// ---- playback ----
		public bool Play() { return Play(PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode)
		{
			if (m_Animation == null) return false;
			return Play(m_Animation.name, mode);
		}
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = Find(animation);
			if (s == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!\nPlease attach an animation clip with the name '" + animation + "' or call this function only for existing animations.");
				return false;
			}
			foreach (AnimationState o in States)
				if (o != s && o.enabled && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.time = 0f; }
			s.enabled = true;
			s.weight = 1f;
			return true;
		}

		// ---- engine hooks ----
		internal override void Internal_OnEnable()
		{
			if (!s_Live.Contains(this)) s_Live.Add(this);
			if (m_PlayAutomatically && m_Animation != null) Play();
		}
		internal override void Internal_OnDisable() { s_Live.Remove(this); }
		internal override void Internal_OnDestroy() { s_Live.Remove(this); }

		internal static void Internal_Update(float dt)
		{
			foreach (Animation a in s_Live.ToArray())
				if (!a.m_Destroyed && a.isActiveAndEnabled) a.Step(dt);
		}

		void Step(float dt)
		{
			foreach (AnimationState s in States.ToArray())
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				float len = s.length;
				bool finished = false;
				if (s.wrapMode != WrapMode.Loop && s.wrapMode != WrapMode.PingPong && s.wrapMode != WrapMode.ClampForever)
					finished = s.speed >= 0f ? s.time >= len : s.time <= 0f;
				// Every enabled state writes its curve values in full, in list order. A later
				// state therefore overwrites an earlier one on the same property, and weight and
				// layer play no part in the result. Unity blends the states that animate the same
				// property by their weights.
				if (s.clip != null) s.clip.SampleAnimation(gameObject, s.SampleTime);
				if (finished) { s.enabled = false; s.time = 0f; }
			}
		}
	}
}
