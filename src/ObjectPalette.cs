/*
 * Colour picker: each frame the left button is held, a ray from the main camera through the cursor
 * is tested against _Layer. If it hits an object with a Renderer, value becomes either the texel
 * under the hit point with alpha forced to 1 (textured material) or the material colour.
 */
using UnityEngine;

public class ObjectPalette : MonoBehaviour
{
    public Color value;
    public LayerMask _Layer;
    void Start()
    {

    }

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            RaycastHit hit;

            // Infinite distance: any hit on the masked layers counts, however far away.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, _Layer))
            {
                Renderer hitRenderer = hit.transform.GetComponent<Renderer>();

                if (hitRenderer == null)
                    return;


                //try to grab texture value, if the object don't have a mesh collider it's most likely doesn't have one
                if (hitRenderer.material.mainTexture)
                {
                    // Unity fills hit.textureCoord only for MeshCollider hits; other colliders
                    // give (0,0), so the bottom-left texel would be sampled.
                    if (!hit.collider.gameObject.GetComponent<MeshCollider>())
                    {
                        Debug.LogWarning("The Object that is being hit does not have a MeshCollider.");
                    }

                    Texture2D tex = hitRenderer.material.mainTexture as Texture2D;
                    // UV to texel: coord (0.25, 0.5) on a 256×128 texture gives (64, 64) after the
                    // multiply and int truncation.
                    Vector2 pixelUV = hit.textureCoord;
                    pixelUV.x *= tex.width;
                    pixelUV.y *= tex.height;

                    try
                    {
                        // GetPixel throws UnityException on a non-readable texture; the catch
                        // leaves value as it was.
                        Color c = tex.GetPixel((int)pixelUV.x, (int)pixelUV.y);
                        c.a = 1.0f;
                        value = c;

                    }

                    catch (UnityException)
                    {

                    }
                }

                else
                {
                    value = hitRenderer.material.color;
                }



            }
        }
    }
}
