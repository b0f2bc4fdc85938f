/*
 * onAniEnd hides this object; onAniEnd2 destroys its parent, taking this object with it.
 */
using UnityEngine;

public class DisableWhenAniEnd : MonoBehaviour {

	public void onAniEnd () {
		gameObject.SetActive (false);
	}

	public void onAniEnd2 () {
			Destroy (transform.parent.gameObject);
	}
}
