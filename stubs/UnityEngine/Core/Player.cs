// Engine stand-in: the player loop that the host program (start/) drives. Keeps the scenes, the live objects,
// the lifecycle (Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy), Invoke and Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Player
	{
		internal const int DontDestroyOnLoadHandle = -1;

		class SceneEntry { public int index; public string name; public Action build; }
		static readonly List<SceneEntry> s_Scenes = new List<SceneEntry>();
		static SceneEntry s_Active;
		static int s_SceneHandle;
		internal static int s_Suspended;                // while > 0 (a scene is being built), the lifecycle waits
		static readonly List<GameObject> s_Roots = new List<GameObject>();
		static readonly List<GameObject> s_All = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<(Object obj, float time)> s_DestroyQueue = new List<(Object, float)>();
		class InvokeEntry { public MonoBehaviour owner; public string method; public float time; public float repeat; }
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static (SceneEntry scene, AsyncOperation op)? s_PendingLoad;
		public static bool QuitRequested { get; internal set; }
		/// <summary>Game time of one frame.</summary>
		public static float FrameTime = 1f / 30f;

		// ---------------- host API ----------------
		public static void RegisterScene(int buildIndex, string name, Action build) { s_Scenes.Add(new SceneEntry { index = buildIndex, name = name, build = build }); }

		/// <summary>Marks a built hierarchy as a prefab asset: out of every scene, no lifecycle; Instantiate copies it.</summary>
		public static GameObject MakeAsset(GameObject go)
		{
			if (go.transform.m_Parent == null) s_Roots.Remove(go);
			MarkAsset(go);
			return go;
		}
		static void MarkAsset(GameObject go)
		{
			go.m_IsAsset = true;
			s_All.Remove(go);
			foreach (Component c in go.m_Components) if (c is MonoBehaviour) s_Behaviours.Remove((MonoBehaviour)c);
			foreach (Transform t in go.transform.m_Children) MarkAsset(t.m_GameObject);
		}

		public static void LoadScene(int buildIndex) { DoLoad(FindScene(buildIndex, null)); }

		/// <summary>Runs one frame of FrameTime game time.</summary>
		public static void RunFrame()
		{
			Time.Internal_BeginFrame(FrameTime);
			Input.Internal_BeginFrame();
			CallStarts();
			Physics.Internal_Step();
			MouseEvents.Process();
			ForEachBehaviour("Update");
			Animation.Internal_Update(Time.deltaTime);
			RunInvokes();
			Coroutines.Resume(false);
			ForEachBehaviour("LateUpdate");
			ProcessDestroys();
			CallOnGUI();
			Coroutines.Resume(true);
			ProcessDestroys();
			Input.Internal_EndFrame();
			if (s_PendingLoad.HasValue)
			{
				var load = s_PendingLoad.Value;
				s_PendingLoad = null;
				DoLoad(load.scene);
				if (load.op != null) load.op.Internal_Complete();
			}
		}

		/// <summary>True while a coroutine waits on a web request or a clock, an Invoke is due, or a scene load is pending.</summary>
		public static bool Busy
		{
			get
			{
				if (s_PendingLoad.HasValue || Coroutines.AnyWaitingOnTimeOrNetwork()) return true;
				foreach (InvokeEntry e in s_Invokes) if (e.repeat < 0f && OwnerAlive(e.owner)) return true;
				foreach (var d in s_DestroyQueue) if (d.time >= 0f) return true;
				return false;
			}
		}

		/// <summary>The object whose OnMouse* messages a pointer at this screen point reaches.</summary>
		public static GameObject PickForMouse(Vector3 screenPoint) { return Camera.Internal_PickForMouse(screenPoint); }

		/// <summary>True while a coroutine waits on a web request: the host then lets real time pass with game time.</summary>
		public static bool WaitingOnNetwork { get { return Coroutines.AnyWaitingOnNetwork(); } }

		public static IEnumerable<GameObject> RootObjects { get { return s_Roots.ToArray(); } }

		// ---------------- scenes ----------------
		static SceneEntry FindScene(int index, string name)
		{
			foreach (SceneEntry s in s_Scenes) if (name != null ? s.name == name : s.index == index) return s;
			return null;
		}

		internal static AsyncOperation RequestLoad(int index, string name, bool async)
		{
			SceneEntry s = FindScene(index, name);
			if (s == null)
			{
				Debug.LogError("Scene '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return null;
			}
			AsyncOperation op = async ? new AsyncOperation() : null;
			s_PendingLoad = (s, op);
			return op;
		}

		static void DoLoad(SceneEntry s)
		{
			if (s == null) return;
			foreach (GameObject root in s_Roots.ToArray())
				if (root.m_SceneHandle != DontDestroyOnLoadHandle) DestroyNow(root);
			Coroutines.s_Running.RemoveAll(c => c.m_Owner == null || c.m_Owner.m_Destroyed);
			s_Active = s;
			s_SceneHandle++;
			s_Suspended++;
			try { s.build(); }
			finally { s_Suspended--; }
			foreach (GameObject root in s_Roots.ToArray())
				if (root.m_SceneHandle == s_SceneHandle && root.activeInHierarchy) Activated(root);
			SceneManager.Internal_SceneLoaded(SceneManager.GetActiveScene(), LoadSceneMode.Single);
		}

		internal static Scene ActiveScene { get { return s_Active == null ? new Scene() : new Scene(s_SceneHandle, s_Active.name); } }
		internal static void MarkDontDestroyOnLoad(GameObject root) { root.m_SceneHandle = DontDestroyOnLoadHandle; }

		// ---------------- registry ----------------
		internal static void RegisterGameObject(GameObject go)
		{
			go.m_SceneHandle = s_SceneHandle;
			s_All.Add(go);
			s_Roots.Add(go);
		}
		internal static void RootRemoved(GameObject go) { s_Roots.Remove(go); }
		internal static void RootAdded(GameObject go) { if (!go.m_IsAsset && !go.m_Destroyed) { s_Roots.Add(go); if (go.m_SceneHandle != DontDestroyOnLoadHandle) go.m_SceneHandle = s_SceneHandle; } }

		internal static IEnumerable<GameObject> ActiveGameObjects()
		{
			foreach (GameObject go in s_All.ToArray()) if (!go.m_Destroyed && go.activeInHierarchy) yield return go;
		}
		internal static IEnumerable<Object> FindObjects(Type type)
		{
			if (typeof(GameObject).IsAssignableFrom(type)) { foreach (GameObject go in ActiveGameObjects()) yield return go; yield break; }
			foreach (GameObject go in ActiveGameObjects())
				foreach (Component c in go.m_Components.ToArray()) if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
		}

		internal static GameObject Find(string path)
		{
			if (string.IsNullOrEmpty(path)) return null;
			bool rooted = path[0] == '/';
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject root in s_Roots.ToArray())
			{
				if (root.m_Destroyed || !root.m_ActiveSelf) continue;
				if (parts.Length == 1 && !rooted)
				{
					GameObject g = FindByName(root, parts[0]);
					if (g != null) return g;
					continue;
				}
				if (rooted && root.m_Name != parts[0]) continue;
				if (root.m_Name == parts[0])
				{
					Transform t = root.transform;
					for (int i = 1; i < parts.Length && t != null; i++) t = FindActiveChild(t, parts[i]);
					if (t != null) return t.m_GameObject;
				}
				if (!rooted)
				{
					GameObject hit = FindPathBelow(root.transform, parts);
					if (hit != null) return hit;
				}
			}
			return null;
		}
		static Transform FindActiveChild(Transform t, string n)
		{
			foreach (Transform c in t.m_Children) if (!c.m_Destroyed && c.m_GameObject.m_ActiveSelf && c.m_GameObject.m_Name == n) return c;
			return null;
		}
		static GameObject FindPathBelow(Transform t, string[] parts)
		{
			foreach (Transform c in t.m_Children)
			{
				if (c.m_Destroyed || !c.m_GameObject.m_ActiveSelf) continue;
				if (c.m_GameObject.m_Name == parts[0])
				{
					Transform x = c;
					for (int i = 1; i < parts.Length && x != null; i++) x = FindActiveChild(x, parts[i]);
					if (x != null) return x.m_GameObject;
				}
				GameObject deeper = FindPathBelow(c, parts);
				if (deeper != null) return deeper;
			}
			return null;
		}
		static GameObject FindByName(GameObject go, string n)
		{
			if (go.m_Name == n) return go;
			foreach (Transform c in go.transform.m_Children)
			{
				if (c.m_Destroyed || !c.m_GameObject.m_ActiveSelf) continue;
				GameObject g = FindByName(c.m_GameObject, n);
				if (g != null) return g;
			}
			return null;
		}

		// ---------------- lifecycle ----------------
		static bool Live(GameObject go) { return !go.m_IsAsset && !go.m_Destroyed && s_Suspended == 0; }
		static bool OwnerAlive(MonoBehaviour mb) { return mb != null && !mb.m_Destroyed && mb.m_GameObject != null && mb.m_GameObject.activeInHierarchy; }

		internal static void ComponentAdded(Component c)
		{
			GameObject go = c.m_GameObject;
			if (c is MonoBehaviour && !go.m_IsAsset) s_Behaviours.Add((MonoBehaviour)c);
			if (Live(go) && go.activeInHierarchy) AwakeAndEnable(c);
		}

		internal static void ComponentRegistered(Component c)
		{
			if (c is MonoBehaviour && !c.m_GameObject.m_IsAsset) s_Behaviours.Add((MonoBehaviour)c);
		}

		static void AwakeAndEnable(Component c)
		{
			if (c.m_Destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
			{
				c.Internal_Awake();
				if (c.Internal_IsEnabled) c.Internal_OnEnable();
				return;
			}
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				mb.Internal_Awake();
				CallMessage(mb, "Awake");
				if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) return;
			}
			if (mb.m_Enabled && !mb.m_EnableCalled)
			{
				mb.m_EnableCalled = true;
				mb.Internal_OnEnable();
				CallMessage(mb, "OnEnable");
			}
		}

		static void Disable(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) { c.Internal_OnDisable(); return; }
			if (!mb.m_EnableCalled) return;
			mb.m_EnableCalled = false;
			CallMessage(mb, "OnDisable");
			mb.Internal_OnDisable();
		}

		internal static void Activated(GameObject go)
		{
			if (!Live(go)) return;
			foreach (Component c in go.m_Components.ToArray()) if (go.activeInHierarchy) AwakeAndEnable(c);
			foreach (Transform t in go.transform.m_Children.ToArray())
				if (t.m_GameObject.m_ActiveSelf) Activated(t.m_GameObject);
		}

		internal static void Deactivated(GameObject go)
		{
			if (go.m_IsAsset) return;
			foreach (Transform t in go.transform.m_Children.ToArray())
				if (t.m_GameObject.m_ActiveSelf) Deactivated(t.m_GameObject);
			foreach (Component c in go.m_Components.ToArray()) Disable(c);
			foreach (Coroutine co in Coroutines.s_Running.ToArray())
				if (co.m_Owner != null && co.m_Owner.m_GameObject == go) Coroutines.StopAll(co.m_Owner);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!Live(b.m_GameObject) || !b.m_GameObject.activeInHierarchy) return;
			if (b.m_Enabled) AwakeAndEnable(b); else Disable(b);
		}

		static void CallStarts()
		{
			for (int pass = 0; pass < 4; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				{
					if (mb.m_Started || !mb.m_EnableCalled || !mb.isActiveAndEnabled) continue;
					mb.m_Started = true;
					any = true;
					CallMessage(mb, "Start");
				}
				if (!any) break;
			}
		}

		static void ForEachBehaviour(string message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Started && mb.isActiveAndEnabled) CallMessage(mb, message);
		}

		static void CallOnGUI()
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (!mb.m_Started || !mb.isActiveAndEnabled) continue;
				MethodInfo m = Lifecycle(mb.GetType(), "OnGUI");
				if (m == null) continue;
				// OnGUI runs once per script per frame in this stub, unlike Unity, which calls it
				// at least twice per frame (a layout event and a repaint event) and again for each
				// input event.
				GUI.Internal_BeginOnGUI();
				Messages.Call(mb, m, null);
			}
			GUI.Internal_EndFrame();
		}

		static readonly Dictionary<(Type, string), MethodInfo> s_Lifecycle = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo Lifecycle(Type t, string name)
		{
			MethodInfo m;
			if (s_Lifecycle.TryGetValue((t, name), out m)) return m;
			m = null;
			foreach (MethodInfo x in Messages.Methods(t, name)) if (x.GetParameters().Length == 0) { m = x; break; }
			s_Lifecycle[(t, name)] = m;
			return m;
		}

		internal static void CallMessage(Component c, string name)
		{
			MethodInfo m = Lifecycle(c.GetType(), name);
			if (m != null) Messages.Call(c, m, null);
		}

		/// <summary>Sends a lifecycle-style message (OnMouseDown, OnTriggerEnter, ...) to every script on the object.</summary>
		public static void SendEngineMessage(GameObject go, string name, object arg = null)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || !mb.isActiveAndEnabled) continue;
				MethodInfo m = arg == null ? Lifecycle(c.GetType(), name) : Messages.FindMethod(c.GetType(), name, arg, true);
				if (m != null) Messages.Call(c, m, arg);
			}
		}

		// ---------------- invoke ----------------
		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			s_Invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}
		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (e.owner == null || e.owner.m_Destroyed) { s_Invokes.Remove(e); continue; }
				if (Time.time < e.time - 1e-5f || !e.owner.isActiveAndEnabled) continue;
				if (e.repeat > 0f) e.time += e.repeat; else s_Invokes.Remove(e);
				MethodInfo m = Lifecycle(e.owner.GetType(), e.method);
				if (m != null) Messages.Call(e.owner, m, null);
				else Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
			}
		}

		// ---------------- destroy ----------------
		internal static void ScheduleDestroy(Object obj, float time)
		{
			obj.m_DestroyPending = true;
			s_DestroyQueue.Add((obj, time));
		}
		static void ProcessDestroys()
		{
			foreach (var d in s_DestroyQueue.ToArray())
			{
				if (d.time >= 0f && Time.time < d.time - 1e-5f) continue;
				s_DestroyQueue.Remove(d);
				if (!d.obj.m_Destroyed) DestroyNow(d.obj);
			}
		}
		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				foreach (Transform t in go.transform.m_Children.ToArray()) DestroyNow(t.m_GameObject);
				if (go.activeInHierarchy && !go.m_IsAsset) foreach (Component c in go.m_Components.ToArray()) Disable(c);
				foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c, false);
				Transform tr = go.transform;
				if (tr.m_Parent != null) tr.m_Parent.m_Children.Remove(tr);
				s_Roots.Remove(go);
				s_All.Remove(go);
				go.Internal_Destroy();
			}
			else if (comp != null)
			{
				// Destroying a Transform here destroys its whole GameObject and children, unlike
				// Unity, which refuses to destroy a Transform component and logs an error.
				if (comp is Transform) { DestroyNow(comp.m_GameObject); return; }
				if (comp.m_GameObject != null && comp.m_GameObject.activeInHierarchy && !comp.m_GameObject.m_IsAsset) Disable(comp);
				DestroyComponent(comp, true);
			}
			else obj.Internal_Destroy();
		}
		static void DestroyComponent(Component c, bool remove)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.m_Awoken) CallMessage(mb, "OnDestroy");
				Coroutines.StopAll(mb);
				s_Invokes.RemoveAll(e => e.owner == mb);
				s_Behaviours.Remove(mb);
			}
			c.Internal_OnDestroy();
			if (remove && c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
			c.Internal_Destroy();
		}

		/// <summary>Quits as Application.Quit asks: OnApplicationQuit to every script.</summary>
		internal static void Quit()
		{
			if (QuitRequested) return;
			QuitRequested = true;
			// Quitting here only sends OnApplicationQuit and sets QuitRequested, unlike Unity,
			// which then also tears the scene down with OnDisable and OnDestroy.
			foreach (MonoBehaviour mb in s_Behaviours.ToArray()) if (!mb.m_Destroyed) CallMessage(mb, "OnApplicationQuit");
		}
	}
}
