// Engine stand-in: Light and RenderSettings. They hold their values; nothing is lit.

namespace UnityEngine
{
	/// <summary>
	/// Unity's LightType also has Spot (0) and Area; this stub has only these two.
	/// </summary>
	public enum LightType { Directional = 1, Point = 2 }

	public sealed class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
	}

	public sealed class RenderSettings : Object
	{
		static Color s_AmbientSky = new Color(0.212f, 0.227f, 0.259f, 1f);
		public static Color ambientSkyColor { get { return s_AmbientSky; } set { s_AmbientSky = value; } }
		public static float ambientIntensity { get; set; } = 1f;
		public static Material skybox { get; set; }
	}
}
