// Scene 0, "phase1_ui": the dashboard.
using UnityEngine;

namespace Start
{
	public static class Dashboard
	{
		public static void Build()
		{
		}
	}
}
