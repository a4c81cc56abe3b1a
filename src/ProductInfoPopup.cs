/*
 * Shows a shared product info panel while the pointer is over this product image, and hides it
 * when the pointer leaves. The panel's widgets live on the productXmlParser of the object named
 * mainCamera, which Start finds, so Start must run before any hover or getLogo call. On hover, the
 * Product is taken from sendmessageMain.thisRef and handed to dragProductsImage.saveProductName,
 * and its texture, title, id and size fill the panel. getLogo is a coroutine that downloads an
 * image into the same panel sprite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using weltaNor;


public class ProductInfoPopup : MonoBehaviour
{
    public Product thisProduct;
    private productXmlParser xmlparserScript;
    private dragProductsImage dragproductScript;

    // Use this for initialization
    void Start()
    {
        xmlparserScript = GameObject.Find("mainCamera").GetComponent<productXmlParser>();
        dragproductScript = gameObject.GetComponent<dragProductsImage>();
    }

    void OnMouseEnter()
    {
        if (!dragproductScript.productDown)
        {
            displayPopup();
        }
    }

    void OnMouseExit()
    {
        hidePopup();
    }

    void displayPopup()
    {
        if (!xmlparserScript.productInfoObj.activeSelf)
        {
            xmlparserScript.productInfoObj.SetActive(true);
        }
        thisProduct = (Product)gameObject.GetComponent<sendmessageMain>().thisRef;

        dragproductScript.saveProductName(thisProduct);

        Texture tt = gameObject.GetComponent<tk2dSpriteFromTexture>().texture;

        xmlparserScript.productImageSprite.texture = tt;
        // The sprite is rebuilt after its texture is swapped.
        xmlparserScript.productImageSprite.ForceBuild();
        string titlestrname = thisProduct.title;
        var titleop = titlestrname;
        // Titles of 16 or more characters are cut to their first 14 plus "...", so a 20-character
        // title becomes 17 characters and a 15-character title is kept whole.
        if (titleop.Length >= 16)
        {
            titleop = titlestrname.Substring(0, 14) + "...";
        }
        xmlparserScript.productTitle.text = titleop;
        xmlparserScript.productDescription.text = "id " + thisProduct.id;

        var dimens = "L:" + thisProduct.product_size.size_length.val + " W:" + thisProduct.product_size.size_Width.val + " H:" + thisProduct.product_size.size_height.val;

        xmlparserScript.productDaimensions.text = dimens;
    }

    void hidePopup()
    {
        xmlparserScript.productInfoObj.SetActive(false);
    }

    public IEnumerator getLogo(string logo)
    {
        ConfigStatics.PrintIt("productinfopopup", "logo is  " + logo);
        // This placeholder is replaced by the downloaded texture on success; on failure the panel
        // sprite keeps whatever it showed before.
        Texture2D texture = new Texture2D(195, 97);
        // Newlines, carriage returns and spaces are stripped from both ends so they do not become
        // part of the requested URL.
        logo = logo.Trim(new char[] { '\n', '\r', ' ' });
        UnityWebRequest www1 = UnityWebRequestTexture.GetTexture(logo.Trim());
        www1.chunkedTransfer = false;
        yield return www1.SendWebRequest();
        Debug.Log(www1.url);
        ConfigStatics.PrintIt("productinfopopup", www1.url.Trim(new char[] { '\n', '\r', ' ' }));
        // The texture is taken only when the request succeeded.
        if (www1.isNetworkError || www1.isHttpError)
        {
            yield break;
        }
        texture = ((DownloadHandlerTexture)www1.downloadHandler).texture;
        ConfigStatics.PrintIt("productinfopopup", xmlparserScript.productImageSprite);
        xmlparserScript.productImageSprite.texture = texture;
        xmlparserScript.productImageSprite.ForceBuild();
    }

}
