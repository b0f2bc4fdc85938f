/*
 * Plays the click sound whenever the Button on the same object is clicked, and removes the
 * listener on destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BtnSound : MonoBehaviour
{

	Button btn;
	void Start ()
	{
		btn = GetComponent<Button> ();
		if (btn != null) {
			btn.onClick.AddListener (onClick);
		}
	}
	void onClick ()
	{
		SoundManager.playSound (SoundManager.instance.btnClickSound,0f,1f,1f);
	}

	void OnDestroy()
	{
		if (btn != null) {
			btn.onClick.RemoveListener (onClick);

		}
	}
}
