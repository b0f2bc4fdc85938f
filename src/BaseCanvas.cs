/*
 * Points this canvas at the shared UI camera on start and after each scene load, and optionally
 * plays the slide sound once on start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class BaseCanvas : MonoBehaviour 
{
	public  bool playSound = true;
	void Start()
	{
		if (UICamera.Instance != null) 
		{
			GetComponent<Canvas> ().worldCamera = UICamera.Instance.GetComponent<Camera> ();
		}
		SceneManager.sceneLoaded += onLevelLoaded;
		if (playSound) {
			SoundManager.playSound (SoundManager.instance.slide, 0f, 1f, 1f);
		}

	}

	void onLevelLoaded(Scene arg0,LoadSceneMode arg1)
	{
		if (UICamera.Instance != null) 
		{
			GetComponent<Canvas> ().worldCamera = UICamera.Instance.GetComponent<Camera> ();
		}
	}

	void OnDestroy()
	{
		// Unsubscribes from the static sceneLoaded event so it stops calling this destroyed
		// canvas.
		SceneManager.sceneLoaded -= onLevelLoaded;
	}
}
