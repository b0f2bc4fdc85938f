using UnityEngine;

public class DynamicShadowLight : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
}
