/*
 * Gives a panel button a hover state. On enter it swaps to the "-hover" sprite, shows the
 * sendmessageMain name as its label and widens the sprite to fit. On exit it restores the sprite
 * captured in Start, the currentName label and an x scale of 1.
 */
using UnityEngine;

public class pannelButtonHover : MonoBehaviour
{
    private tk2dSpriteDefinition awakeSprite;
    private tk2dClippedSprite buttonSprite;

    public string currentName;
    // Start is called before the first frame update
    void Start()
    {
        buttonSprite = gameObject.GetComponent<tk2dClippedSprite>();
        awakeSprite = buttonSprite.CurrentSprite;
    }

    void OnMouseEnter()
    {
        
      
        string currentSpriteName = buttonSprite.CurrentSprite.name;
        // Skipped when the sprite name already contains "-hover", so the suffix is never doubled.
        if (!buttonSprite.CurrentSprite.name.Contains("-hover"))
        {
            buttonSprite.SetSprite(currentSpriteName + "-hover");

            GetComponentInChildren<TextMesh>().text = GetComponent<sendmessageMain>().thisName;
            if (currentName != GetComponent<sendmessageMain>().thisName)
            {
                // Width follows the label: an x extent of 0.65 gives 0.65 / 1.3 + 0.05 = 0.55.
                // Skipped when the shown name already equals currentName.
                buttonSprite.scale = new Vector3((GetComponentInChildren<TextMesh>().GetComponent<Renderer>().bounds.extents.x * 1.0f / 1.30f) + 0.05f, buttonSprite.scale.y, buttonSprite.scale.z);
            }
        }
    }

    void OnMouseExit()
    {
        buttonSprite.SetSprite(awakeSprite.name);
        GetComponentInChildren<TextMesh>().text = currentName;
        buttonSprite.scale = new Vector3(1, buttonSprite.scale.y, buttonSprite.scale.z);
    }
}
