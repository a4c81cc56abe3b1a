/*
 * Downloads a product's thumbnail and shows it on the tk2d sprite of the same GameObject. Start
 * caches that sprite, so it must run before ChangeTexture; ChangeTexture then starts getThumLogo,
 * which fetches the image, falls back to a blank texture on error, scales it to 180x180 and
 * rebuilds the sprite.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using System;
using System.Collections.Generic;

public class WallTextureThumbnail : MonoBehaviour
{
	private tk2dSpriteFromTexture thisSprite;
	private productInfopannel productPannelScript;

    // Use this for initialization
    void Start()
	{
		thisSprite = GetComponent<tk2dSpriteFromTexture>();
        productPannelScript =mousePointer.guiCamera.GetComponent<productInfopannel>();
    }
   
    // Update is called once per frame
    void Update()
    {

    }
    public void ChangeTexture(weltaNor.Product thisProduct)
	{
		StartCoroutine(getThumLogo(thisProduct.thumbnailPath, thisSprite));
	}
    public IEnumerator getThumLogo(string logoPath, tk2dSpriteFromTexture whichSprite)
    {
        // A null path ends the coroutine before any request, leaving the sprite unchanged.
        if (logoPath == null) yield break;
        // Blank 180x180 fallback, kept only when the download reports an error.
        Texture2D texture = new Texture2D(180, 180);
		string logo = logoPath.Trim('\n', '\r',' ').Trim();
        UnityWebRequest www1 = UnityWebRequestTexture.GetTexture( logo.Trim());
        www1.chunkedTransfer = false;

        yield return www1.SendWebRequest();
        string originalPath = logo;
        string fileWith = originalPath.Substring(originalPath.LastIndexOf("/") + 1);
		int indexOfDot = fileWith.LastIndexOf(".");
		// Length of the extension including its dot, or 0 when there is none; for
		// "img/chair.small.png", fileWith is "chair.small.png", this is 4 and fileName becomes
		// "chair.small".
		int substrLenafterdot = indexOfDot < 0 ? 0 : fileWith.Substring(indexOfDot).Length;
		string fileName = fileWith.Substring(0, fileWith.Length - substrLenafterdot );
		
		texture.name = fileName;

        if (www1.error == null)
        { texture = ((DownloadHandlerTexture)www1.downloadHandler).texture; }
        TextureScale.Bilinear(texture, 180, 180);
        if (whichSprite != null)
        {
            whichSprite.texture = texture;
            whichSprite.ForceBuildWithTexture(texture);
        }
    }
}
