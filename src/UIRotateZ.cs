/*
 * Rotates the image around z by -0.05 degrees each frame. On every enable it sets the image
 * transparent, waits 0.1 seconds, then fades it in over one second.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class UIRotateZ : MonoBehaviour {

 	private float spd = -0.05F;

	IEnumerator Fade () {
		GetComponent<Image> ().DOFade (0F, 0F);
		yield return new  WaitForSeconds (0.1F);

		GetComponent<Image> ().DOFade (1F, 1F);

	}

    void OnEnable(){
		resetAlpha ();
	}

	public void resetAlpha(){
		StartCoroutine (Fade ());
	}

	
	// Update is called once per frame
	void Update () {
		
       

        transform.rotation *= Quaternion.Euler(0,0,spd);

	}
}
