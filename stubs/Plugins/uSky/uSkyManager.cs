// Stand-in of uSky's uSkyManager: the members src/ calls, written from those callers.
using UnityEngine;

// The time of day and the sky. Timeline is the hour (0 to 24): it turns the sun light
// (m_sunLight) round the sky, noon overhead, 6 and 18 on the horizon, and dims it at night.
// SkyboxMaterial becomes the scene's skybox (RenderSettings.skybox). Global namespace, as src/
// names it.
public class uSkyManager : MonoBehaviour
{
	[SerializeField] float m_Timeline = 13f;
	[SerializeField] Material m_SkyboxMaterial;
	public GameObject m_sunLight;
	public float SunDirection;              // the sun's compass heading, degrees

	public float Timeline
	{
		get { return m_Timeline; }
		set
		{
			m_Timeline = Mathf.Repeat(value, 24f);
			if (value == 24f) m_Timeline = 24f;
			UpdateSun();
		}
	}

	public Material SkyboxMaterial
	{
		get { return m_SkyboxMaterial; }
		set
		{
			m_SkyboxMaterial = value;
			if (value != null)
				RenderSettings.skybox = value;
		}
	}

	void Start()
	{
		UpdateSun();
		if (m_SkyboxMaterial != null)
			RenderSettings.skybox = m_SkyboxMaterial;
	}

	void UpdateSun()
	{
		if (m_sunLight == null)
			return;
		float elevation = (m_Timeline - 6f) / 12f * 180f;   // 6 → 0°, 12 → 90°, 18 → 180°
		m_sunLight.transform.rotation = Quaternion.Euler(elevation, SunDirection, 0f);
		Light light = m_sunLight.GetComponent<Light>();
		if (light != null)
			light.intensity = Mathf.Clamp01(Mathf.Sin(elevation * Mathf.Deg2Rad)) + 0.05f;
	}
}
