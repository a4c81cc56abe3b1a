// Engine stand-in: yield instructions and the coroutine scheduler.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
		// A custom instruction that waits on the network or a clock keeps `wait` going.
		internal virtual bool Internal_IsTimedOrNetwork { get { return false; } }
	}
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float m_Until;
		public float waitTime { get; set; }
		public WaitForSecondsRealtime(float time) { waitTime = time; m_Until = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < m_Until; } }
		internal override bool Internal_IsTimedOrNetwork { get { return true; } }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal volatile bool m_IsDone;
		public bool isDone { get { return m_IsDone; } }
		public event Action<AsyncOperation> completed;
		internal void Internal_Complete()
		{
			m_IsDone = true;
			Action<AsyncOperation> c = completed;
			if (c != null) c(this);
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly string m_MethodName;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal readonly IEnumerator m_Root;
		internal object m_Waiting;       // what the coroutine waits on
		internal float m_WaitUntil;      // game time for WaitForSeconds
		internal int m_WaitFrame;        // frame of a plain yield
		internal bool m_Done;
		internal Coroutine(MonoBehaviour owner, IEnumerator root, string methodName) { m_Owner = owner; m_Root = root; m_MethodName = methodName; m_Stack.Push(root); }
	}

	internal static class Coroutines
	{
		internal static readonly List<Coroutine> s_Running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine(owner, routine, methodName);
			s_Running.Add(c);
			Step(c);
			return c;
		}

		static void Finish(Coroutine c) { c.m_Done = true; c.m_Stack.Clear(); s_Running.Remove(c); }

		// Runs the coroutine until it yields something to wait on, or ends.
		internal static void Step(Coroutine c)
		{
			c.m_Waiting = null;
			while (!c.m_Done)
			{
				if (c.m_Stack.Count == 0) { Finish(c); return; }
				IEnumerator top = c.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(c); return; }
				if (c.m_Done) return;   // the step stopped its own coroutine (its object was deactivated or destroyed)
				if (!more) { c.m_Stack.Pop(); continue; }
				object y = top.Current;
				if (y is CustomYieldInstruction) { if (((CustomYieldInstruction)y).keepWaiting) { c.m_Waiting = y; return; } continue; }
				if (y is IEnumerator) { c.m_Stack.Push((IEnumerator)y); continue; }
				if (y is Coroutine) { if (((Coroutine)y).m_Done) continue; c.m_Waiting = y; return; }
				if (y is AsyncOperation) { if (((AsyncOperation)y).isDone) continue; c.m_Waiting = y; return; }
				if (y is WaitForSeconds) { c.m_Waiting = y; c.m_WaitUntil = Time.time + ((WaitForSeconds)y).m_Seconds; return; }
				c.m_Waiting = y ?? Frame; c.m_WaitFrame = Time.frameCount;
				return;
			}
		}
		static readonly object Frame = new object();

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.m_Waiting;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSeconds) return Time.time >= c.m_WaitUntil - 1e-5f;
			if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
			if (w is Coroutine) return ((Coroutine)w).m_Done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return Time.frameCount > c.m_WaitFrame;
		}

		static bool OwnerAlive(Coroutine c) { return c.m_Owner != null && !c.m_Owner.m_Destroyed && c.m_Owner.m_GameObject != null && c.m_Owner.m_GameObject.activeInHierarchy; }

		// Resumes every coroutine whose wait is over (after Update, or at the end of the frame).
		internal static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in s_Running.ToArray())
			{
				if (c.m_Done) continue;
				if (!OwnerAlive(c)) { Finish(c); continue; }
				if (Ready(c, endOfFrame)) Step(c);
			}
		}

		// True while a coroutine waits on a web request, a scene load or a clock.
		internal static bool AnyWaitingOnTimeOrNetwork()
		{
			foreach (Coroutine c in s_Running)
			{
				if (c.m_Done || !OwnerAlive(c)) continue;
				object w = c.m_Waiting;
				if (w is WaitForSeconds || w is AsyncOperation) return true;
				if (w is Coroutine && ((Coroutine)w).m_Done) return true;   // resumes next frame, maybe into a new request
				if (w is CustomYieldInstruction && ((CustomYieldInstruction)w).Internal_IsTimedOrNetwork) return true;
			}
			return false;
		}

		// True while a coroutine waits on a web request or a scene load (not on a clock).
		internal static bool AnyWaitingOnNetwork()
		{
			foreach (Coroutine c in s_Running)
			{
				if (c.m_Done || !OwnerAlive(c)) continue;
				object w = c.m_Waiting;
				if (w is AsyncOperation && !((AsyncOperation)w).isDone) return true;
				if (w is CustomYieldInstruction && !(w is WaitForSecondsRealtime) && ((CustomYieldInstruction)w).Internal_IsTimedOrNetwork) return true;
			}
			return false;
		}

		internal static void Stop(MonoBehaviour owner, object routine)
		{
			foreach (Coroutine c in s_Running.ToArray())
			{
				if (c.m_Owner != owner) continue;
				if (routine is Coroutine ? c == routine : routine is string ? c.m_MethodName == (string)routine : c.m_Root == routine) Finish(c);
			}
		}
		internal static void StopAll(MonoBehaviour owner) { foreach (Coroutine c in s_Running.ToArray()) if (c.m_Owner == owner) Finish(c); }
	}
}
