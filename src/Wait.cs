/*
 * Coroutine that yields each frame until sec seconds of real time pass, ignoring Time.timeScale.
 */
using System.Collections;
using UnityEngine;
public static class Wait {
  public static IEnumerator WaitForSecRealtime( float sec ) {
    var waitTime = Time.realtimeSinceStartup + sec;
    while( Time.realtimeSinceStartup<waitTime ) {
      yield return null;
    }
  }
}
