/*
 * After 0.1 seconds plays the non-looping stagger animation, then switches to PlayerRestAI from
 * its completion callback.
 */
using UnityEngine;
using System.Collections;

public class PlayerStagger : BaseAI {

	// Use this for initialization
	IEnumerator Start () 
	{
		yield return new WaitForSeconds (0.1f);
		GetComponent<BasePlayer>().disableAni = true;
		_ani.playAni("stagger", false, ()=>{
			setAI<PlayerRestAI>();
			});
	}
}
