/*
 * Shows a one-time tutorial only in academy mode and removes it once the player drags more than 30
 * pixels while holding the button.
 */
using UnityEngine;

public class BullEyeTuto : MonoBehaviour {
	private bool _isDown;
	Vector3 _startPos = Vector3.zero;

	string key = "bulleye_tuto";

	// Use this for initialization
	void Start () {
	    if(GameSession.mode != GameMode.ACADEMY) {
            Destroy(gameObject);
            return;
        }

        if(PlayerPrefs.HasKey(key)) {
            Destroy(gameObject);
            return;
        }

        // It is marked seen on first showing, so it never returns even if no drag happens.
        PlayerPrefs.SetInt(key, 1);

    }
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetMouseButtonDown(0)) {
			_startPos = Input.mousePosition;
			_isDown = true;
		} else if(Input.GetMouseButtonUp(0)) {
			_isDown = false;
		}

		if(_isDown && Vector3.Distance(_startPos, Input.mousePosition) > 30)
            Destroy(gameObject);
        
    }
}
