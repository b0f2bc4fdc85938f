/*
 * Frames the play between the door and the ball. Start measures how far apart they are
 * horizontally and picks one of three cameras: a corner camera when the door is far to either
 * side, otherwise the main camera, which is then shifted toward the ball. While the session isn't
 * lost, Update eases the rig sideways to keep the ball within two units of the view edge.
 * enableCam reports which camera ended up active.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class CameraControl : MonoBehaviour
{
	public float m_DampTime = 0.2f;                 // Approximate time for the camera to refocus.
	public float m_ScreenEdgeBuffer = 4f;           // Space between the top/bottom most target and the screen edge.
	public float m_MinSize = 6.5f;                  // The smallest orthographic size the camera can be.
    private float doorToTopDis = 8;
    /// <summary>
    /// Margin kept between the ball and the main camera's side edge when the start position is set.
    /// </summary>
    private float doorToLineDis = 2;

    private Camera m_Camera;                        // Used for referencing the camera.
	private float m_ZoomSpeed;                      // Reference speed for the smooth damping of the orthographic size.
	private Vector3 m_MoveVelocity;                 // Reference velocity for the smooth damping of the position.
	private Vector3 m_DesiredPosition;              // The position the camera is moving towards.

    public GameObject door;
    public GameObject ball;
    /// <summary>
    /// Set to the last instance that ran Awake, so other code can reach the rig statically.
    /// </summary>
    public static CameraControl instance;


    public Camera leftConnorCam;
    public Camera rightConnorCam;

    
	void Awake ()
	{
        instance = this;
		m_Camera = GetComponentInChildren<Camera> ();
	}


	void FixedUpdate ()
	{
		//不自动移动和伸缩
	}


	void Move ()
	{
		// Smoothly transition to that position.
		transform.position = Vector3.SmoothDamp(transform.position, m_DesiredPosition, ref m_MoveVelocity, m_DampTime);
	}

	void Zoom ()
	{
		// Find the required size based on the desired position and smoothly transition to that size.
		float requiredSize = FindRequiredSize();
		m_Camera.orthographicSize = Mathf.SmoothDamp (m_Camera.orthographicSize, requiredSize, ref m_ZoomSpeed, m_DampTime);
	}

	/// <summary>
	/// Measures the door and the ball from the camera's own centre. For each, it takes the larger
	/// of the local vertical distance and the horizontal distance divided by aspect, then adds the
	/// edge buffer and floors the result at m_MinSize. For example, with aspect 2 and a target 10
	/// to the side, 10 / 2 = 5, plus 4 gives 9.
	/// </summary>
	float FindRequiredSize ()
	{
		Vector3 desiredLocalPos = Vector3.zero;

		float size = 0f;

        List<Vector3> targetPoints = new List<Vector3>();
        targetPoints.Add(door.transform.position);
        targetPoints.Add(ball.transform.position);



        for (int i = 0; i < targetPoints.Count; i++) {
            Vector3 targetLocalPos = transform.InverseTransformPoint(targetPoints[i]);

            Vector3 desiredPosToTarget = targetLocalPos - desiredLocalPos;

            size = Mathf.Max(size, Mathf.Abs(desiredPosToTarget.y));

            size = Mathf.Max (size, Mathf.Abs (desiredPosToTarget.x) / m_Camera.aspect);
        }

        size += m_ScreenEdgeBuffer;

        size = Mathf.Max(size, m_MinSize);
        return size;
	}

    void Start() {
        // This is the full view width, twice the half-width used in the other methods.
        float worldWidth = m_Camera.orthographicSize * m_Camera.aspect * 2;


        float disBetweenDoorAndPlayer = door.transform.position.x - ball.transform.position.x;

        // With size 6.5 and aspect 1.5, the width is 19.5 and the threshold is 19.5 - 7.665 =
        // 11.835. A door further than that to the right of the ball uses the left corner camera;
        // to the left, the right one.
        float enableMiddleCamDis = worldWidth - 3.665f - 4f;//3.665是中间传球位置的边界，4是预留edge

        if(disBetweenDoorAndPlayer > enableMiddleCamDis) {
            rightConnorCam.enabled = false;
            leftConnorCam.enabled = true;
            m_Camera.enabled = false;
            return;
        } else if(disBetweenDoorAndPlayer < -enableMiddleCamDis) {
            rightConnorCam.enabled = true;
            leftConnorCam.enabled = false;
            m_Camera.enabled = false;
            return;
        } else {
            m_Camera.enabled = true;
            rightConnorCam.enabled = false;
            leftConnorCam.enabled = false;
        }



        // Only the main-camera case reaches this step; the corner cases return before it.
        SetStartPositionAndSize();
    }

    /// <summary>
    /// Checks the right corner camera first, then the left, and falls back to the main camera.
    /// </summary>
    public Camera enableCam {
        get {
            if(rightConnorCam.enabled) {
                return rightConnorCam;
            } else if(leftConnorCam.enabled) {
                return leftConnorCam;
            } else {
                return m_Camera;
            }
        }
    }


    void Update() {
        if (!GameSession.instance.isLose)
            restrainX();
    }


    /// <summary>
    /// Shifts the rig along X so the ball is no more than half the view width minus doorToLineDis
    /// from centre, or centres X at 0 if it already is. With a half-width of 9.75, the limit is
    /// 7.75, so rig x 10 with ball x 0 moves to 7.75.
    /// </summary>
    public void SetStartPositionAndSize() {
        float worldWidth = m_Camera.orthographicSize * m_Camera.aspect;
        float toCenterDis = transform.position.x - ball.transform.position.x;
        if (transform.position.x - ball.transform.position.x > worldWidth - doorToLineDis) {

            transform.position = transform.position -
                                   new Vector3(toCenterDis - (worldWidth - doorToLineDis), 0, 0);

        } else if (transform.position.x - ball.transform.position.x < -(worldWidth - doorToLineDis)) {
            transform.position = transform.position -
                                   new Vector3(toCenterDis + (worldWidth - doorToLineDis), 0, 0);
        } else {
            transform.position = new Vector3(0, transform.position.y, transform.position.z);
        }

    }


    /// <summary>
    /// Reads the ball in camera space. When it comes within 2 units of a side edge, the target
    /// moves by the overshoot, and Lerp covers about deltaTime of the gap each frame, so the
    /// catch-up is gradual.
    /// </summary>
    void restrainX() {
        float worldWidth = m_Camera.orthographicSize * m_Camera.aspect;

        Vector3 ballPosInCamera = transform.InverseTransformPoint(ball.transform.position);
        Vector3 disPos = transform.position;
        float edge = 2;
        if (ballPosInCamera.x < -worldWidth + edge) {
            disPos.x -= -worldWidth + edge - ballPosInCamera.x;
        } else if (ballPosInCamera.x > worldWidth - edge) {
            disPos.x += ballPosInCamera.x - worldWidth + edge;
        }

        transform.position = Vector3.Lerp(transform.position, disPos, Time.deltaTime * 1f);
    }

}
