// Engine stand-in: GameObject, its components, activation, tags and layers, Find and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4, Quad = 5 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal int m_Layer;
		internal string m_Tag = "Untagged";
		internal bool m_IsAsset;        // a prefab or other asset: never in a scene, no lifecycle
		internal int m_SceneHandle;     // the scene it was created in (roots only matter)

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) { m_Name = name; Init(null); }
		public GameObject(string name, params Type[] components) { m_Name = name; Init(components); }

		void Init(Type[] components)
		{
			bool rect = false;
			if (components != null) foreach (Type t in components) if (t == typeof(RectTransform)) rect = true;
			m_Transform = rect ? new RectTransform() : new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Player.RegisterGameObject(this);
			if (components != null) foreach (Type t in components) if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }
		/// <summary>
		/// Both setters store any value. Unity limits layers to 0–31 and rejects tags that are not
		/// defined in the tag settings.
		/// </summary>
		public int layer { get { return m_Layer; } set { m_Layer = value; } }
		public string tag { get { return m_Tag; } set { m_Tag = value; } }
		public bool isStatic { get; set; }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed) return false;
				for (Transform t = m_Transform; t != null; t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || m_Destroyed) return;
			bool wasActive = activeInHierarchy;
			m_ActiveSelf = value;
			bool nowActive = activeInHierarchy;
			if (wasActive && !nowActive) Player.Deactivated(this);
			else if (!wasActive && nowActive) Player.Activated(this);
		}

		// ---- components ----
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return m_Transform;
			if (componentType == typeof(RectTransform))
			{
				if (m_Transform is RectTransform) return m_Transform;
				RectTransform rt = new RectTransform();
				m_Transform.Internal_CopyTo(rt);
				return rt;
			}
			foreach (object a in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				RequireComponent rc = (RequireComponent)a;
				foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && GetComponent(req) == null && !req.IsAbstract) AddComponent(req);
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			Serialization.FillNulls(c);
			Player.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components) if (!c.m_Destroyed && Serialization.IsTypeNamed(c.GetType(), type)) return c;
			return null;
		}

		public T[] GetComponents<T>() { List<T> l = new List<T>(); GetComponents(l); return l.ToArray(); }
		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			foreach (Component c in m_Components) if (!c.m_Destroyed && c is T) results.Add((T)(object)c);
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy && !m_IsAsset) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform child in m_Transform.m_Children)
			{
				if (!includeInactive && !child.m_GameObject.m_ActiveSelf) continue;
				c = child.m_GameObject.GetComponentInChildren(type, includeInactive);
				if (c != null) return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { List<T> l = new List<T>(); GetComponentsInChildren(includeInactive, l); return l.ToArray(); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			results.Clear();
			List<Component> l = new List<Component>();
			CollectInChildren(typeof(T), includeInactive, l, true);
			foreach (Component c in l) results.Add((T)(object)c);
		}
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> l = new List<Component>();
			CollectInChildren(type, includeInactive, l, true);
			return l.ToArray();
		}
		void CollectInChildren(Type type, bool includeInactive, List<Component> into, bool top)
		{
			if (!includeInactive && (top ? !activeInHierarchy && !m_IsAsset : !m_ActiveSelf)) return;
			foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) into.Add(c);
			foreach (Transform child in m_Transform.m_Children) child.m_GameObject.CollectInChildren(type, includeInactive, into, false);
		}

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		/// <summary>
		/// Walks every ancestor whether active or not, whereas Unity's overload without
		/// includeInactive skips inactive objects.
		/// </summary>
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				Component c = t.m_GameObject.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			List<T> l = new List<T>();
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
				if (includeInactive || t.m_GameObject.activeInHierarchy)
					foreach (Component c in t.m_GameObject.m_Components) if (!c.m_Destroyed && c is T) l.Add((T)(object)c);
			return l.ToArray();
		}

		// ---- messages ----
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Messages.Send(this, methodName, value, true) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// ---- statics ----
		public static GameObject Find(string name) { return Player.Find(name); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Player.ActiveGameObjects()) if (go.m_Tag == tag) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> l = new List<GameObject>();
			foreach (GameObject go in Player.ActiveGameObjects()) if (go.m_Tag == tag) l.Add(go);
			return l.ToArray();
		}
		public static GameObject CreatePrimitive(PrimitiveType type) { return Primitives.Create(type); }

		internal override void Internal_Destroy()
		{
			base.Internal_Destroy();
			foreach (Component c in m_Components) c.m_Destroyed = true;
		}
	}
}
