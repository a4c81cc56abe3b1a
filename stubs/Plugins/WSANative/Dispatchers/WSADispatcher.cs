// Stand-in of WSANative's (CI) WSADispatcher, the part of its dispatcher that src/CI/WSANative lacks: the members src/ calls, written from those callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CI.WSANative.Dispatchers.Core
{
	// Runs queued actions on the main thread: Enqueue may be called from any thread, and the
	// actions run, in order, in this component's next Update. WSANativeDispatcher.Initialise
	// puts it on an object of its own.
	public class WSADispatcher : MonoBehaviour
	{
		readonly Queue<Action> m_Actions = new Queue<Action>();

		public void Enqueue(Action action)
		{
			if (action == null)
				return;
			lock (m_Actions)
				m_Actions.Enqueue(action);
		}

		void Update()
		{
			while (true)
			{
				Action next;
				lock (m_Actions)
				{
					if (m_Actions.Count == 0)
						return;
					next = m_Actions.Dequeue();
				}
				next();
			}
		}
	}
}
