/*
 * Plays the movie texture taken from this object's RawImage and loads the selvitoWebPage scene
 * once playback stops.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class SplashMoviePlayback : MonoBehaviour {
	private MovieTexture mt;

	public MovieTexture movTexture;
	private bool startedPlaying;

	void Start() {
		RawImage rawImg = GetComponent<RawImage>();
		mt = (MovieTexture)rawImg.mainTexture;
		mt.Play();
		startedPlaying = true;
	}

	void Update() {
		if(mt != null && startedPlaying && !mt.isPlaying) {
            print("PLAYBACK STOPED");
            // Clearing the flag first means the scene load is requested only once.
            startedPlaying = false;
            SceneManager.LoadScene("selvitoWebPage");
        }
	}
}
