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
		AnimationClip[] m_Clips = new AnimationClip[0];
		public RuntimeAnimatorController() { }
		public RuntimeAnimatorController(params AnimationClip[] clips) { m_Clips = clips ?? new AnimationClip[0]; }
		public AnimationClip[] animationClips { get { return (AnimationClip[])m_Clips.Clone(); } }
		internal AnimationClip Internal_FindClip(int shortNameHash)
		{
			foreach (AnimationClip c in m_Clips) if (c != null && Animator.StringToHash(c.name) == shortNameHash) return c;
			return null;
		}
	}

	public struct AnimatorStateInfo
	{
		int m_FullPath, m_ShortName, m_Tag;
		float m_NormalizedTime, m_Length, m_Speed, m_SpeedMultiplier;
		bool m_Loop;

		internal AnimatorStateInfo(int fullPath, int shortName, float normalizedTime, float length, bool loop)
		{
			m_FullPath = fullPath; m_ShortName = shortName; m_Tag = 0;
			m_NormalizedTime = normalizedTime; m_Length = length; m_Speed = 1f; m_SpeedMultiplier = 1f; m_Loop = loop;
		}

		public bool IsName(string name) { int h = Animator.StringToHash(name); return h != 0 && (h == m_FullPath || h == m_ShortName); }
		public bool IsTag(string tag) { return Animator.StringToHash(tag) == m_Tag; }
		public int fullPathHash { get { return m_FullPath; } }
		public int shortNameHash { get { return m_ShortName; } }
		public int nameHash { get { return m_FullPath; } }
		public int tagHash { get { return m_Tag; } }
		public float normalizedTime { get { return m_NormalizedTime; } }
		public float length { get { return m_Length; } }
		public float speed { get { return m_Speed; } }
		public float speedMultiplier { get { return m_SpeedMultiplier; } }
		public bool loop { get { return m_Loop; } }
	}

	public class Animator : Behaviour
	{
		RuntimeAnimatorController m_Controller;
		float m_Speed = 1f;
		bool m_ApplyRootMotion;
		// Runtime state, which Instantiate does not carry over (a copy starts from the controller's defaults, as in Unity).
		[NonSerialized] Dictionary<int, object> m_Params;
		[NonSerialized] int m_StateFullPath, m_StateShortName;
		[NonSerialized] float m_StateTime;

		static readonly List<Animator> s_Live = new List<Animator>();
		const string BaseLayer = "Base Layer";

		public RuntimeAnimatorController runtimeAnimatorController { get { return m_Controller; } set { m_Controller = value; } }
		public float speed { get { return m_Speed; } set { m_Speed = value; } }
		public bool applyRootMotion { get { return m_ApplyRootMotion; } set { m_ApplyRootMotion = value; } }
		public bool isInitialized { get { return m_Controller != null && isActiveAndEnabled; } }
		public int layerCount { get { return 1; } }
		public int parameterCount { get { return Params.Count; } }
		public bool hasRootMotion { get { return false; } }

		Dictionary<int, object> Params { get { return m_Params ?? (m_Params = new Dictionary<int, object>()); } }

		// ---- parameters ----
		public void SetBool(string name, bool value) { Params[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { Params[id] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { object v; return Params.TryGetValue(id, out v) && v is bool && (bool)v; }
		public void SetInteger(string name, int value) { Params[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { Params[id] = value; }
		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
		public int GetInteger(int id) { object v; return Params.TryGetValue(id, out v) && v is int ? (int)v : 0; }
		public void SetFloat(string name, float value) { Params[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { Params[id] = value; }
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(StringToHash(name), value, dampTime, deltaTime); }
		public void SetFloat(int id, float value, float dampTime, float deltaTime)
		{
			float cur = GetFloat(id);
			Params[id] = dampTime > 0f ? Mathf.Lerp(cur, value, Mathf.Clamp01(deltaTime / dampTime)) : value;
		}
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { object v; return Params.TryGetValue(id, out v) && v is float ? (float)v : 0f; }
		// A trigger stays set until a transition would consume it; this stand-in has none, so until ResetTrigger.
		public void SetTrigger(string name) { Params[StringToHash(name)] = true; }
		public void SetTrigger(int id) { Params[id] = true; }
		public void ResetTrigger(string name) { Params[StringToHash(name)] = false; }
		public void ResetTrigger(int id) { Params[id] = false; }

		// ---- states ----
		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime)
		{
			string shortName = stateName ?? "", full = shortName;
			int dot = shortName.LastIndexOf('.');
			if (dot >= 0) shortName = shortName.Substring(dot + 1); else full = BaseLayer + "." + shortName;
			SetState(StringToHash(full), StringToHash(shortName), normalizedTime);
		}
		public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer, float normalizedTime) { SetState(stateNameHash, stateNameHash, normalizedTime); }
		public void CrossFade(string stateName, float normalizedTransitionDuration) { Play(stateName, -1, float.NegativeInfinity); }
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) { Play(stateName, layer, float.NegativeInfinity); }
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset) { Play(stateName, layer, normalizedTimeOffset); }
		public void CrossFade(int stateHashName, float normalizedTransitionDuration) { Play(stateHashName, -1, float.NegativeInfinity); }

		void SetState(int fullPath, int shortName, float normalizedTime)
		{
			bool same = fullPath == m_StateFullPath || shortName == m_StateShortName && shortName != 0;
			m_StateFullPath = fullPath;
			m_StateShortName = shortName;
			// Negative infinity: from the start unless that state is already playing.
			if (float.IsNegativeInfinity(normalizedTime)) { if (!same) m_StateTime = 0f; }
			else m_StateTime = normalizedTime * StateLength;
		}

		float StateLength
		{
			get
			{
				AnimationClip c = m_Controller != null ? m_Controller.Internal_FindClip(m_StateShortName) : null;
				return c != null && c.length > 0f ? c.length : 1f;
			}
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimationClip c = m_Controller != null ? m_Controller.Internal_FindClip(m_StateShortName) : null;
			float len = StateLength;
			return new AnimatorStateInfo(m_StateFullPath, m_StateShortName, m_StateTime / len, len, c != null && c.isLooping);
		}
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
		public bool IsInTransition(int layerIndex) { return false; }
		public string GetLayerName(int layerIndex) { return layerIndex == 0 ? BaseLayer : null; }
		public int GetLayerIndex(string layerName) { return layerName == BaseLayer ? 0 : -1; }
		public float GetLayerWeight(int layerIndex) { return layerIndex == 0 ? 1f : 0f; }
		public void SetLayerWeight(int layerIndex, float weight) { }
		public bool HasState(int layerIndex, int stateID) { return stateID == m_StateFullPath || stateID == m_StateShortName; }

		// Back to the controller's defaults: parameters cleared, no state played.
		public void Rebind() { m_Params = null; m_StateFullPath = m_StateShortName = 0; m_StateTime = 0f; }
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
