/*
 * Extends ACam with a side camera that works out the horizontal bounds of the playable area from
 * what it can see. For pass-or-dribble levels it first moves itself to a random spot, so the
 * bounds are measured from that new position. getMinX and getMaxX slant those bounds with depth,
 * using a fixed 20 degree angle. In league mode, after a win, Update slowly centres the view on
 * the teammate holding the ball while zooming in and tilting.
 */
using UnityEngine;

public class SideCam : ACam
{
    private Camera _cam;
    private float _totalX;

    private Quaternion _orgQuaternion;
    private float _orgOrthographicSize;
    //用來決定左右角度
    private Vector3 _referPos;
    /// <summary>
    /// Angle in degrees that is used both to shift the reference point and to slant the x bounds.
    /// </summary>
    float _camRotateY = 20f;

    /// <summary>
    /// Stays 0 until the first frame with a win, and is then the time the 0.5 second delay in
    /// Update counts from.
    /// </summary>
    float _startTime = 0;

    public bool isLeftCam = true;

    public override void init()
    {
        _cam = GetComponent<Camera>();


        _orgOrthographicSize = _cam.orthographicSize;
        _orgQuaternion = _cam.transform.rotation;

        // This must run before any viewport measurement, because it moves the camera and the
        // bounds below depend on where the camera is.
        if (levelData.isPassOrDribble)
        {
            initPosForPassOrDribble();
        }

        // World width of the bottom edge of the view, found by projecting viewport x=0 and x=1.
        _totalX = getWorldPosByViewPort(_cam, new Vector3(1, 0, 0)).x - getWorldPosByViewPort(_cam, new Vector3(0, 0, 0)).x;

        var viewPortZeroPos = getWorldPosByViewPort(_cam, new Vector3(0, 0, 0));
        var viewPortMax = getWorldPosByViewPort(_cam, new Vector3(1, 1, 0));

        initReferPos();
        var pos = _referPos;
        // The x range is centred on the reference point, and z runs from the bottom of the view up
        // to the reference depth.
        _minX = pos.x - _totalX / 2;
        _maxZ = pos.z;
        _minZ = viewPortZeroPos.z;
        _maxX = pos.x + _totalX / 2;

        // Called last, after all four bounds have been set.
        base.init();
    }

    private void initReferPos()
    {
        // Starts at the top-centre of the view. If that lies beyond the door it is pulled back to
        // the door's z and moved sideways by the depth difference times tan(20°); for example, 10
        // units past the door moves it about 3.64 units, to the left for the left camera.
        var referPos = getWorldPosByViewPort(_cam, new Vector3(0.5f, 1, 0));

        if (referPos.z > door.transform.position.z) {
            var doorZ = door.transform.position.z;
            var difZ = referPos.z - doorZ;

            var difX = difZ * Mathf.Tan(_camRotateY * Mathf.Deg2Rad);
            if (isLeftCam)
            {
                referPos.x -= difX;
            }
            else 
            {
                referPos.x += difX;
            }
            referPos.z = doorZ;
        }

        _referPos = referPos;
    }

    private void initPosForPassOrDribble()
    {
        var pos = transform.localPosition;
        
        // Gives a depth anywhere between -160 and -133.
        var zValue = Random.Range(-133f, -160f);
        pos.z = zValue;


        if (!isLeftCam)
        {
            // The sideways margin is 34 minus the x of the view's right edge, less 0.5. For
            // example, if the right edge is at x=20 the offset is random within ±13.5. The left
            // camera uses its left edge instead.
            var limitedX = (34 - getWorldPosByViewPort(_cam, new Vector3(1, 0, 0)).x) - 0.5f;

            var minX = -limitedX;
            var maxX = limitedX;

            pos.x += Random.Range(minX, maxX);
        }
        else
        {
            var limitedX = (34 + getWorldPosByViewPort(_cam, new Vector3(0, 0, 0)).x) - 0.5f;
            var minX = -limitedX;
            var maxX = limitedX;

            pos.x += Random.Range(minX, maxX);
        }

		transform.localPosition = pos;
    }

    void Update()
    {
        if (GameSession.instance.isWin && _startTime == 0) {
            _startTime = Time.time;
        }

        // Pass and dribble levels keep resetting the start time and never follow the ball.
        if (levelData.isPass || levelData.isDribble) {
            _startTime = Time.time;
            return;   
        }

        if ((Time.time - _startTime) < 0.5f) {
            return;
        }

        if (GameSession.mode == GameMode.LEAGUE && _cam != null && _cam.enabled && GameSession.instance.isWin && GameSession.instance.HoldingBallTeamMate != null)   
        {
            var centerPos = getWorldPosByViewPort(_cam, new Vector3(.5f, .5f, .5f));
            // The offset from the camera to the world point at the centre of its view. Subtracting
            // it from the holder's position gives the camera position that would put the holder at
            // the centre, with the camera's height kept.
            var difPos = centerPos - transform.position;

            var newPos = GameSession.instance.HoldingBallTeamMate.transform.position - difPos;

            newPos.y = transform.position.y;
            // Moving a deltaTime-scaled fraction of the way each frame eases the camera toward its
            // target, and the same applies to the zoom (70% of the original size) and to the extra
            // 10° tilt.
            transform.position = Vector3.Lerp(transform.position, newPos, Time.deltaTime * 1);
            _cam.orthographicSize = Mathf.Lerp(_cam.orthographicSize, _orgOrthographicSize * 0.7f, Time.deltaTime * 0.8f);
            _cam.transform.rotation = Quaternion.Lerp(_cam.transform.rotation, _orgQuaternion * Quaternion.Euler(10, 0, 0), Time.deltaTime * 0.5f);
        }
    }

    public override void putBall(GameObject door, GameObject ball)
    {
        Transform ballT = ball.transform;
        Vector3 pos = ratioToPos(levelData.ballPos);

        Vector3 up = Vector3.up;
        var ballBounds = ball.GetComponent<MeshRenderer>().bounds;
        var ballSize = ballBounds.size;
        // Lifts the ball by half the height of its render bounds so that it sits on the level
        // point instead of sinking into it.
        Vector3 position = pos + up * ballSize.y * .5f;

        ball.transform.position = position;
        ballT.position = position;

        GameSession.instance.realBallPos = ball.transform.position;

    }

    public override float getMaxX(float z)
    {
        // Points nearer the camera than the reference depth give a positive difference, so the
        // bound moves left for the left camera and right for the right camera by difZ·tan(20°).
        var difZ = _referPos.z - z;
        var difX = (difZ) * Mathf.Tan(_camRotateY * Mathf.Deg2Rad);
        if (isLeftCam)
        {
            return _maxX - difX;
        }
        return _maxX + difX;
    }

    public override float getMinX(float z)
    {
        // Uses the same slant as getMaxX, so the width of the range stays the same at every depth.
        var difZ = _referPos.z - z;
        var difX = (difZ) * Mathf.Tan(_camRotateY * Mathf.Deg2Rad);
        if (isLeftCam)
        {
            return _minX - difX;
        }
        return _minX + difX;
    }
}
