/*
 * Tracks which toolbar sprite was clicked last and restores the previous one's look when the
 * choice changes. Start finds the mainCamera and GridCamera objects by name, takes the clicker,
 * saveFunction and ActivateTools components from them, and sets the colours, so it must run before
 * storeSprite. The last clicked sprite and its name are static and shared by every instance.
 */
using UnityEngine;


public class toolfunctions : MonoBehaviour
{

  public static string lastFucntion;
  public static string CurrentFucntion;
   public tk2dUIItem currentUiItem;
   public tk2dUIItem lastUiItem;
  public static GameObject Reciver;
    public static GameObject gridCamReciver;
    public static GameObject lastGO;
  public static tk2dClippedSprite lastClickedToolSprite;
  public static string storedName;
  public tk2dClippedSprite startSprite;
  
   

  clicker shareScript;
  saveFunction saveFunctionsScript;
  ActivateTools activateToolScript;

  public TextMesh TitleText;
  public GameObject TransformGizmoBox;

  


void Start ()
{
  Reciver = GameObject.Find("mainCamera");
  gridCamReciver = GameObject.Find("GridCamera");
  shareScript = Reciver.GetComponent<clicker>();
  saveFunctionsScript = Reciver.GetComponent<saveFunction>();
  activateToolScript = gridCamReciver.GetComponent<ActivateTools>();
  orangeColor = new Color32(255,174,49,255);
  whiteColor = new Color32(255,255,255,255);
}


void toggleToolMenu(tk2dUIItem someitem)
{
  lastUiItem = someitem;

}


public static void ToggleFunctionOff(string privieousFn, GameObject thisObj)
{
  // Only the first value given is kept: once lastFucntion is set, later calls leave it unchanged.
  if(lastFucntion == null)
  {
    lastFucntion = privieousFn;
  }

}

Color32 orangeColor;
Color32 whiteColor;

public void storeSprite(tk2dClippedSprite clickedSprite, string awakeName,bool awakeBool)
{

  if(lastClickedToolSprite != null)
  {
   

    string n = string.Empty;
        // Removes the first "-hover", six characters, so a stored "x-hover" compares as "x".
        int i = storedName.IndexOf("-hover");
           if (i >= 0)
           {
              n = storedName.Remove(i, 6);

           }
           else
           {
            n = storedName;
           }

            // Leaving a TransformButtons tool for another kind hides the gizmo box, and clicking
            // a_pointer shows it.
            if(lastClickedToolSprite.tag == "TransformButtons" && clickedSprite.tag != "TransformButtons")
            {
            TransformGizmoBox.SetActive(false);
            }

            if(clickedSprite.name == "a_pointer")
            {
              TransformGizmoBox.SetActive(true);
            }

           // When the previous sprite's name lacks the stored base name, the new name is stored.
           // The previous sprite, its TextMesh child and all of its child clipped sprites are also
           // set back to white.
           if(!lastClickedToolSprite.name.Contains(n))
              {
           
             awakeBool = false;
            storedName = awakeName;
            lastClickedToolSprite.color = whiteColor;

            if(lastClickedToolSprite.gameObject.GetComponentInChildren<TextMesh>())
            {
              lastClickedToolSprite.gameObject.GetComponentInChildren<TextMesh>().color = whiteColor;
            }

            if(lastClickedToolSprite.gameObject.GetComponentInChildren<tk2dClippedSprite>() != null)
            {
             
             lastClickedToolSprite.gameObject.GetComponentInChildren<tk2dClippedSprite>().color = whiteColor;
               tk2dClippedSprite[] allchilds = lastClickedToolSprite.gameObject.GetComponentsInChildren<tk2dClippedSprite>();
                    foreach (tk2dClippedSprite child in allchilds)
                        {
                            child.color = whiteColor;
                     }

            }
           

            

            

            
              }

         // Going from share or save to a_pointer closes that tool's UI. Leaving freehand or
         // straight_room turns the freehand constructor off, whatever the new tool is.
         if(lastClickedToolSprite.name == "f_share" && clickedSprite.name == "a_pointer")
            {
              ConfigStatics.PrintIt("toolfunctions","share");
              shareScript.HideCameraTools();
            }
            else if(lastClickedToolSprite.name == "d_save" && clickedSprite.name == "a_pointer")
            {
              ConfigStatics.PrintIt("toolfunctions","save");
             saveFunctionsScript.RemoveSaveMenu();
          
            }
            else if(lastClickedToolSprite.name == "e_freehand" || lastClickedToolSprite.name == "straight_room")
            {

              activateToolScript.ToggleFHConstructourOff();

              
            }



        lastClickedToolSprite = clickedSprite;


      if(clickedSprite.name == "f_share")
      {
        
      }
      else if(clickedSprite.name == "d_save")
      {
        TitleText.text = "Save";
      }


    }
    else
    {

     

      // On the first call there is nothing to reset yet, so only the sprite and name are stored.
      lastClickedToolSprite = clickedSprite;

      storedName = awakeName;
    }
}

}
