/*
 * Plays a non-looping pain animation with collision off and the rigidbody frozen, then after two
 * seconds restores both and switches to EnemeyPlayerAI.
 */
using UnityEngine;
using System.Collections;

public class PainAI : BaseAI 
{
	// Use this for initialization
	IEnumerator Start () 
	{
		yield return null;
		Invoke ("reset", 2.0f);//设置2秒后重置
		// disableAni stays true here; reset does not clear it.
		GetComponent<BasePlayer> ().disableAni = true;
		_ani.playAni ("pain", false, null);
		GetComponent<Collider> ().enabled = false;
		GetComponent<Rigidbody> ().isKinematic = true;
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
	}

	void reset()
	{
		GetComponent<Collider> ().enabled = true;
		GetComponent<Rigidbody> ().isKinematic = false;
		// 进入下一AI状态
		setAI<EnemeyPlayerAI> ();
	}
}
