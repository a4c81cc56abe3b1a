/*
 * Draws a "Next Level" button through StandardGUI that fades in as the background fades out. One
 * click marks level 0 complete, unlocks level 1, loads "Level2" and then destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class LoadNextLevel : MonoBehaviour {

    bool done;
    Color col;


    void    Start() { if(!StandardGUI.instance) Destroy(this); }

    void    OnGUI() {
    if(!done) {
      GUI.matrix = StandardGUI.instance.guiMatrix;
      GUI.skin = StandardGUI.instance.mySkin;
      col = GUI.color;
      // An opacity of 0.25 gives alpha 0.75; at full opacity the button is not drawn.
      col.a = 1-StandardGUI.instance.currentBGOpacity;
      GUI.color = col;
      if(col.a>0) {
        if(GUI.Button(StandardGUI.instance.ScaleRectBottomRight(new Rect(-210, -52, 200, 42)), "Next Level")) {
          done = true;
          StartCoroutine(InitiateLoading());
        }
      }
    }
  }


  IEnumerator    InitiateLoading() {
    LevelStatus .Complete(0); // "Level 1"  is level 0
    LevelStatus .Unlock(1); // "Level 2" is level 1
    transform .parent = GameObject .FindWithTag("GUI") .transform;
    yield return StartCoroutine(StandardGUI.instance.LoadLevel("Level2"));
    Destroy(gameObject);
  }

}
