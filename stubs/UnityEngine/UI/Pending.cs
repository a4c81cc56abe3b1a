// Engine stand-in: temporary minimal IMGUI hooks until the GUI part is written.
namespace UnityEngine
{
	public class GUI { internal static void Internal_BeginOnGUI() { } internal static void Internal_EndFrame() { } }
}
