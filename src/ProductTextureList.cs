/*
 * Builds the colour-swatch thumbnails for one of a product's materials when its drop-down button
 * is clicked, and marks the thumb that matches the texture the selected object already uses.
 * saveTexture stores the ProductMaterial first. createThumbSelf then clears the productInfopannel
 * thumbs and asks the panel to create one thumb per texture URL. It then restyles the drop-down
 * buttons so only the clicked one is highlighted, and calls PositionTick. The panel is found on
 * mousePointer.guiCamera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using weltaNor;

public class productTextureList : MonoBehaviour
{
    private productInfopannel productPannelScript;
    public ProductMaterial thisSavedtexure;
    string textureName;

    void Awake()
    {
        if (mousePointer.guiCamera != null)
        {
            productPannelScript = mousePointer.guiCamera.GetComponent<productInfopannel>() as productInfopannel;
        }
    }

    public void saveTexture(ProductMaterial incomingTexture, Product thisincomingProduct)
    {
        thisSavedtexure = incomingTexture;
    }

    public ProductTextureUrl savedurl;

    public Vector3 savedTickPos;

    public bool saveTickPosOnce;

    public bool blahblah;

    public void createThumbSelf(tk2dUIItem clickedItem)
    {

        // The panel is looked up here when Awake could not find it yet.
        if (productPannelScript == null)
        {
            productPannelScript = mousePointer.guiCamera.GetComponent<productInfopannel>();
        }
        productPannelScript.selectedDropDownBtn = clickedItem;
        // With no material saved through saveTexture, only the selected drop-down button is
        // recorded and nothing else changes.
        if (thisSavedtexure != null)
        {
            if (productPannelScript == null)
            {
                productPannelScript = mousePointer.guiCamera.GetComponent<productInfopannel>();
            }
            productPannelScript.removeThumbs();
            if (productPannelScript.tickSprite != null)
            {
                // An x of 0 counts as no saved position, leaving the tick where it is.
                if (savedTickPos.x != 0)
                {
                    productPannelScript.tickSprite.transform.localPosition = savedTickPos;
                }
            }
            StartCoroutine(waitForcreatingThumbs(clickedItem));

            // Material id passed to every thumb: the id the selected object already recorded for
            // this ProductMaterial in dragSceneItems.selectedTextureList, or "0" when it has none.
            string matId = "0";
            if (productPannelScript.selectedGo.GetComponent<dragSceneItems>().selectedTextureList.ContainsKey(thisSavedtexure))
            {
                matId = productPannelScript.selectedGo.GetComponent<dragSceneItems>().selectedTextureList[thisSavedtexure].materialId;
            }

            for (int t = 0; t < thisSavedtexure.prodTextureUrls.Count; t++)
            {
                // Each thumb also receives its index t in prodTextureUrls and the clicked button's
                // object.
                productPannelScript.createThumb(thisSavedtexure.prodTextureUrls[t].thumburl,
                    thisSavedtexure.prodTextureUrls[t].textureurl, thisSavedtexure.prodTextureUrls[t].colorName,
                    clickedItem, t, clickedItem.gameObject, matId);

            }

            // Every drop-down button still showing the highlighted white-small sprite is reset to
            // the dark style first. The clicked button is styled afterwards, so it ends as the
            // only highlight even if it was already white.
            for (int i = 0; i < productPannelScript.createdDropDownList.Count; i++)
            {
                tk2dClippedSprite createdBtn = productPannelScript.createdDropDownList[i] as tk2dClippedSprite;
                if (createdBtn.CurrentSprite.name == "white-small")
                {
                    createdBtn.SetSprite("blue_pannel-bg");
                    createdBtn.color = Color.black;
                    createdBtn.gameObject.GetComponentInChildren<TextMesh>().GetComponent<Renderer>().material.color = Color.white;
                }
            }
            PositionTick();

            tk2dClippedSprite selectedBtn = clickedItem.GetComponent<tk2dClippedSprite>();
            selectedBtn.SetSprite("white-small");
            selectedBtn.color = Color.white;
            selectedBtn.gameObject.GetComponentInChildren<TextMesh>().GetComponent<Renderer>().material.color = Color.black;
        }
    }

    IEnumerator waitForcreatingThumbs(tk2dUIItem clicledItem)
    {
        yield return new WaitForSeconds(.5f);

    
        for (int i = 0; i < productPannelScript.createdThumbList.Count; i++)
        {
            tk2dSpriteFromTexture createdbtn = productPannelScript.createdThumbList[i] as tk2dSpriteFromTexture;
            string tetName = createdbtn.gameObject.GetComponent<save_actualTextureList>().NameToDisplay;
        }
    }

    void PositionTick()
    {
        // Every pairing of the selected object's materials with the created thumbs is checked. The
        // tick moves to each thumb whose saved texture path contains the material's main texture
        // name, so the last match wins. Materials without a named main texture never move it.
        foreach (Material savedmat in productPannelScript.selectedGo.GetComponent<Renderer>().materials)
        {
            for (int i = 0; i < productPannelScript.createdThumbList.Count; i++)
            {
                tk2dSpriteFromTexture createdbtn = productPannelScript.createdThumbList[i] as tk2dSpriteFromTexture;

                string tetName = createdbtn.gameObject.GetComponent<save_actualTextureList>().savedTexturePath;
                int indexint = savedmat.name.Substring(savedmat.name.LastIndexOf("(")).Length;

                if (savedmat.mainTexture != null && savedmat.mainTexture.name != string.Empty && tetName.Contains(savedmat.mainTexture.name))
                {
                    productPannelScript.tickSprite.transform.position = createdbtn.transform.position;
                }
            }
        }
    }

}
