/*
 * Supplies the material for drawing grid lines. If no lineMaterial is assigned in the inspector,
 * Start builds one from the inline ShaderLab source in defaultRenderMaterial and tints it with
 * GridColor. That shader is unlit and alpha-blended, draws in the transparent queue without depth
 * writes, and multiplies its _Color constant by the texture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VectrosityRenderGrid : MonoBehaviour
{
    [SerializeField]
    public Material lineMaterial;
    [SerializeField]
    public Color GridColor = new Color(1, 1, 1, 0.5f);

    [SerializeField]
    public float lineWidth = 5;

    protected Material defaultRenderMaterial
    {
        get {
            // Every read of this property compiles a new Material from the source text, so Start
            // reads it once and keeps the result in lineMaterial.
            return new Material("Shader \"Unlit Transparent Colored\" {\n" +
            "   Properties {\n" + "       // Adds Color field we can modify\n" + "       _Color (\"Main Color\", Color) = (1,1,1,1)\n" + "       _MainTex (\"Base (RGB)\", 2D) = \"white\" {}\n" + "   }\n" + "   \n" + "   SubShader {\n"
            + "       Tags {\"Queue\"=\"Transparent\" \"IgnoreProjector\"=\"True\" \"RenderType\"=\"Transparent\"}\n" + "       LOD 100\n" + "   \n" + "       ZWrite Off\n" + "       Blend SrcAlpha OneMinusSrcAlpha\n" + " \n" + "       Pass {\n" + "           Lighting Off\n" + "           SetTexture [_MainTex] {\n" + "               // Sets _Color as the 'constant' variable\n" + "               constantColor[_Color]\n" + "               \n"
            + "               // Multiplies color (in constant) with texture\n" + "               combine constant * texture\n" + "           }\n" + "       }\n" + "   }\n" + "}");
        }
    }


    void Start()
    {
        if (lineMaterial == null)
        {
            lineMaterial = defaultRenderMaterial;
            // _Color is the property declared in the inline shader. Without this call the tint
            // stays at the shader's default of opaque white.
            lineMaterial.SetColor("_Color", GridColor);
        }
    }

}
