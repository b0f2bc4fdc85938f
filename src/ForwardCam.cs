/*
 * Positions an orthographic match camera relative to the door and, after a league win, drifts it
 * toward the teammate holding the ball. init caches the camera and its starting size and rotation,
 * sets x from the level's forward camera type, pushes z back for pass and dribble levels, then
 * derives the x/z bounds from the placed view before calling the base init. Update later eases
 * position, zoom and pitch each frame, measured against the cached originals. putBall places the
 * ball from the level's ratio position, or on a fixed spot for penalties.
 */
using System.Collections;
using UnityEngine;


public class ForwardCam : ACam
{
    /// <summary>
    /// Rotation and size captured in init before any repositioning; Update tilts and zooms relative
    /// to these, not to the current values, so its targets stay fixed while it lerps.
    /// </summary>
    private Quaternion _orgQuaternion;

    private float _orgOrthographicSize;

    private Camera _cam;

    private float _startTime;

    public bool isLeftCam = true;

    public ForwardCam()
    {
    }

    public override void init()
    {
        this._cam = base.GetComponent<Camera>();
        this._orgOrthographicSize = this._cam.orthographicSize;
        this._orgQuaternion = this._cam.transform.rotation;
        this.setInitPosForX(this.levelData.forwardCamType);
        this.setInitPosForZ(this.levelData.isPass || this.levelData.isDribble);
        // Must run after both position setters, because the bounds come from world points under
        // the viewport corners of the already placed camera.
        this.getBoundary();
        base.init();
    }

    /// <summary>
    /// Coroutine that treats the current pose as the target, pitches 3 degrees further and widens
    /// the view by 1.3x, then eases back each frame by a deltaTime fraction; the loop has no exit,
    /// so it runs until the coroutine is stopped.
    /// </summary>
    private IEnumerator lerp()
    {
        Vector3 targetPos = base.transform.position;
        Quaternion targetQ = base.transform.rotation;
        float targetSize = this._cam.orthographicSize;
        base.transform.rotation *= Quaternion.Euler(3f, 0f, 0f);
        this._cam.orthographicSize *= 1.3f;
        while (true)
        {
            base.transform.position = Vector3.Lerp(base.transform.position, targetPos, Time.deltaTime * 1f);
            base.transform.rotation = Quaternion.Lerp(base.transform.rotation, targetQ, Time.deltaTime * 1f);
            this._cam.orthographicSize = Mathf.Lerp(this._cam.orthographicSize, targetSize, Time.deltaTime);
            yield return null;
        }
    }

    public void setInitPosForX(ForwardCamType type)
    {
        this._cam = base.GetComponent<Camera>();
        // Visible world width of an orthographic view: size is half the height, so width = size *
        // aspect * 2; size 10 with aspect 1.5 gives 30.
        float viewWidth = this._cam.orthographicSize * this._cam.aspect * 2f;
        float x = 0f;
        if (type == ForwardCamType.LEFT)
        {
            // Puts the right view edge 5.9 units right of the door x: with door x 0 and width 30,
            // x = 5.9 - 15 = -9.1.
            x = this.door.transform.position.x + 3.9f + 2f - viewWidth / 2f;
        }
        else if (type == ForwardCamType.RIGHT)
        {
            x = this.door.transform.position.x - 3.9f - 2f + viewWidth / 2f;
        }
        else if (type == ForwardCamType.MIDDLE)
        {
            x = this.door.transform.position.x;
        }
        else
        {
            // RANDOM picks uniformly between the LEFT and RIGHT positions, -9.1 to 9.1 in the
            // example above.
            x = UnityEngine.Random.Range(this.door.transform.position.x + 3.9f + 2f - viewWidth / 2f, this.door.transform.position.x - 3.9f - 2f + viewWidth / 2f);
        }
        // Pass and dribble levels override x, with LEFT and RIGHT measured from world x 0 rather
        // than from the door.
        if (this.levelData.isPass || this.levelData.isDribble)
        {
            float margin = 3f;
            if (type == ForwardCamType.LEFT)
            {
                // Left view edge held 3 units inside x = -34; width 30 gives -16, then a random
                // 0..1 scale leaves x between -16 and 0.
                x = -34f + viewWidth / 2f + margin;
                x = UnityEngine.Random.Range(0f, 1f) * x;
            }
            else if (type == ForwardCamType.RIGHT)
            {
                x = 34f - viewWidth / 2f - margin;
                x = UnityEngine.Random.Range(0f, 1f) * x;
            }
            else if (type == ForwardCamType.MIDDLE)
            {
                x = this.door.transform.position.x;
            }
            else
            {
                // Random offset of up to a third of the view width either side of the door x.
                x = this.door.transform.position.x + UnityEngine.Random.Range(-viewWidth / 3f, viewWidth / 3f);
            }
        }
        base.transform.position = new Vector3(x, base.transform.position.y, base.transform.position.z);
    }

    private void setInitPosForZ(bool isPassOrDribble)
    {
        if (!isPassOrDribble)
        {
            return;
        }
        // Moves the camera between 18 and 40 units toward negative z.
        float d = UnityEngine.Random.Range(-18f, -40f);
        base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z + d);
    }

    public void getBoundary()
    {
        this._cam = base.GetComponent<Camera>();
        float num1 = this._cam.orthographicSize * this._cam.aspect * 2f;
        Vector3 worldPosByViewPort = this.getWorldPosByViewPort(this._cam, new Vector3(0f, 0f, 0f));
        Vector3 worldPosByViewPort2 = this.getWorldPosByViewPort(this._cam, new Vector3(1f, 1f, 1f));
        // Horizontal bounds are the view's corner x values clamped to 34 units either side of the
        // door; _maxZ is the door z and _minZ the z under the bottom-left corner.
        this._minX = Mathf.Max(this.door.transform.position.x - 34f, worldPosByViewPort.x);
        this._maxZ = this.door.transform.position.z;
        this._minZ = worldPosByViewPort.z;
        this._maxX = Mathf.Min(this.door.transform.position.x + 34f, worldPosByViewPort2.x);
    }

    private void Update()
    {
        // _startTime records the first frame a win is seen; before that it is 0, so the delay
        // check compares against time 0.
        if (GameSession.instance.isWin && this._startTime == 0f)
        {
            this._startTime = Time.time;
        }
        // Waits 0.35 seconds after the win before following.
        if (Time.time - this._startTime < 0.35f)
        {
            return;
        }
        if (this.levelData.isPass || this.levelData.isDribble)
        {
            // Pass and dribble levels reset the timer every frame, so the next frame returns at
            // the delay check and the camera never follows.
            this._startTime = Time.time;
            return;
        }
        if (GameSession.mode != GameMode.LEAGUE)
        {
            return;
        }
        if (!(this._cam != null) || !this._cam.enabled)
        {
            return;
        }
        if (!GameSession.instance.isWin)
        {
            return;
        }
        if (!(GameSession.instance.HoldingBallTeamMate != null))
        {
            return;
        }
        // Offset from the camera to the world point under the view centre; subtracting it from the
        // teammate's position gives the camera position that puts the teammate at that centre,
        // with the camera height kept.
        Vector3 worldPosByViewPort = this.getWorldPosByViewPort(this._cam, new Vector3(0.5f, 0.5f, 0.5f));
        Vector3 vector = worldPosByViewPort - base.transform.position;
        Vector3 targetPos = GameSession.instance.HoldingBallTeamMate.transform.position - vector;
        targetPos.y = base.transform.position.y;
        base.transform.position = Vector3.Lerp(base.transform.position, targetPos, Time.deltaTime * 1f);
        // Zooms toward 70 percent of the original size and pitches toward 10 degrees past the
        // original rotation, each closing a deltaTime fraction of the gap per frame.
        this._cam.orthographicSize = Mathf.Lerp(this._cam.orthographicSize, this._orgOrthographicSize * 0.7f, Time.deltaTime * 0.8f);
        this._cam.transform.rotation = Quaternion.Lerp(this._cam.transform.rotation, this._orgQuaternion * Quaternion.Euler(10f, 0f, 0f), Time.deltaTime * 0.5f);
    }

    public override void putBall(GameObject door, GameObject ball)
    {
        Vector3 pos = this.ratioToPos(this.levelData.ballPos);
        // Half the ball's rendered height lifts it to rest on y 0, plus the level's ball y scaled
        // by 1.2.
        pos.y = ball.GetComponent<MeshRenderer>().bounds.size.y * 0.5f + this.levelData.ballPos.y * 1.2f;
        if (this.levelData.isPenalty)
        {
            // Penalties ignore the ratio position: the ball goes on the door's x, 11 units toward
            // negative z from the door, keeping the computed height.
            pos = new Vector3(door.transform.position.x, pos.y, door.transform.position.z - 11f);
        }
        ball.transform.position = pos;
        // Records the placed position on the session.
        GameSession.instance.realBallPos = ball.transform.position;
    }
}
