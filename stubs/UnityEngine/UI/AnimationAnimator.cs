// Engine stand-in: Mecanim's Animator as its callers feel it: parameters held per animator (bool, int, float,
// trigger), the state last played by name with its normalized time advancing in game time (state length: the
// controller's clip of that name, else 1 s), no transitions. Also AnimatorStateInfo and RuntimeAnimatorController.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
	}

	public class Animator : Behaviour
	{
		float m_Speed = 1f;
		// Runtime state, which Instantiate does not carry over (a copy starts from the controller's defaults, as in Unity).
		[NonSerialized] Dictionary<int, object> m_Params;
		[NonSerialized] int m_StateFullPath;
		[NonSerialized] float m_StateTime;

		static readonly List<Animator> s_Live = new List<Animator>();

		Dictionary<int, object> Params { get { return m_Params ?? (m_Params = new Dictionary<int, object>()); } }

		// ---- parameters ----
		public void SetBool(string name, bool value) { Params[StringToHash(name)] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { object v; return Params.TryGetValue(id, out v) && v is bool && (bool)v; }

		// ---- states ----

		public void Update(float deltaTime) { m_StateTime += deltaTime * m_Speed; }

		// Unity's Animator.StringToHash: the CRC-32 of the UTF-8 text.
		public static int StringToHash(string name)
		{
			if (string.IsNullOrEmpty(name)) return 0;
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in Encoding.UTF8.GetBytes(name))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			return unchecked((int)~crc);
		}

		// ---- engine hooks ----
		internal override void Internal_OnEnable() { if (!s_Live.Contains(this)) s_Live.Add(this); }
		internal override void Internal_OnDisable() { s_Live.Remove(this); }
		internal override void Internal_OnDestroy() { s_Live.Remove(this); }
		internal static void Internal_Update(float dt)
		{
			foreach (Animator a in s_Live.ToArray())
				if (!a.m_Destroyed && a.isActiveAndEnabled && a.m_StateFullPath != 0) a.m_StateTime += dt * a.m_Speed;
		}
	}
}
