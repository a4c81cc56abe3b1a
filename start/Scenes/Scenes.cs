// The scenes that the start builds in code, as the scene files would have made them: 0 "phase1_ui", 1 "planner".
using UnityEngine;

namespace Start
{
	public static class Scenes
	{
		static bool s_Registered;

		public static void Register()
		{
			if (s_Registered) return;
			s_Registered = true;
			Player.RegisterScene(0, "phase1_ui", Dashboard.Build);
			Player.RegisterScene(1, "planner", Planner.Build);
		}
	}
}
