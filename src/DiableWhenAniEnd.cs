/*
 * Hides its own GameObject whenever onAniEnd is called.
 */
using UnityEngine;

public class DiableWhenAniEnd : MonoBehaviour {
		
		public void onAniEnd () {
				gameObject.SetActive (false);
		}
}
