// Engine stand-in: UnityEngine.Events (UnityEvent with persistent calls that Instantiate copies, and runtime listeners).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public enum PersistentListenerMode { EventDefined = 0, Void = 1, Object = 2, Int = 3, Float = 4, String = 5, Bool = 6 }
	/// <summary>
	/// Unity's UnityEventCallState also has EditorAndRuntime (1) between these two values; this
	/// stub defines only Off and RuntimeOnly.
	/// </summary>
	public enum UnityEventCallState { Off = 0, RuntimeOnly = 2 }

	// The Inspector's static parameter of a persistent call.
	[Serializable]
	public class ArgumentCache
	{
		public Object m_ObjectArgument;
		public string m_ObjectArgumentAssemblyTypeName;
		public int m_IntArgument;
		public float m_FloatArgument;
		public string m_StringArgument;
		public bool m_BoolArgument;
	}

	// One Inspector-bound call: target, method name, mode and static argument. Serialized, so Instantiate copies it
	// with the target remapped into the copy. EventDefined here means "the event's own arguments when the method takes
	// them, else none" (the host does not know the signature in advance).
	[Serializable]
	public class PersistentCall
	{
		public Object m_Target;
		public string m_MethodName;
		public PersistentListenerMode m_Mode;
		public ArgumentCache m_Arguments = new ArgumentCache();
		public UnityEventCallState m_CallState = UnityEventCallState.RuntimeOnly;
	}

	public abstract class UnityEventBase
	{
		[SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
		[NonSerialized] List<Delegate> m_RuntimeCalls = new List<Delegate>();

		static readonly Dictionary<(Type, string, string), MethodInfo> s_Methods = new Dictionary<(Type, string, string), MethodInfo>();
		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// The parameter types of Invoke for this event.
		internal abstract Type[] Internal_ArgumentTypes { get; }

		// ---- Unity API ----
		public void RemoveAllListeners() { m_RuntimeCalls.Clear(); }
		public override string ToString() { return base.ToString() + " " + GetType().FullName; }

		// ---- host API: what the Inspector would have set ----
		public void AddPersistentListener(Object target, string methodName)
		{
			PersistentCall c = new PersistentCall { m_Target = target, m_MethodName = methodName, m_Mode = PersistentListenerMode.EventDefined };
			if (Resolve(c) == null) Debug.LogWarning("UnityEvent: no method " + methodName + " fitting " + GetType().Name + " on " + target);
			m_PersistentCalls.Add(c);
		}
		public void AddPersistentListener(Object target, string methodName, object argument)
		{
			PersistentCall c = new PersistentCall { m_Target = target, m_MethodName = methodName };
			ArgumentCache a = c.m_Arguments;
			if (argument is int) { c.m_Mode = PersistentListenerMode.Int; a.m_IntArgument = (int)argument; }
			else if (argument is float || argument is double) { c.m_Mode = PersistentListenerMode.Float; a.m_FloatArgument = Convert.ToSingle(argument); }
			else if (argument is string) { c.m_Mode = PersistentListenerMode.String; a.m_StringArgument = (string)argument; }
			else if (argument is bool) { c.m_Mode = PersistentListenerMode.Bool; a.m_BoolArgument = (bool)argument; }
			else if (argument == null || argument is Object)
			{
				c.m_Mode = PersistentListenerMode.Object;
				a.m_ObjectArgument = (Object)argument;
				a.m_ObjectArgumentAssemblyTypeName = argument != null ? argument.GetType().AssemblyQualifiedName : typeof(Object).AssemblyQualifiedName;
			}
			else throw new ArgumentException("A persistent listener's argument is an int, float, string, bool or Object, not " + argument.GetType());
			if (Resolve(c) == null) Debug.LogWarning("UnityEvent: no method " + methodName + "(" + argument + ") on " + target);
			m_PersistentCalls.Add(c);
		}

		// ---- runtime listeners ----
		protected void AddCall(Delegate call) { if (call != null) m_RuntimeCalls.Add(call); }
		protected void RemoveCall(Delegate call) { if (call != null) m_RuntimeCalls.RemoveAll(d => d.Equals(call)); }

		// Persistent calls on live targets first, then runtime listeners (a snapshot: listeners added meanwhile wait).
		protected void InvokeAll(object[] args)
		{
			PersistentCall[] persistent = m_PersistentCalls.ToArray();
			Delegate[] runtime = m_RuntimeCalls.ToArray();
			foreach (PersistentCall c in persistent)
			{
				if (c.m_CallState == UnityEventCallState.Off || !c.m_Target) continue;
				MethodInfo m = Resolve(c);
				if (m == null) continue;
				object[] callArgs;
				switch (c.m_Mode)
				{
					case PersistentListenerMode.Void: callArgs = null; break;
					case PersistentListenerMode.Int: callArgs = new object[] { c.m_Arguments.m_IntArgument }; break;
					case PersistentListenerMode.Float: callArgs = new object[] { c.m_Arguments.m_FloatArgument }; break;
					case PersistentListenerMode.String: callArgs = new object[] { c.m_Arguments.m_StringArgument }; break;
					case PersistentListenerMode.Bool: callArgs = new object[] { c.m_Arguments.m_BoolArgument }; break;
					case PersistentListenerMode.Object: callArgs = new object[] { c.m_Arguments.m_ObjectArgument ? c.m_Arguments.m_ObjectArgument : null }; break;
					default: callArgs = m.GetParameters().Length == 0 ? null : args; break;
				}
				Call(() => m.Invoke(c.m_Target, callArgs));
			}
			foreach (Delegate d in runtime)
			{
				Object owner = d.Target as Object;
				if (!ReferenceEquals(owner, null) && !owner) continue;
				Call(() => d.DynamicInvoke(args.Length == 0 ? null : args));
			}
		}

		// A listener's exception reaches the caller of Invoke unwrapped, as in Unity.
		static void Call(Action call)
		{
			try { call(); }
			catch (TargetInvocationException e) when (e.InnerException != null) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		// The method a persistent call names, by its mode; any visibility, base classes included.
		MethodInfo Resolve(PersistentCall c)
		{
			if (ReferenceEquals(c.m_Target, null) || string.IsNullOrEmpty(c.m_MethodName)) return null;
			Type t = c.m_Target.GetType();
			string sig;
			Type[] want;
			switch (c.m_Mode)
			{
				case PersistentListenerMode.Void: want = Type.EmptyTypes; break;
				case PersistentListenerMode.Int: want = new[] { typeof(int) }; break;
				case PersistentListenerMode.Float: want = new[] { typeof(float) }; break;
				case PersistentListenerMode.String: want = new[] { typeof(string) }; break;
				case PersistentListenerMode.Bool: want = new[] { typeof(bool) }; break;
				case PersistentListenerMode.Object: want = new[] { Type.GetType(c.m_Arguments.m_ObjectArgumentAssemblyTypeName ?? "", false) ?? typeof(Object) }; break;
				default: want = Internal_ArgumentTypes; break;
			}
			sig = c.m_Mode + ":" + string.Join(",", Array.ConvertAll(want, x => x.FullName));
			MethodInfo found;
			lock (s_Methods)
			{
				if (s_Methods.TryGetValue((t, c.m_MethodName, sig), out found)) return found;
				found = FindMethod(t, c.m_MethodName, want, c.m_Mode == PersistentListenerMode.Object);
				if (found == null && c.m_Mode == PersistentListenerMode.EventDefined && want.Length > 0) found = FindMethod(t, c.m_MethodName, Type.EmptyTypes, false);
				s_Methods[(t, c.m_MethodName, sig)] = found;
			}
			return found;
		}

		static MethodInfo FindMethod(Type type, string name, Type[] want, bool objectArg)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length != want.Length) continue;
					bool ok = true;
					for (int i = 0; i < ps.Length && ok; i++)
					{
						Type pt = ps[i].ParameterType;
						ok = objectArg ? typeof(Object).IsAssignableFrom(pt) && (pt.IsAssignableFrom(want[i]) || want[i] == typeof(Object)) : pt.IsAssignableFrom(want[i]);
					}
					if (ok) return m;
				}
			return null;
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		static readonly Type[] s_Args = Type.EmptyTypes;
		internal override Type[] Internal_ArgumentTypes { get { return s_Args; } }
		public void AddListener(UnityAction call) { AddCall(call); }
		public void RemoveListener(UnityAction call) { RemoveCall(call); }
		public void Invoke() { InvokeAll(Array.Empty<object>()); }
	}

	/// <summary>
	/// Unlike Unity's UnityEvent&lt;T0&gt;, this stub has no public AddListener or RemoveListener,
	/// so from outside only persistent listeners can be added to it.
	/// </summary>
	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		static readonly Type[] s_Args = { typeof(T0) };
		internal override Type[] Internal_ArgumentTypes { get { return s_Args; } }
		public void Invoke(T0 arg0) { InvokeAll(new object[] { arg0 }); }
	}
}
