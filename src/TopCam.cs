/*
 * Camera that eases toward the position, rotation and orthographic size of a camera passed to
 * startLerp, which also disables that target camera.
 */
using UnityEngine;

public class TopCam : MonoBehaviour
{
    public Camera _targetCam;
    float _startTime;
    float _duration = 5;
    float _startSize;
    Quaternion _startQuaternion;
    Vector3 _startPos;

    public void startLerp(Camera t)
    {
        _targetCam = t;
        _targetCam.enabled = false;
        _startTime = Time.time;

        _startSize = this.GetComponent<Camera>().orthographicSize;
        _startPos = this.transform.position;
        _startQuaternion = this.transform.rotation;
    }

    void Update()
    {
        // Start values are reread every frame, so each frame closes only a fraction of the
        // remaining gap. At 60 fps, position closes about 3.3% and size about 1.7%, approaching
        // the target without reaching it. _targetCam must be set by startLerp before this runs.
        _startSize = this.GetComponent<Camera>().orthographicSize;
        _startPos = this.transform.position;
        _startQuaternion = this.transform.rotation;
        this.transform.position = Vector3.Lerp(_startPos, _targetCam.transform.position, Time.deltaTime * 2);
        this.GetComponent<Camera>().orthographicSize = Mathf.Lerp(_startSize, _targetCam.orthographicSize, Time.deltaTime);
        this.transform.rotation = Quaternion.Lerp(_startQuaternion, _targetCam.transform.rotation, Time.deltaTime * 2);
    }

}
