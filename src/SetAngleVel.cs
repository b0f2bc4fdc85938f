/*
 * Eases a rigidbody's angular velocity from zero toward targetAngleVel over 0.2 seconds, then
 * removes itself; it also removes itself on any contact with a collider outside the "ground"
 * layer.
 */
using UnityEngine;

// 设置
public class SetAngleVel : MonoBehaviour {

	Rigidbody _rig;
	// 开始时间,
	float _startTime;

	// 目标角度
	public Vector3 targetAngleVel = new Vector3 ();

	void Start () {
		_startTime = Time.time;
		_rig = GetComponent<Rigidbody> ();
		_rig.angularVelocity = Vector3.zero;
	}

	float totalTime = 0.2f;

	// Update is called once per frame
	void FixedUpdate () {
		// Lerps from the current value, so the pull grows over time; at 0.1 seconds, percent is
		// 0.5.
		float percent = (Time.time - _startTime) / totalTime;
		if (percent > 1) {
			percent = 1;
			// 结束脚本
			GameObject.Destroy (this);
		}
		_rig.angularVelocity = Vector3.Lerp (_rig.angularVelocity, targetAngleVel, percent);
	}

	void OnCollisionEnter (Collision collision){
		foreach (ContactPoint contact in collision.contacts) {
			// 如果和任何不是地面发生碰撞, 直接在移除.
			if (contact.otherCollider.gameObject.layer != LayerMask.NameToLayer ("ground") ) {
				GameObject.Destroy (this);
				break;
			}
		}
	}
}
