using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DribbleAI : BaseAI {

	private GameObject _keeper;

	private float _playerTall;//玩家自身的高度

    private float dribbleDisScale = 1;

    public int maxDribbleNum = 4;

    private GameObject fakeBallPrefab;
    private GameObject fakeBall;

	private int dribbleNum;

    private Vector3 _playerTargetPos;

    private Coroutine _cor;

    public float dribbleProgress;

	// Use this for initialization

	protected override void Awake () {
		base.Awake();
		// The flag is set in Awake, so it is already true before any Start runs this frame.
		GameSession.instance.isDribble = true;
	}

    private bool _isRunning;

    private Vector3 dribbleDir = new Vector3(0, 0, -1);

    private static float ORG_DRIBBLE_DIS = 5.5f;

    private Vector3 _targetPos;
    private Vector3 _startPos;

    void Start()
    {
        _keeper = GameObject.FindGameObjectWithTag("keeper");
        // This cap of one dribble is set before the blockShoot branch, which may lower the cap
        // again itself.
        if (GameSession.instance.isPlayerNotShooted)
        {
            this.maxDribbleNum = 1;

        }

        _playerTall = gameObject.GetComponent<CapsuleCollider>().bounds.size.y;
        this.fakeBallPrefab = Resources.Load<GameObject>("prefabs/FakeDribblingBall");
        GetComponent<BasePlayer>().disableAni = true;
        _ani.playAni("slow_run", true);
        _isRunning = true;
        
        // blockShoot being true means a blocked or turned-away player, who gets a half-length
        // dribble in a searched direction instead.
        if (DribbleAI.blockShoot(gameObject))
        {
            this.setDribbleDirForShoot();
        }
        else
        {
            this.setDribbleDir();

        }

        this.nextDribble();
        SoundManager.playSound(SoundManager.instance.dribble, 0, 0.38f, 1f);
		GameSession.instance.lastAction = 3;
    }

    private void setDribbleDir()
    {
        // On the first decision, a player within 2.6 units of the door's x keeps their own facing.
        bool isBackwardNearDoor = this.transform.position.x < GameConfig.doorPos.x + 2.6f && this.transform.position.x > GameConfig.doorPos.x - 2.6f;
        if (this.dribbleNum == 0 && isBackwardNearDoor)
        {
            this.dribbleDir = this.transform.forward;
        }
        else
        {
            Vector3 targetPos = this._door.transform.position;
            // Players more than 3.9 units to one side of the door aim at the post on that side,
            // half of 7.8 away from the center.
            if (this.transform.position.x < GameConfig.doorPos.x - 3.9f)
            {
                targetPos = this._door.transform.position - Vector3.right * 7.8f * 0.5f;
            }

            if (this.transform.position.x > GameConfig.doorPos.x + 3.9f)
            {
                targetPos = this._door.transform.position + Vector3.right * 7.8f * 0.5f;
            }

            this.dribbleDir = targetPos - this.transform.position;
        }

        this.dribbleDir.y = 0;
        this.dribbleDir = this.dribbleDir.normalized;

        //把最大移动角度设为13度
        float moveAngleLimit = 13;
        float forwardAngle =
            Mathf.Abs(Vector3.Angle(this.dribbleDir, this.transform.forward));

        // The turn from current facing is limited to 13 degrees by lerping with scale 13/angle.
        // For example, a 26 degree difference gives scale 0.5, whose normalized midpoint lies 13
        // degrees off. An angle of 0 gives an infinite scale, which is clamped to 1.
        float scale = moveAngleLimit / forwardAngle;
        if (scale > 1f)
        {
            scale = 1f;
        }

        this.dribbleDir =
            Vector3.Lerp(this.transform.forward, this.dribbleDir, scale);

        this.dribbleDir = this.dribbleDir.normalized;
    }

    private void setDribbleDirForShoot()
    {
        // Halving the scale halves both dribbleDis (to 2.75) and duration, and this mode allows
        // only one dribble.
        this.dribbleDisScale = 0.5f;
        this.maxDribbleNum = 1;
        // The finder's first candidate is used, otherwise the door. Any y component is dropped so
        // the dribble stays on the ground plane.
        List<Vector3> candiates = new DribbleDirFinder().find(transform, GameConfig.doorPos, GameSession.instance.enemeys, this.dribbleDis, 120f);
        if (candiates.Count > 0)
        {
            this.dribbleDir = candiates[0];
            this.dribbleDir.y = 0;
            this.dribbleDir = this.dribbleDir.normalized;

        }
        else
        {
            this.dribbleDir = GameConfig.doorPos - transform.position;

            this.dribbleDir.y = 0;
            this.dribbleDir = this.dribbleDir.normalized;

        }
    }

    private float dribbleDis
    {
        get
        {
            return DribbleAI.ORG_DRIBBLE_DIS * this.dribbleDisScale;
        }
    }

    private float duration
    {
        get
        {
            // dribbleNum is already incremented when this is read. So the first dribble lasts 0.88
            // seconds times the scale, and later ones last 1.0.
            return this.dribbleNum <= 1 ? (0.88f * this.dribbleDisScale) : (1.0f * this.dribbleDisScale );
        }
    }

    private void nextDribble()
    {
        // The count rises before the distance and time are computed, which makes the first dribble
        // number 1.
        this.dribbleNum++;

        this._startPos = this.transform.position;
        Vector3 startPos = this._startPos;
        startPos.y = 0;

        this.initFakeBall();
		// The ball lands dribbleDis ahead at ground height, and the player stops 0.7 short of it.
		this._targetPos = startPos + dribbleDir * this.dribbleDis;
        this._playerTargetPos = startPos + dribbleDir * (this.dribbleDis - 0.7f);

        this.fakeBall.GetComponent<FakeDribblingBall>().targetPos = this._targetPos;
        this.fakeBall.GetComponent<FakeDribblingBall>().time = this.duration;

        // Any previous runToBall is stopped so two coroutines never move the transform at once.
        if (this._cor != null)
        {
            StopCoroutine(this._cor);
        }

        this._cor = StartCoroutine(this.runToBall());
    }

    private void initFakeBall()
    {
        if (this.fakeBall != null)
        {
            Destroy(this.fakeBall);
        }
        // A new fake ball replaces the last one each dribble and starts from the real ball's
        // position.
        this.fakeBall = GameObject.Instantiate(this.fakeBallPrefab);
        this.fakeBall.transform.position = this._ball.transform.position;
    }

    private IEnumerator runToBall()
    {
        float time = Time.time;

        bool needBreak = false;
        while (true)
        {
            // progress rises linearly from 0 and is clamped at 1. That last frame places the
            // player exactly on _playerTargetPos.
            float progress = (Time.time - time) / this.duration;
            if (progress >= 1f)
            {
                progress = 1f;
                needBreak = true;
            }

            this.dribbleProgress = progress;

            Vector3 nowPos =
                Vector3.Lerp(this._startPos, this._playerTargetPos, progress);

            // Height is left to whatever else moves the body; only x and z are driven here.
            nowPos.y = transform.position.y;

            transform.position = nowPos;
            if (needBreak)
            {
                // Waiting for the end of frame lets the final position settle before the next
                // decision is made.
                yield return new WaitForEndOfFrame();
                this.OnReachBall();
                yield break;
            }

            this.rotateToBall();
            this.switchAni();
            yield return null;
        }
    }

    private void switchAni()
    {
        APlayer player = this.GetComponent<APlayer>();

        // Animations are started only when the grounded state changes, so a looping clip is not
        // restarted every frame.
        if (player.ground)
        {
            if (!this._isRunning)
            {
                this._ani.playAni("slow_run", true);
            }
            this._isRunning = true;
        }
        else
        {
            if (this._isRunning)
            {
                this._ani.playAni("stopBall_tall", false);
            }
            this._isRunning = false;
        }
    }

    void OnReachBall()
    {
        // A lost game ends dribbling with a sad reaction, and no shot is taken.
        if (GameSession.instance.isLose)
        {
            this.GetComponent<BasePlayer>().disableAni = false;

            if (GameSession.instance != null)
            {
                GameSession.instance.isDribble = false;
            }
            this.setAI<FriendPlayerSadAI>();

            return;
        }

        bool isdribbleDirInValid = false;
        // Validity is judged on the direction just used, before setDribbleDir replaces it. A dot
        // below 0.65 means about 49 degrees or more away from world forward.
        if (this.dribbleNum >=1 && Vector3.Dot(Vector3.forward, this.dribbleDir.normalized) < 0.65f) {
			isdribbleDirInValid = true;
        }

        this.setDribbleDir();

        // Any of three conditions triggers the shot: a forced shot, the dribble limit being
        // reached, or an invalid previous direction. Otherwise another dribble starts from the
        // current position.
        if (DribbleAI.mustShoot(this.gameObject, this.dribbleDir) || this.dribbleNum >= this.maxDribbleNum || isdribbleDirInValid)
        {
            this.goShootState();
        }
        else
        {
            this.nextDribble();
        }
    }

    private void goShootState()
    {
        ShootAI shootAI = this.setAI<ShootAI>();
        shootAI.needSetBallPos = false;
        shootAI.touchPoint = TouchPoint.LOW;
        // usingHead and isFirstBallReady are written after reset, so reset cannot overwrite them;
        // usingHead is false because the touch point is LOW.
        GameSession.instance.reset();
        GameSession.instance.usingHead = shootAI.touchPoint == TouchPoint.TOP;
        GameSession.instance.isFirstBallReady = true;
        if (GameSession.instance != null)
        {
            GameSession.instance.isDribble = false;
        }
    }

    /// <summary>
    /// 判断是不是必须射门状态
    /// 有两种情况
    /// 1,距离门较近
    /// 2,有对象挡路
    /// </summary>
    /// <returns><c>true</c>, if shoot was musted, <c>false</c> otherwise.</returns>
    public static bool mustShoot(GameObject player, Vector3 dir)
    {
        // The first check forces a shot within 15 units of the door, or within 15 along z alone.
        Vector3 myPos = player.transform.position;

        //距离门较近
        if (Vector3.Distance(GameConfig.doorPos, myPos) < 15f
            || Mathf.Abs(GameConfig.doorPos.z - myPos.z) < 15f)
        {
            return true;
        }

		if (LevelManager.instance.getDataByLevel(GameSession.level).isCornor && Mathf.Abs(GameConfig.doorPos.z - myPos.z) < 15f) {
			return true;
		}

        //盘带如果接近镜头边缘则不能进行盘带。
        Vector3 ballPredictPos = player.transform.transform.position + dir.normalized * (DribbleAI.ORG_DRIBBLE_DIS + 0.5f);
        // The predicted ball spot is 6 units ahead (5.5 plus 0.5); if it leaves the camera, the
        // player must shoot.
        if (CheckIsGameOver.instance.isBallOutOfCamera(ballPredictPos))
        {
            return true;
        }

        // A keeper within 10 of the player, or within 8 of the predicted ball spot, forces a shot.
        GameObject keeper = GameObject.FindGameObjectWithTag("keeper");
        if (keeper != null)
        {
            if (Vector3.Distance(keeper.transform.position, myPos) < 10f)
            {
                return true;
            }

            if (Vector3.Distance(ballPredictPos, keeper.transform.position) < 8f)
            {
                return true;
            }
        }

        if (Vector3.Angle(dir, Vector3.forward) > 50f 
            && Vector3.Distance(GameConfig.doorPos, myPos) < 15f
            || (keeper != null && Vector3.Distance(keeper.transform.position, myPos) < 6f))
        {
            return true;
        }

        //否则，判断盘带方向是否有对象
        GameObject enemy = GameSession.instance.enemeys.Find(p =>
        {
            Vector3 enemyPos = p.transform.position;
            Vector3 temp = (enemyPos - myPos).normalized;
            float angle = Vector3.Angle(temp, dir);
            // An enemy blocks if it lies within a 38 degree cone of the direction and within 16.5
            // units (three unscaled dribble lengths).
            if (Mathf.Abs(angle) < 38f && Vector3.Distance(enemyPos, myPos) <= ORG_DRIBBLE_DIS * 3)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        );

        if (enemy != null)
        {
            return true;
        }

        return false;
    }

    public static bool blockShoot(GameObject player)
    {
        Vector3 myPos = player.transform.position;

        GameObject keeper = GameObject.FindGameObjectWithTag("keeper");
        // A close keeper or a spot within 9 units of the door along z leaves the normal dribble
        // direction in use.
        if (keeper != null && Vector3.Distance(keeper.transform.position, myPos) < 7f)
        {
            return false;
        }

        if (Mathf.Abs(myPos.z - GameConfig.doorPos.z) <= 9)
        {
            return false;
        }

        // Facing 120 degrees or more away from world forward counts as blocked.
        if (Vector3.Angle(player.transform.forward, Vector3.forward) >= 120)
        {
            return true;
        }

        Vector3 dir = (GameConfig.doorPos - player.transform.position);
        dir.y = 0;
        // Enemies are checked from a copy of the session list. Any enemy within 3 units and within
        // 60 degrees of the door direction blocks, as does any enemy closer than 1.25.
        List<GameObject> enemies = new List<GameObject>(GameSession.instance.enemeys.ToArray());
        for (int i = 0; i < enemies.Count; i++)
        {
            GameObject enemy = enemies[i];
            Vector3 enemyDir = enemy.transform.position - player.transform.position;
            enemyDir.y = 0;
            if (Mathf.Abs(Vector3.Angle(enemyDir, dir)) < 60)
            {
                float distance = enemyDir.magnitude;
                if (distance <= 3)
                {
                    return true;
                }


            }

            if (Vector3.Distance(enemy.transform.position, player.transform.position) < 1.25f)
            {
                return true;
            }
        }

        return false;

    }

    private void rotateToBall()
    {
        Vector3 temp = dribbleDir;
        temp.y = 0;

        Quaternion ponitTarget = Quaternion.LookRotation(temp);

        // Each frame turns a fraction of the way, 5 times deltaTime, toward the dribble direction;
        // only the yaw is kept.
        Quaternion tempAngle = Quaternion.Lerp(transform.rotation, ponitTarget, Time.deltaTime * 5f);

        Vector3 engle = tempAngle.eulerAngles;
        engle.x = engle.z = 0f;
        transform.rotation = Quaternion.Euler(engle);
    }

    void OnDestroy()
    {
    }
}
