using UnityEngine;

public class TestAngleVel : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        // Spins about the body's own local X axis at one radian per second, re-aimed each frame as
        // the rotation changes.
        GetComponent<Rigidbody>().angularVelocity = transform.rotation * new Vector3(1,0,0);
	}
}
