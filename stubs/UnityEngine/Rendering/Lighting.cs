// Engine stand-in: Light and RenderSettings. They hold their values; nothing is lit.
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
	public enum AmbientMode { Skybox = 0, Trilight = 1, Flat = 3, Custom = 4 }
}

namespace UnityEngine
{
	public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3, Rectangle = 3, Disc = 4 }
	public enum LightShadows { None = 0, Hard = 1, Soft = 2 }
	public enum LightRenderMode { Auto = 0, ForcePixel = 1, ForceVertex = 2 }
	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

	public sealed class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float bounceIntensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
		public float spotAngle { get; set; } = 30f;
		public LightShadows shadows { get; set; } = LightShadows.None;
		public float shadowStrength { get; set; } = 1f;
		public float shadowBias { get; set; } = 0.05f;
		public float shadowNormalBias { get; set; } = 0.4f;
		public int cullingMask { get; set; } = -1;
		public LightRenderMode renderMode { get; set; }
		public Texture cookie { get; set; }
	}

	public sealed class RenderSettings : Object
	{
		static Color s_AmbientSky = new Color(0.212f, 0.227f, 0.259f, 1f);
		public static Color ambientLight { get { return s_AmbientSky; } set { s_AmbientSky = value; } }
		public static Color ambientSkyColor { get { return s_AmbientSky; } set { s_AmbientSky = value; } }
		public static Color ambientEquatorColor { get; set; } = new Color(0.114f, 0.125f, 0.133f, 1f);
		public static Color ambientGroundColor { get; set; } = new Color(0.047f, 0.043f, 0.035f, 1f);
		public static float ambientIntensity { get; set; } = 1f;
		public static AmbientMode ambientMode { get; set; } = AmbientMode.Skybox;
		public static Material skybox { get; set; }
		public static Light sun { get; set; }
		public static bool fog { get; set; }
		public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
		public static float fogDensity { get; set; } = 0.01f;
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
		public static float reflectionIntensity { get; set; } = 1f;
	}
}
