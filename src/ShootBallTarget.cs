/*
 * Marker loaded from a prefab that hovers 3 units above a target object and turns to face away
 * from the active camera on the horizontal plane. It pops in with a scale tween, then shrinks and
 * destroys itself once the game session ends.
 */
using UnityEngine;
using DG.Tweening;

public class ShootBallTarget : MonoBehaviour {

	public Transform targetTrans;
	Transform _myTrans;

	public static ShootBallTarget create(GameObject target){
		GameObject origin=Resources.Load<GameObject>("prefabs/ShootBallTarget");
		GameObject sb_target=GameObject.Instantiate(origin);
		ShootBallTarget sbt=sb_target.GetComponent<ShootBallTarget>();
		sbt.targetTrans=target.transform;
		return sbt;
	}

	bool _end;
	void Start () {
		_myTrans=transform;
		// Calling `Update` here, after `_myTrans` is set, places the marker before its first
		// rendered frame.
		Update();
		transform.localScale=Vector3.one*0.02f;
		transform.DOScale(1,1f).SetEase(Ease.OutBack);
	}
	
	// Update is called once per frame
	void Update () {
		_myTrans.position=targetTrans.position+Vector3.up*3;
		Vector3 f=-InitScene.instance.enableCam.transform.forward;
		// Zeroing y keeps the marker upright.
		f.y=0;
		_myTrans.forward=f.normalized;
		// `_end` makes the shrink tween start only once, even though `isEnd` stays true on later
		// frames.
		if(!_end&&GameSession.instance.isEnd){
			_end=true;
			transform.DOScale(.01f,.5f).SetEase(Ease.InBack).OnComplete(destory);
		}
	}

	void destory(){
		GameObject.Destroy(gameObject);
	}
}
