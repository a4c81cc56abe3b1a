/*
 * Keeps a wall face's texture tiling in step with its world scale, so the texture repeats at a set
 * size however far the object is stretched. Start picks up the texture for objects named Back or
 * Front and tiles once. Update tiles again after a left mouse release if the scale or
 * textureToMeshZ has changed. UpdateTiling does the arithmetic and records the values it used.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TextureTilingController : MonoBehaviour {
    public Texture texture;
    public Material thiswallMaterial;
    public float textureToMeshZ = 150;

    private Vector3 prevScale = Vector3.one;
    private float prevTextureToMeshZ = -1;

    void Start() {
        if (gameObject.name == "Back")
        {
            this.texture = gameObject.GetComponent<Renderer>().material.GetTexture("_MainTex");
        }
        else if (gameObject.name == "Front")
        {
            this.texture = gameObject.GetComponent<Renderer>().material.GetTexture("_MainTex");
        }
        
        this.prevScale = gameObject.transform.lossyScale;
        this.prevTextureToMeshZ = this.textureToMeshZ;

        this.UpdateTiling();

        thiswallMaterial = gameObject.GetComponent<MeshRenderer>().material;
    }

    void Update() {
        if (Input.GetMouseButtonUp(0)) {
            // prevScale and prevTextureToMeshZ are refreshed on every release, whether or not
            // anything changed.
            if (gameObject.transform.lossyScale != this.prevScale || !Mathf.Approximately(this.textureToMeshZ, this.prevTextureToMeshZ)) {
                this.UpdateTiling();
            }
            this.prevScale = transform.lossyScale;
            this.prevTextureToMeshZ = this.textureToMeshZ;
        }
    }

    [ContextMenu("UpdateTiling")]
    public void UpdateTiling() {
        // Objects named Back or Front take their vertical repeat from lossyScale.y; all other
        // objects use lossyScale.z.
        if (gameObject.name != "Back" && gameObject.name != "Front")
        {
            float textureWidth = 10f;
            float textureHeight = 10f;

            if (this.texture != null)
            {
                // Example: a 512x256 texture with textureToMeshZ 150 gives 2*150 = 300. A
                // lossyScale.x of 30 then yields a U scale of 10*30/300 = 1, and a vertical scale
                // of 15 yields a V scale of 10*15/150 = 1.
                float textureAspect = ((float)this.texture.width / (float)this.texture.height) * this.textureToMeshZ;

                gameObject.GetComponent<Renderer>().sharedMaterial.mainTextureScale = new Vector2(textureWidth * gameObject.transform.lossyScale.x / textureAspect, textureHeight * gameObject.transform.lossyScale.z / this.textureToMeshZ);
            }
        }
        else
        {
            float textureWidth = 10f;
            float textureHeight = 10f;

            if (this.texture != null)
            {
                float textureAspect = ((float)this.texture.width / (float)this.texture.height) * this.textureToMeshZ;

                gameObject.GetComponent<Renderer>().sharedMaterial.mainTextureScale = new Vector2(textureWidth * gameObject.transform.lossyScale.x / textureAspect, textureHeight * gameObject.transform.lossyScale.y / this.textureToMeshZ);
            }
        }
        this.prevScale = gameObject.transform.lossyScale;
        this.prevTextureToMeshZ = this.textureToMeshZ;
    }
}
