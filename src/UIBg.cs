/*
 * Keeps one background image and camera alive across scenes, hiding them in KickScene and showing
 * them in every other scene that loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class UIBg : MonoBehaviour {

	public static UIBg instance;


	public Camera cam;

	public Image bg;

	void Start () {
		// A later copy destroys itself, so only the first instance subscribes to sceneLoaded.
		if (instance != null) {
			Destroy (gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad (gameObject);
			SceneManager.sceneLoaded += onSceneLoaded;
		} 

	}

	void onSceneLoaded (Scene arg0, LoadSceneMode arg1){
		if (arg0.name == "KickScene") {
			hide ();
		} else {
			show ();
		}
	}

	public void show(){
		bg.gameObject.SetActive (true);
		cam.enabled = true;
	}

	public void hide(){
		bg.gameObject.SetActive (false);
		cam.enabled = false;
	}

}
