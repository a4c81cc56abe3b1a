/*
 * Polls each frame until ParseXML reports its supplier list as done, then builds one clickable
 * tk2d sprite per supplier logo, one per Update call, and places them left to right inside a
 * scrollable area. createSingleLogos reads supplier[i] and returns false while the current logo is
 * still missing or more suppliers remain. It returns true after the last supplier, which sets
 * doneLogo and stops further calls. Each sprite gets a website component that receives the
 * supplier's link and opens it on click.
 */
using UnityEngine;


/// <summary> 
/// Demo controller that demonstrates some basic functionality
/// </summary>
public class AddRuntimeLogos : tk2dUIBaseDemoController {
    public tk2dUIScrollableArea autoScrollableArea;
    public GameObject spriteInstance;
    public tk2dUILayout spriteInstanceUILayout;

    private tk2dSpriteCollectionData spriteCollectionInstance = null;
    public tk2dCamera Cam1;
	/// <summary>
	/// Index of the next supplier to turn into a sprite; it advances only after a sprite has been
	/// built, so a supplier is never skipped.
	/// </summary>
	private int i = 0;
	public GameObject thumbStartPos;
	private Vector3 thumb_start;
		
	public float logo_space = 2.8f;
	/// <summary>
	/// Running x position of the next logo, advanced by logo_space after each one; for example the
	/// third logo sits at 0.45 + 2 * 2.8 = 6.05.
	/// </summary>
	public float xpos = 0.45f;
	public float ypos = -1.033597f;
	public float thumb_step = -0.02431622f;
	
	bool doneLogo=false;
    void Start()
    {
		i = 0;
		thumb_start.y = 0;
		thumb_start.x = 0.1901478f;
		thumb_start.z = 0;
		
    }
	/* a way of continuously checking for new input
	* inspired by
	* http://answers.unity3d.com/questions/203798/c-events-c-message-system-which-is-better-for-pe.html
	*/
	void Update(){
		// doneLogo stays false until createSingleLogos returns true, so after the last supplier
		// this block never runs again.
		if(ParseXML.done == true && doneLogo == false)
		{
			doneLogo = createSingleLogos();
		}
	}
	private bool createSingleLogos()
	{
		Supplier supplier = ParseXML.supplier[i];
				
		// Logos arrive from separate download coroutines after done is set. A null logo returns
		// false without advancing i, so the same supplier is retried next frame.
		if(supplier.logo == null)
		{
			return false;
		}

		Texture2D tex = supplier.logo;
		// The first logo creates a sprite collection with one texture slot per supplier; later
		// logos each create their own single-sprite collection.
		if (i == 0)
		{
			tk2dSpriteCollectionSize size = tk2dSpriteCollectionSize.ForTk2dCamera(Cam1);
			var spr_name = new string[]{supplier.title};  
			var spr_region = new Rect[] { new Rect(0, 0, tex.width, tex.height) };
			var anchor = new Vector2[] { new Vector2(0, spr_region[0].height) };
			
			spriteCollectionInstance = tk2dSpriteCollectionData.CreateFromTexture(tex, size, spr_name, spr_region, anchor);
			//textures
			spriteCollectionInstance.textures = new Texture[ParseXML.supplier.Length];
			// The texture array is sized to the supplier count and this logo goes into slot 0,
			// since i is 0 here.
			spriteCollectionInstance.textures.SetValue(tex, i);
		}
		else
		{
			spriteCollectionInstance = tk2dSpriteCollectionData.CreateFromTexture(tex, tk2dSpriteCollectionSize.ForTk2dCamera(Cam1),
				new string[]{supplier.title}, new Rect[] { new Rect(0, 0, tex.width, tex.height) }, new Vector2[] { new Vector2(0, tex.height) });
			spriteCollectionInstance.textures.SetValue(tex, 0);	
		}
		
    	 
		GameObject go = new GameObject(supplier.title);
		go.transform.parent = spriteInstance.transform;
		// The sprite is parented under spriteInstance, so xpos and ypos are local to that object.
		go.transform.localPosition = new Vector3(xpos, ypos, -1.75f);
		tk2dSprite spr = go.AddComponent<tk2dSprite>();
		spr.SetSprite(spriteCollectionInstance, 0);

		tk2dUIItem uiItem = go.AddComponent<tk2dUIItem>();
		uiItem.isHoverEnabled = true;
		// Clicks are sent as a message named load_link to the sprite's own GameObject, where the
		// website component added below handles it.
		uiItem.sendMessageTarget = go;	// or gameObject is default
		uiItem.SendMessageOnClickMethodName = "load_link";
		uiItem.InternalSetIsChildOfAnotherUIItem(true);
		BoxCollider col = go.AddComponent<BoxCollider>();
		col.isTrigger = true;
		go.AddComponent<website>();
		// SendMessage reaches setWebsite on the website component only because that component was
		// added to the same GameObject on the line above; the order matters.
		uiItem.SendMessage("setWebsite", supplier.website);
		// add in order of layoutitems: every logo sits in the one layout, which the container takes once
		tk2dUILayout layout = spriteInstanceUILayout;
		// The layout holding all logos is added to the scroll container only once, on the first
		// logo, at the end of its current items.
		if (i == 0)
			autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex(layout, tk2dUILayoutItem.FixedSizeLayoutItem(),
			autoScrollableArea.ContentLayoutContainer.ItemCount);
		DoSetActive(layout.transform, true);
		
		xpos += logo_space;
		i++;
		// After the fifth logo the visible length is fixed at the x reached so far, 0.45 + 5 * 2.8
		// = 14.45.
		if(i==5)
		{
			autoScrollableArea.VisibleAreaLength = xpos;
		}
		
		if(i<ParseXML.supplier.Length){
			return false;
		}
		else
		{
			// Content length is the final xpos; with 8 suppliers that is 0.45 + 8 * 2.8 = 22.85.
			autoScrollableArea.ContentLength = xpos;
		}
			
		return true;
	}
  
}
