// Engine stand-in: temporary minimal rendering types until the rendering part is written.
namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { public Texture2D(int w, int h) { } }
	public partial class Camera : Behaviour { }
	internal static class Placeholders { internal static Object Create(System.Type t, string path) { return null; } }
}
