// Engine stand-in: Mecanim's Animator as its callers feel it: bool parameters held per animator, no states or
// transitions. Also RuntimeAnimatorController.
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
		// Runtime state, which Instantiate does not carry over (a copy starts from the controller's defaults, as in Unity).
		[NonSerialized] Dictionary<int, object> m_Params;

		Dictionary<int, object> Params { get { return m_Params ?? (m_Params = new Dictionary<int, object>()); } }

		// ---- parameters ----
		public void SetBool(string name, bool value) { Params[StringToHash(name)] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { object v; return Params.TryGetValue(id, out v) && v is bool && (bool)v; }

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
	}
}
