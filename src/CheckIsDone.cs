using DG.Tweening;
using UnityEngine;

/// <summary>
/// This component defines no behaviour; its Start and Update methods are empty.
/// </summary>
public class CheckIsDone : MonoBehaviour {
    private GameObject ball;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
