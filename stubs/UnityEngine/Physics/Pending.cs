// Engine stand-in: temporary minimal physics hooks until the physics part is written.
namespace UnityEngine
{
	public partial class Camera { internal static GameObject Internal_PickForMouse(Vector3 p) { return null; } }
	internal static class Primitives { internal static GameObject Create(PrimitiveType t) { return new GameObject(t.ToString()); } }
	public static class Physics { internal static void Internal_Step() { } }
}
