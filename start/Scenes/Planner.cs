// Scene 1, "planner": the floor-plan editor.
using UnityEngine;

namespace Start
{
	public static class Planner
	{
		public static void Build()
		{
		}
	}
}
