/*
 * Drives a goalkeeper each frame once a shot is taken. It predicts where and when the ball will
 * cross the vertical plane through the keeper, then runs an ordered list of checks in Update, and
 * the first check that returns true owns the frame. Most checks either steer the body through
 * PlayerMove.moveUpdate or launch it by writing Rigidbody velocity, and then hand control to a
 * dedicated keeper AI through setAI. The cached danger-zone flag, _collidePlanePoint and
 * _startTime are shared between the checks, and the first two are refreshed each frame before the
 * reaction checks read them. Field positions assume the goal lies at higher z than the keeper and
 * the ball arrives from lower z.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

/// <summary>
/// Inspector values are in world units and units per second. maxRunSpd also serves as the line
/// between slow and fast balls in several checks, so changing it shifts more than running speed.
/// </summary>
public class KeeperAI : BaseAI {
    //球
    float ballRadius;

    //我的位置
    Transform _myTrans;
    //球的位置
    Transform _ballTrans;
    //球的刚体
    Rigidbody _ballRig;
    //球门
    Transform _doorTrans;

    /// <summary>
    /// Half the keeper collider's world-space width, measured once in init; checkNeedJumpOrFly adds
    /// it to ballRadius to decide when the ball is too close to fly at.
    /// </summary>
    float keeperRadis;

    //守门员刚体
    Rigidbody _myRig;

    //开始时球门球距离
    private float _startToBallDis;

    //球上组件
    private Ball _ballCom;
    //守门员角色
    private BaseKeeper keeper;
    //关卡数据
    private LevelData _levelData;
    //守门员高度
    private float _keeperTall;

    //反应开始时间
    private float _startTime;

    //反应延迟
    public float reactDelay = 0.25f;
    //反应距离
    public float reactDis = 15f;

    /// <summary>
    /// Caps vertical launch speeds in several ways: catching a drop ball and flying use 80% of it,
    /// the back jump keeps between 50% and 85%, and the save-back start is drawn at random between
    /// 65% and 100%.
    /// </summary>
    public float maxJumpSpd = 5f;
    /// <summary>
    /// Top running speed passed to moveUpdate. It is also the yardstick for ball speed: for
    /// example, a ball counts as late only above twice this value (8 with the default).
    /// </summary>
    public float maxRunSpd = 4f;
    public float toDoorDis = 5f;

    //人物平面
    int playerLayer;
    int teammateLayer;

    /// <summary>
    /// Movement component used for every run toward a target point; init sets its rotateSpd to 10.
    /// </summary>
    PlayerMove moveComp;

    //球预计下落的点
    BallDropPoint _collidePlanePoint = new BallDropPoint();

    //人物飞行平面
    Plane _plane = new Plane();
    //球飞行到飞行平面的射线
    Ray _collidePointRay = new Ray();

    //后退平面
    Plane _moveBackPlane = new Plane();
    //后退射线
    Ray _moveBackRay = new Ray();

    /// <summary>
    /// Reused by isBallInDangerTrigger, which rewrites its origin and direction on every read.
    /// </summary>
    Ray _dangerTriggerRay = new Ray();

    /// <summary>
    /// Danger-zone result cached once per Update after checkIsLate, so the later checks in the same
    /// frame share one raycast.
    /// </summary>
    private bool _isBallInDangerTrigger;

    //门口区域图层
    private int doorDangerTriggerLayer;

    //被球碰到
    private bool _hitBall;

    /// <summary>
    /// Scales reactDelay in checkIsReact and checkNeedReactNow; onHitBall compares against
    /// reactDelay alone. If the scaled delay is zero or less, checkNeedReactNow returns false at
    /// once.
    /// </summary>
    public float reactMultipiler = 1.0f;

    /// <summary>
    /// In a replay the component disables itself before resolving any references, so neither init
    /// nor Update runs. Otherwise the ball and door come from _ball and _door, and
    /// InitKeeperAbility is applied to this instance before the level data is loaded and init runs.
    /// </summary>
    protected override void Awake() {
        base.Awake();
        if( GameSession.isReplay ) {
            enabled = false;
            return;
        }
        _ballCom = _ball.GetComponent<Ball>();
        _ballTrans = _ball.GetComponent<Transform>();
        _ballRig = _ball.GetComponent<Rigidbody>();
        _myRig = GetComponent<Rigidbody>();
        _myTrans = GetComponent<Transform>();
        //门
        _doorTrans = _door.GetComponent<Transform>();
        keeper = GetComponent<BaseKeeper>();
        //注入特性
        new InitKeeperAbility().init(this);
        _levelData = LevelManager.instance.getDataByLevel( GameSession.level );
        init();
    }

    private void init() {
        // doorDangerTriggerLayer is stored as a bit mask for Physics.Raycast, while playerLayer
        // and teammateLayer stay plain layer indices.
        doorDangerTriggerLayer = 1 << LayerMask.NameToLayer( "doorDangerTrigger" );
        playerLayer = LayerMask.NameToLayer( "player" );
        teammateLayer = LayerMask.NameToLayer( "teammate" );
        _startToBallDis = Vector3.Distance( _myTrans.position, _ballTrans.position );
        // Collider bounds are world-space, so these sizes include the object's scale; they are
        // measured only once, here.
        _keeperTall = GetComponent<Collider>().bounds.size.y * 1.0f;
        keeperRadis = GetComponent<Collider>().bounds.size.x / 2.0f;
        //默认idle动作
        _ani.playAni( "stand", false );
        GetComponent<APlayer>().disableAni = false;
        ballRadius = _ball.GetComponent<Collider>().bounds.size.x / 2f;
        //注册事件
        BallTrigger[] triggers = GetComponentsInChildren<BallTrigger>();
        // Every BallTrigger among the children reports to the same two handlers; OnDestroy removes
        // exactly these registrations.
        for( int i = 0; i < triggers.Length; ++i ) {
            triggers[ i ].onHitBallHandler.Add( onHitBall );
            triggers[ i ].onHitBallStayHandler.Add( onHitBallStay );
        }
        // Only yaw stays free while standing and running; jump and fly later switch to freezing X
        // and Y so the body can roll about Z.
        _myRig.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        moveComp = GetComponent<PlayerMove>();
        moveComp.rotateSpd = 10f;
    }

    /// <summary>
    /// Priority chain: each check returns true when it has acted for this frame, so their order
    /// decides which behaviour wins. The end, wait and late checks come first because they switch
    /// AI outright. calBallReachPlanePos and the danger flag must be refreshed before any check
    /// that reads _collidePlanePoint or _isBallInDangerTrigger. If nothing claims the frame, the
    /// keeper just turns toward the ball.
    /// </summary>
    void Update() {
        if (checkIsGameEnd()) {
            return;
        }
        //如果未进球，则待机
        if( checkIsWaitShoot() ) {
            return;
        }
        //球迟到
        if( checkIsLate() ) {
            return;
        }
        _isBallInDangerTrigger = isBallInDangerTrigger;
        calBallReachPlanePos();
        if (checkNeedReactNow()) {
            return;
        }
        //如果在反应延时
        if( checkIsReact() ) {
            return;
        }
        //如果能跳起接住反弹的球
        if( checkNeedJumpToCatchDropBall() ) {
            return;
        }
        if( checkNeedJumpOrFly() ) {
            return;
        }
        if( checkNeedMoveToBall() ) {
            return;
        }
        if( checkNeedMoveBack() ) {
            return;
        }
        if( checkNeedMoveToCollidePoint() ) {
            return;
        }
        if( checkNeedRunPosition() ) {
            return;
        }
        if( checkNeedRunForCornorBall() ) {
            return;
        }
        //朝向目标
        towardTarget( _ball );
    }


    #region 游戏结束检查
    //是否游戏结束
    private bool checkIsGameEnd() {
        //输了
        if (GameSession.instance.isLose) {
            setAI<KeeperHappyAI>();
            return true;
        }
        //赢了
        if (GameSession.instance.isWin) {
            // On a win the keeper knee-slides only if the ball lies within 25 degrees of its
            // facing on the ground plane and within 6 units, and the keeper is grounded and moving
            // faster than half maxRunSpd. Every other case uses KeeperSadAI. Example with
            // maxRunSpd 4: running at 2.5 toward a ball 4 units ahead slides.
            Vector3 dir = _ballTrans.position - _myTrans.position;
            dir.y = 0;
            if( Mathf.Abs( Vector3.Angle( _myTrans.forward, dir ) ) < 25f ) {
                if (_myRig.velocity.magnitude > maxRunSpd * 0.5f && GetComponent<APlayer>().ground && dir.magnitude < 6f ) {
                    setAI<KeeperKneeSlideAI>();
                } else {
                    setAI<KeeperSadAI>();
                }
            } else {
                setAI<KeeperSadAI>();
            }
            return true;
        }
        return false;
    }
    #endregion

    #region 检查是否迎接球
    //未射门，则待机
    private bool checkIsWaitShoot() {
        // Until GameSession.instance.shooted is set, the keeper is handed to KeeperWaitAI every
        // frame and nothing after this check runs.
        if( !GameSession.instance.shooted ) {
            setAI<KeeperWaitAI>();
            return true;
        }
        return false;
    }
    #endregion

   
    #region 检查是否球已到赛门球区
    //球迟到
    private bool checkIsLate() {
        // Fires when the ball is level with or up to 2 units beyond the keeper toward the goal (z
        // difference in [0, 2)), 1 to 5 units away, and less than 2 above the keeper's base. It
        // must also be travelling faster than twice maxRunSpd (more than 8 with the default) and
        // be on course for the danger trigger.
        float dis = Vector3.Distance( _ballTrans.position, _myTrans.position );
        float delatZ = _ballTrans.position.z - _myTrans.position.z;
        //在身前球的距离距离很近(1-5)
        if (delatZ >= 0 && delatZ < 2f && dis > 1f && dis < 5f) {
            if (_ballTrans.position.y - _myTrans.position.y < 2f) {
                if( _ballRig.velocity.magnitude > maxRunSpd * 2f &&  isBallInDangerTrigger ) {
                    setAI<KeeperLateAI>();
                    return true;
                }
            }
        }
        return false;
    }
    #endregion

    #region 检查是否反应
    //是否反应
    private bool checkIsReact() {
        // _startTime is stamped on the first pass after the shot and then kept, so 0 means not yet
        // started. checkNeedJumpToCatchDropBall, checkNeedMoveBack and onHitBall all time
        // themselves from it.
        if (_startTime == 0 && GameSession.instance.shooted) {
            _startTime = Time.time;
        }
        //的球已经过了守门员，则直接Update
        if (_ballTrans.position.z > _myTrans.position.z) {
            // A ball already past the keeper toward the goal skips the reaction wait, so the later
            // checks can chase it.
            return false;
        }
        //直接按照正常反应判定
        if( Time.time - _startTime < reactDelay * reactMultipiler ) {
            // During the delay (0.25 s with defaults) the keeper only turns and keeps 98% of its
            // horizontal speed per frame; at 60 frames per second that leaves about 74% after 15
            // frames.
            towardTarget( _ball );
            decelarate();
            return true;
        }
        // After the delay the keeper still waits while the ball is far away: beyond reactDis (15)
        // when it is heading for the danger trigger, or beyond twice that (30) when it is not.
        float dis = Vector3.Distance( _ballTrans.position, _myTrans.position );
        if( dis > reactDis && _isBallInDangerTrigger ) {
            //准备就绪
            return true;
        }
        if( dis > reactDis * 2 && !_isBallInDangerTrigger ) {
            return true;
        }
        return false;
    }
    #endregion

    #region 检查反弹球
    //检查是否需要扑住反弹的球
    private bool checkNeedJumpToCatchDropBall() {
        // Considered only from 0.85 s after the shot onward, so the shot's first flight is left to
        // the other checks.
        if( Time.time - _startTime < 0.85f ) {
            return false;
        }
        Vector3 horSpd = Vector3.ProjectOnPlane( _ballRig.velocity, Vector3.up );
        Vector3 dir = _ballTrans.position - _myTrans.position;
        dir.y = 0;
        float horDis = dir.magnitude;
        //竖直落差
        float deltaY = _ballTrans.position.y - _myTrans.position.y - _keeperTall;
        // The ball must be almost overhead (within 0.35 horizontally), between 0 and 1 above the
        // keeper's head, and moving horizontally no faster than maxRunSpd.
        bool condition = ( horDis <= 0.35f && deltaY <= 1f && deltaY > 0 && horSpd.magnitude <= maxRunSpd );
        if( condition ) {
            //速度
            Vector3 spd = _myRig.velocity;
            // Keeps 30% of the current horizontal speed and launches upward with getJumpSpd over
            // 0.5 s. Example: horDis 0.3 gives (0.3 + 1.75) / 0.5 = 4.1, which is capped to 4 with
            // maxJumpSpd 5.
            spd *= 0.3f;
            spd.y = getJumpSpd( 0.5f, horDis ) * 1f;

            if( spd.y > maxJumpSpd * 0.8f ) {
                spd.y = maxJumpSpd * 0.8f;
            }
            _myRig.MovePosition( _myTrans.position + Vector3.up * 0.05f );
            _myRig.velocity = spd;
            //AI
            setAI<KeeperJumpUpAI>();
            return true;
        }
        return false;
    }
    #endregion

    #region 检查远射球
    //是否直接方向很近的球
    private bool checkNeedReactNow() {
        if( reactDelay * reactMultipiler <= 0 ) {
            return false;
        }
        // offset points from the ball to the keeper with y removed, so a positive dot with the
        // ball's velocity means the ball is closing in on the ground plane. The early save applies
        // only within the first max(reactDelay, 0.15) seconds, with the ball heading for the
        // danger trigger and within 4 units horizontally.
        Vector3 offset = _myTrans.position - _ballTrans.position;
        offset.y = 0;
        float groundDis = offset.magnitude;
        bool isBallInDangerTrigger = this._isBallInDangerTrigger;
        float deltaY = _collidePlanePoint.pos.y - ( _myTrans.position.y + _keeperTall );
        float ballToMeAxiesDis = getBallToMeFlyAxiesDis( _collidePlanePoint.pos );
        //地面的速度
        Vector3 ballHorSpd = Vector3.ProjectOnPlane( _ballRig.velocity, Vector3.up );
        //=========================
        float dot = Vector3.Dot( offset, _ballRig.velocity );
        //球朝向自己
        if( dot > 0 && Time.time - _startTime <= Mathf.Max(reactDelay, 0.15f) && isBallInDangerTrigger && groundDis < 4 ) {
            // Only balls predicted to cross the keeper's plane within 0.255 s go on to a save.
            if( _collidePlanePoint.reachTime > 0.255f ) {
                return false;
            }
            //是顶邀
            if( ballHorSpd.magnitude > maxRunSpd ) {
                // A fast ball counts as high when its crossing is above head height, or no more
                // than 0.5 below it while still rising faster than 4. A high ball within 1 unit
                // sideways gets KeeperSaveBackAI with a random upward start of 3.25 to 5 at
                // maxJumpSpd 5; a low ball within 1.7 units gets KeeperSaveLowAI.
                bool condition = ( ( deltaY >= -0.5f && _ballRig.velocity.y > 4 ) || deltaY > 0 );
                if (ballToMeAxiesDis < 1 && condition) {
                    KeeperSaveBackAI ai = setAI<KeeperSaveBackAI>();
                    ai.startVel = new Vector3( 0, Random.Range( maxJumpSpd * 0.65f, maxJumpSpd * 1.0f ), 0 );
                    return true;
                } else if( ballToMeAxiesDis < 1.7f && !condition ) {
                    setAI<KeeperSaveLowAI>();
                    return true;
                }
            }
        }
        return false;
    }
    #endregion

    #region 检查是否需要起跳或者飞身扑球
    //是否需要跳起、飞身
    private bool checkNeedJumpOrFly() {
        // Works on the predicted crossing from calBallReachPlanePos; any non-positive reachTime
        // means no crossing, so nothing is attempted.
        BallDropPoint reachPoint = _collidePlanePoint;
        if( reachPoint.reachTime <= 0 ) {
            return false;
        }
        Vector3 dis = reachPoint.pos - _myTrans.position;
        Vector3 dirV3 = dis;
        dirV3.y = 0;
        float horDis = dirV3.magnitude;
        //球到人的距离
        Vector3 dirV32 = _ballTrans.position - _myTrans.position;
        dirV32.y = 0;
        float groundDis = dirV32.magnitude;
        //落差
        float deltaY = reachPoint.pos.y - _myTrans.position.y - _keeperTall;
        //到达所需要的速度
        float reachTime = horDis / reachPoint.reachTime;
        //获取合法的角色速度(速度不能大于最大跑动速度)
        float horSpd = Mathf.Min( reachTime, maxRunSpd );
        //------------------------------------------
        bool hasDrop = deltaY >= 2;//落差大于X（撞飞
        // reachTime above is the horizontal distance divided by the arrival time, so it holds the
        // speed the keeper would need; it is compared with maxRunSpd.
        bool hasDrop2 = deltaY > 0.15f;//落差大于0.15落差
        bool isBallInDangerTrigger = _isBallInDangerTrigger;//是否球在危险区
        bool isOnBallRight = _myTrans.position.z > _ballTrans.position.z;//球是否在自己前方
        bool isNotTooFast = reachTime <= maxRunSpd;//是否不会太快
        bool topQuick = horDis < 3 && reachPoint.reachTime < 0.3f;//在头顶
        bool isVeryNear = horDis <= ( ballRadius + keeperRadis ) * 0.6f;//非常近
        bool isBallSpdOK = groundDis <= 7.5f;//球的飞行速度
        bool isHighest = deltaY >= 0;
        Vector3 vec = (_doorTrans.position - _ballTrans.position).normalized;
        bool ballFastSpd = _ballRig.velocity.magnitude > maxRunSpd * 0.6f;//球速

        float ballToMeAxiesDis = getBallToMeFlyAxiesDis( reachPoint.pos );
        bool isBallToMeAxies = ballToMeAxiesDis < 0.4f && ( !isHighest );
        //--------------------------------
        bool condition = isBallSpdOK && isOnBallRight && !hasDrop && topQuick && isBallInDangerTrigger && ballFastSpd && !isBallToMeAxies;
        // The shared gates require the ball to be within 7.5 horizontally and still in front, the
        // crossing to be under 2 above the head, within 3 units and under 0.3 s away, the ball to
        // be heading for the danger trigger and faster than 0.6 × maxRunSpd, and not a low ball
        // passing within 0.4 sideways. Fly when the needed speed exceeds maxRunSpd and the ball is
        // not within 60% of the two radii; jump when running speed suffices and the crossing is at
        // or above the head. With maxRunSpd 4: 2 units in 0.25 s needs 8, so fly; 0.8 units needs
        // 3.2, so jump.
        if( !isNotTooFast && condition && !isVeryNear) {
            fly( reachPoint.reachTime, deltaY, reachPoint.pos );
            return true;
        }
        if( isHighest && condition && isNotTooFast ) {
            jump( reachPoint.reachTime, deltaY, reachPoint.pos );
            return true;
        }
        return false;
    }
    #endregion

    #region 守门员动线
    //守球动线
    private bool checkNeedMoveToCollidePoint() {
        // While the ball is in front, heading for the danger trigger and has a positive crossing
        // time, the keeper steps along its plane toward the predicted crossing, and it claims the
        // frame even when it only turns.
        bool isBallInDangerTrigger = _isBallInDangerTrigger;
        bool isBallFront = _myTrans.position.z > _ballTrans.position.z;
        BallDropPoint reachPoint = _collidePlanePoint;
        //时间剩余，到达飞行平面
        if( isBallFront && reachPoint.reachTime > 0 && isBallInDangerTrigger ) {
            Vector3 dis = reachPoint.pos - _myTrans.position;
            Vector3 dirV3 = dis;
            dirV3.y = 0;
            // The needed speed is scaled by 2.5 and then capped at maxRunSpd. Example: 1 unit with
            // 0.5 s left gives 5, capped to 4.
            float horDis = dirV3.magnitude;
            //落差
            float deltaY = reachPoint.pos.y - _myTrans.position.y - _keeperTall;
            //到达所需要的速度
            float reachTime = horDis / reachPoint.reachTime * 2.5f;
            //获取合法的角色速度(速度不能大于最大跑动速度)
            float horSpd = Mathf.Min( reachTime, maxRunSpd );
            //直接面对球
            //移动到球碰撞平面上
            if( horDis >= 0.25f && horSpd > 0.3f ) {
                Vector3 targetCollidePoint = reachPoint.pos;
                // Target z is kept at least 0.5 in front of the goal position, as in the other
                // movement checks.
                if( targetCollidePoint.z > GameConfig.doorPos.z - 0.5f ) {
                    targetCollidePoint.z = GameConfig.doorPos.z - 0.5f;
                }
                moveComp.moveUpdate( targetCollidePoint, horSpd, 0, ArriveMoveEnum.IMMDIATELY_STOP, false );
            } else {
                // Closer than 0.25, or with a target speed of 0.3 or less, the keeper turns in
                // place toward the ball instead of moving.
                moveComp.looAtTarget( _ballTrans.position, 20f );
            }
            return true;
        }
        return false;
    }
    #endregion

    #region 计算球运行到飞行平面的位置
    /// <summary>
    /// Predicts where and when the ball crosses the plane that passes through the keeper and faces
    /// -z. A stationary ball, or one level with or past the keeper, stores its own position with
    /// reachTime -1.
    /// </summary>
    private void calBallReachPlanePos() {
        Vector3 vec = (_doorTrans.position - _ballTrans.position).normalized;
        _plane.SetNormalAndPosition( Vector3.back, _myTrans.position );
        //飞行平面上
        if( _ballRig.velocity.sqrMagnitude == 0 ) {
            _collidePlanePoint.pos = _ballTrans.position;
            _collidePlanePoint.reachTime = -1;
            return;
        }
        Vector3 v = _ballRig.velocity;
        _collidePointRay.direction = v;
        _collidePointRay.origin = _ballTrans.position;
            // The ray hit along the velocity gives the straight-line crossing without gravity; the
            // gravity term is added below.
            float ballReachTime = -1;
            _plane.Raycast( _collidePointRay, out ballReachTime );
            Vector3 reachPoint = _collidePointRay.GetPoint( ballReachTime );

            if( _ballTrans.position.z >= _myTrans.position.z ) {
                _collidePlanePoint.pos = _ballTrans.position;
                _collidePlanePoint.reachTime = -1;
                return;
            }
            Vector3 horDis = ( _myTrans.position - _ballTrans.position );
            horDis.y = 0;
            // time is the horizontal distance to the keeper divided by the ball's velocity
            // component toward the keeper. Example: 10 units at 20 toward the keeper gives 0.5 s.
            // A ball moving away yields a negative time, which the jump/fly and collide-point
            // checks treat as no crossing.
            float horSpd = Vector3.Dot( v, horDis.normalized );
            float time = ( horDis.magnitude ) / horSpd;
            // The term 0.5 × -realGravity × time² is added to the straight-line height, and the
            // result is then clamped so the ball centre is never predicted below its own radius.
            float reachVerSpd = 0.5f * -_ballCom.realGravity * time * time;
            //碰撞点
            reachPoint.y += reachVerSpd;
            //碰撞过球门了
            if( reachPoint.y < ballRadius) {
                reachPoint.y = ballRadius;
            }
            _collidePlanePoint.pos = reachPoint;
            _collidePlanePoint.reachTime = time;
        if (Application.isEditor) {
            Debug.DrawLine( _myTrans.position, _collidePlanePoint.pos, Color.red );
        }
    }
    #endregion

    #region 球动线
    //获取球的速度，包含旋转速度
    private Vector3 getRealBallVelWithSpin()
    {
        return _ballRig.velocity + _ballCom.deltaVel / _ballCom.deltaTime;
    }

    //检查是否需要守
    bool checkNeedMoveToBall(){
        // Applies only while the ball is inside isInGoalArea; a ball past the keeper is chased
        // directly at full speed with a 0.2 stop distance.
        Vector3 ballTarget = _ballTrans.position;
        if (!isInGoalArea( ballTarget ) ) {
            return false;
        }
        //在球的后方
        if (ballTarget.z > _myTrans.position.z) {
            moveComp.moveUpdate( ballTarget, maxRunSpd, 0.2f, ArriveMoveEnum.IMMDIATELY_STOP, false );
            return true;
        }
        Vector3 offset = ballTarget - _myTrans.position;
        offset.y = 0;
        //所需要的距离
        float groundDis = offset.magnitude;
        float stopDis = GameSession.instance.isDribble ? 5 : 0.2f;
        // Dribble mode stops 5 short and engages within 16; otherwise the values are 0.2 and 8.
        // After GameSession.instance.hitKeeper, any ball within 12 is approached whatever its
        // speed; otherwise only a ball slower than maxRunSpd inside the engage range is.
        Vector3 standPos = ballTarget;
        if( standPos.z > GameConfig.doorPos.z - 0.5f ) {
            standPos.z = GameConfig.doorPos.z - 0.5f;
        }
        //刚射门
        if( GameSession.instance.hitKeeper && groundDis < 12 ) {
        moveComp.moveUpdate( standPos, maxRunSpd, stopDis, ArriveMoveEnum.IMMDIATELY_STOP, false );
            return true;
        }
        BallDropPoint reachPoint = _collidePlanePoint;
        Vector3 ballHorSpd = Vector3.ProjectOnPlane( _ballRig.velocity, Vector3.up );
        float closeDis = GameSession.instance.isDribble ? 16 : 8;
        if (groundDis < closeDis && ballHorSpd.magnitude < maxRunSpd) {
            moveComp.moveUpdate( standPos, maxRunSpd, stopDis, ArriveMoveEnum.IMMDIATELY_STOP, false );
            return true;
        }
        return false;
    }

    //检查是否需要后退
    bool checkNeedMoveBack() {
        // Nothing happens once the ball's horizontal velocity points away from the goal (negative
        // z).
        BallDropPoint reachPoint = _collidePlanePoint;
        //落点相对高度
        float dropPointRelHeight = reachPoint.pos.y - ( _myTrans.position.y + _keeperTall );
        Vector3 toBallHorDir = _ballTrans.position - _myTrans.position;
        toBallHorDir.y = 0;
        Vector3 ballHorSpd = _ballRig.velocity;
        ballHorSpd.y = 0;
        //球远离球门
        if( ballHorSpd.z < 0 ) {
            return false;
        }
        // isMidHeight covers crossings 0.65 to 1.2 above the head; isNearDoorHeight covers 0 to
        // 1.6 above the head when the ball is within 1.5 of the goal line.
        bool isMidHeight = dropPointRelHeight > 0.65f && dropPointRelHeight < 1.2f;
        bool isNearDoorHeight;
        if( dropPointRelHeight >= 0 && GameConfig.doorPos.z - _ballTrans.position.z < 1.5f ) {
            isNearDoorHeight = dropPointRelHeight < 1.6f;
        } else {
            isNearDoorHeight = false;
        }
        //球在身前且很近，向后跳
        if( _myTrans.position.z > _ballTrans.position.z && toBallHorDir.magnitude < 2f ) {
            if( isMidHeight || isNearDoorHeight ) {
                // The back jump needs the ball in front within 2 units, plus either the ball
                // within 3 of the goal line or moving at least maxRunSpd. Its velocity's upward
                // part must also be under 0.3 of its length, roughly under 17.5 degrees above
                // horizontal.
                if( GameConfig.doorPos.z - _ballTrans.position.z < 3f || ballHorSpd.magnitude >= maxRunSpd * 1f ) {
                    float upDot = Vector3.Dot( _ballRig.velocity.normalized, Vector3.up );
                    if( upDot < 0.3f ) {
                        Vector3 jumpSpd = Vector3.zero;
                        // Vertical speed is 90% of getJumpSpd, kept between 50% and 85% of
                        // maxJumpSpd (2.5 to 4.25 by default). It is handed to KeeperJumpBackAI as
                        // startVel rather than applied here.
                        jumpSpd.y = getJumpSpd( reachPoint.reachTime, dropPointRelHeight ) * 0.9f;
                        if( jumpSpd.y > maxJumpSpd * 0.85f ) {
                            jumpSpd.y = maxJumpSpd * 0.85f;
                        }
                        if( jumpSpd.y < maxJumpSpd * 0.5f ) {
                            jumpSpd.y = maxJumpSpd * 0.5f;
                        }
                        KeeperJumpBackAI ai = setAI<KeeperJumpBackAI>();
                        ai.startVel = jumpSpd;
                        return true;
                    }
                }
            }
        }
        //高球，后退到球门线
        if( dropPointRelHeight > 1f ) {
            // A ball crossing more than 1 above the head and moving goalward sends the keeper
            // back, if it stands at least 0.8 in front of the goal and 0.2 s have passed. It runs
            // to where the ball's straight path meets the goal-line plane, clamped to 0.5 in front
            // of it.
            if( _myTrans.position.z > _ballTrans.position.z && ballHorSpd.z > 0.1f ) {
                if( GameConfig.doorPos.z - _myTrans.position.z >= 0.8f && Time.time - _startTime > 0.2f ) {
                    _moveBackPlane.SetNormalAndPosition( Vector3.back, GameConfig.doorPos );
                    _moveBackRay.origin = _ballTrans.position;
                    _moveBackRay.direction = _ballRig.velocity;
                    float hitDis = -1;
                    _moveBackPlane.Raycast( _moveBackRay, out hitDis );
                    Vector3 targetPos = _moveBackRay.GetPoint( hitDis );
                    if( targetPos.z > GameConfig.doorPos.z - 0.5f ) {
                        targetPos.z = GameConfig.doorPos.z - 0.5f;
                    }
                    moveComp.moveUpdate( targetPos, maxRunSpd, 0, ArriveMoveEnum.IMMDIATELY_STOP, false );
                    return true;
                }
            }
        }
        return false;
    }

    #endregion

    #region 检查跑位
    //检查是否需要跑位
    private bool checkNeedRunPosition() {
        // Repositions only while the ball is not heading for the danger trigger, outside corner
        // levels, and when some teammate is between about 1.73 and 6 units from the ball on the
        // ground plane (squared distance 3 to 36).
        if (_isBallInDangerTrigger) {
            return false;
        }
        //角球不跑位
        if (_levelData.isCornorCam) {
            return false;
        }
        GameObject teammate = GameSession.instance.teamMates.Find(p =>
        {
            Vector3 dis = p.transform.position - _ballTrans.position;
            dis.y = 0;
            float sqrDis = Vector3.SqrMagnitude(dis);
            return sqrDis < 36f && sqrDis > 3f;
        });
        if (teammate == null) {
            return false;
        }
        Vector3 pos = getStandPoint();
        // Uses PRE_DECELERATE with a 0.25 stop distance. The keeper faces the ball once slower
        // than a third of maxRunSpd or within 0.5 of the point, and faces the point while still
        // running there.
        moveComp.moveUpdate(pos, maxRunSpd, 0.25f, ArriveMoveEnum.PRE_DECELERATE, true);
        if (_myRig.velocity.magnitude < maxRunSpd / 3 || Vector3.Distance(_myTrans.position, pos) <= 0.5f)
        {
            towardTarget(_ball, false);
        }
        else
        {
            towardPos(pos, false);
        }
        return true;
    }
    //获取跑位点(比率)
    public Vector3 getStandPoint( float ratio = 1.35f ) {
        // Keeps the keeper's own z, no closer than 0.5 to the goal, and slides x toward the ball's
        // side by the sideways part of the door-to-ball direction. That part is multiplied by
        // ratio, clamped to 0..1 and scaled by 3.9. Example: a ball 45 degrees off the goal axis
        // gives 0.707 × 1.35 ≈ 0.95, so x ≈ door x + 3.72. Any sideways part of 0.741 or more
        // saturates at 3.9.
        Vector3 doorPos = _doorTrans.position;
        doorPos.y = 0;

        Vector3 ballPos = _ballTrans.position;
        ballPos.y = 0;
        //保证门在球的上方
        Vector3 ballToDoorVec = doorPos - ballPos;
        ballToDoorVec.y = 0;
        ballToDoorVec = ballToDoorVec.normalized;
        Vector3 point = base.transform.position;
        point.y = 0;
        if (point.z > _doorTrans.position.z - 0.5f)
        {
            point.z = _doorTrans.position.z - 0.5f;
        }

        if( doorPos.x < ballPos.x ) {
            float horValue = Vector3.Dot( -ballToDoorVec, Vector3.right );
            horValue *= ratio;
            horValue = Mathf.Clamp01( horValue );
            point.x = GameConfig.doorPos.x + 3.9f * horValue;
        } else {
            float horValue = Vector3.Dot( -ballToDoorVec, Vector3.left );
            horValue *= ratio;
            horValue = Mathf.Clamp01( horValue );
            point.x = GameConfig.doorPos.x - 3.9f * horValue;
        }
        return point;
    }
    #endregion

    #region 关跳扑动作

    //反应情况
    private void jump(float reachTime, float delatY, Vector3 collidePoint){
        // Horizontal launch speed is the sideways (x) gap to the spin-adjusted crossing over
        // reachTime, capped at maxJumpSpd and aimed along the full horizontal direction to the
        // point. Vertical speed comes from getJumpSpd, capped at 5. If the crossing height fits
        // neither branch, nothing is launched, yet checkNeedJumpOrFly still returns true for the
        // frame.
        collidePoint = getRealCollidePointBySpin(collidePoint, reachTime);
        //飞行到飞机距离
        float ballToMeAxiesDis = getBallToMeFlyAxiesDis(collidePoint);
        //需要的速度，速度不能超过最大跳跃速度
        float spd = ballToMeAxiesDis / reachTime;
        float horSpd = Mathf.Min( maxJumpSpd, spd );
        //预测点距离门柱的距离
        float doorPosDis = getBallToMeFlyAxiesDis( collidePoint );
        //注意所有飞行方向z总是-1
        //落差、横向距离
        Vector3 horDis = _ballRig.velocity;
        horDis.y = 0;
        //身位与球间的xy轴方向的差
        Vector3 dis = collidePoint - _myTrans.position;
        Vector3 horDirV3 = dis;
        horDirV3.y = 0;
        Vector3 horDirVec = horDirV3.normalized;
        Vector3 jumpSpd = horDirVec * horSpd;
        jumpSpd.y = getJumpSpd( reachTime, delatY );
        if (jumpSpd.y > 5) {
            jumpSpd.y = 5;
        }
        //落点明显比自己的高度高
        if( _collidePlanePoint.pos.y < _keeperTall + 1f && reachTime > 0.1f) {
            // This branch handles a crossing below head height plus 1 with more than 0.1 s left.
            // The keeper faces against the ball's horizontal travel when that exceeds 1, is
            // launched directly, and switches to KeeperJumpUpAI.
            if( horDis.sqrMagnitude > 1 ) {
                _myTrans.forward = -horDis.normalized;
            }
            _myRig.MovePosition( _myTrans.position + Vector3.up * 0.05f );
            _myRig.velocity = jumpSpd;
            var ai = setAI<KeeperJumpUpAI >();
            return;
        } else if (_collidePlanePoint.pos.y > _keeperTall && _collidePlanePoint.pos.y < _keeperTall + 2.5f ){
            // For a crossing between head height and 2.5 above it, the body may roll about Z,
            // horizontal speed is cut to 30%, and vertical speed is raised to at least half
            // maxJumpSpd.
            _myRig.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
            //x,z轴速度
            jumpSpd.x *= 0.3f;
            jumpSpd.z *= 0.3f;
            if( jumpSpd.y < maxJumpSpd * 0.5f ) {
                jumpSpd.y = maxJumpSpd * 0.5f;
            }
            _myRig.MovePosition( _myTrans.position + Vector3.up * 0.05f );
            var ai = setAI<KeeperJumpBackAI>();
            ai.startVel = jumpSpd;
        }
    }

    //飞身扑球
    private void fly(float reachTime,  float delatY, Vector3 collidePoint ){
        // Turns the keeper to face -z, then launches toward the spin-adjusted crossing with
        // sideways speed capped at maxJumpSpd. The AI chosen at the end depends on the crossing's
        // height relative to the head and its sideways gap.
        collidePoint = getRealCollidePointBySpin(collidePoint, reachTime);
        //朝向调整为与飞行最多发现的角度一致 
        _myTrans.rotation = Quaternion.LookRotation( Vector3.back);
        float ballToMeAxiesDis = getBallToMeFlyAxiesDis(collidePoint);
        //需要的速度
        float spd = ballToMeAxiesDis / reachTime ;
        //获取合法的飞行速度
        float legalSpd = Mathf.Min( maxJumpSpd, spd );
        Vector3 fromToPos = collidePoint - _myTrans.position;
        Vector3 horDirVec = fromToPos;
        horDirVec.y = 0;
        Vector3 horDirV3 = horDirVec.normalized;
        //改变落地
        float ajustV = 0.7f;
        // When the sideways gap exceeds keeperTall, horizontal speed is scaled by (gap - d) / gap,
        // where d is half of how far the crossing lies below keeperTall; otherwise the factor
        // stays 0.7. Example: keeperTall 1.8, crossing y 0.6 and gap 2.4 give d 0.6 and a factor
        // of 0.75.
        if( ballToMeAxiesDis > _keeperTall ) {
            float deltaY = ( _keeperTall - collidePoint.y ) * 0.5f;
            if( deltaY < 0 ) {
                deltaY = 0;
            }
            ajustV = ( ballToMeAxiesDis - deltaY ) / ballToMeAxiesDis;
        }

        // Read before the launch overwrites the velocity, so the low-save test below sees the
        // keeper's running speed.
        Vector3 myRealSpd = _myRig.velocity;
        Vector3 jumpSpd = horDirV3 * legalSpd * ajustV;
        // Vertical speed is added only for crossings above head height: 1.25 × getJumpSpd, capped
        // at 0.8 × maxJumpSpd. Any goalward z component is divided by 5.
        if( delatY > 0 ) {
            jumpSpd.y = getJumpSpd( reachTime, delatY ) * 1.25f;
        }
        if( jumpSpd.y > maxJumpSpd * 0.8f ) {
            jumpSpd.y = maxJumpSpd * 0.8f;
        }
        if( jumpSpd.z > 0 ) {
            jumpSpd.z /= 5f;
        }
        //起跳
        _myRig.MovePosition( _myTrans.position + Vector3.up * 0.05f );
        _myRig.velocity = jumpSpd;
        Vector3 flyHorDis = collidePoint - _myTrans.position;
        flyHorDis.y = 0;
        float horDisLen = flyHorDis.magnitude;
        float realBallRelAxiesFlyDis = getBallToMeFlyAxiesDis( collidePoint );
        // A crossing more than 1.25 below the head and within 1.7 sideways, with the keeper nearly
        // still (at most a third of maxRunSpd), becomes KeeperSaveLowAI and skips the spin.
        if( delatY < -1.25f && (realBallRelAxiesFlyDis < 1.7f && myRealSpd.magnitude <= maxRunSpd / 3) ) {
            setAI<KeeperSaveLowAI>();
            return;
        }
        {
            Vector3 ballspd = _ballRig.velocity;
            ballspd.y = 0;
            _myRig.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
            Vector3 forwardFlySpd = Vector3.ProjectOnPlane( jumpSpd, Vector3.up );
            Vector3 realHorDir = horDirV3;
            // Sets the roll speed about world Z. a is 1 for reachTime under 0.5 s and 0 above it,
            // and b is 1 for crossings up to 2 high. Their product times 1.85 is clamped to
            // 1..1.85, negated when jumping toward +x, and multiplied by (1 - y) + 2 below a
            // height of 1. Example: y 0.4 gives 1.85 × 2.6 ≈ 4.81.
            float a = Mathf.Clamp(1 / (0.5f - reachTime), 0.0f, 1.0f) ;
            
            float b = Mathf.Clamp( 1 / ( collidePoint.y / 2 ), 0f, 1 );
            float spin = 1.85f;
            float x = spin * a * b;
            x = Mathf.Clamp( x, 1, spin );
            x *= jumpSpd.x > 0 ? -1 : 1;
            if( collidePoint.y < 1 ) {
                x *= ( 1- collidePoint.y ) + 2;
            }
            Vector3 angularSpd = new Vector3( 0, 0, x );
            _myRig.angularVelocity = angularSpd;
        }
        // FlyLow is used for crossings more than 0.5 below the head and over 0.5 sideways. spd ×
        // reachTime gives back the sideways gap, so FlyHigh needs a gap between 1.5 and 3.3 and a
        // crossing more than 0.5 above the head. Everything else becomes KeeperFlyAI.
        if( delatY < -0.5f && realBallRelAxiesFlyDis > 0.5f ) {
            var ai = setAI<KeeperFlyLowAI>();
            ai.ballToMeAxiesDis = realBallRelAxiesFlyDis;
        } else if ((spd * reachTime) < 3.3f && (delatY > 0.5f )  && realBallRelAxiesFlyDis > 1.5f){
            setAI<KeeperFlyHighAI>();
        } else {
            setAI<KeeperFlyAI>();
        }
    }
    //获取旋转影响后的碰撞点，球碰撞前的旋转速度有影响最终碰撞点的位置
    private Vector3 getRealCollidePointBySpin(Vector3 collidePoint, float reachTime){
        // deltaVel over deltaTime from Ball is taken as an acceleration, and only its x part
        // shifts the point, by 0.5·a·t² with t at 90% of reachTime, clamped to ±0.5. Example: a of
        // 6 and reachTime 0.4 give 0.5 × 6 × 0.36² ≈ 0.39.
        Vector3 ballVerticalSpd = _ballCom.deltaVel / _ballCom.deltaTime;
        float ballVSpinStepX = Vector3.Dot( ballVerticalSpd, Vector3.right );
        float reachTime2 = reachTime  * 0.9f;
        //0.5at2
        float ballSpinOffset = 0.5f * ballVSpinStepX * reachTime2 * reachTime2;
        ballSpinOffset = Mathf.Clamp( ballSpinOffset, -0.5f, 0.5f );
        //将碰撞位置偏移
        return collidePoint + Vector3.right * ballSpinOffset;
    }
    //获取球距门柱的距离（X轴上）
    private float getBallToMeFlyAxiesDis( Vector3 collidePoint ) {
        // Only the x difference counts, since flights are planned in the plane facing -z; height
        // and depth are ignored and the result is never negative.
        Vector3 horDis = collidePoint - _myTrans.position;
        float x = horDis.x;
        //取绝对值
        if( x < 0 ) {
            x = -x;
        }
        return x;
    }
    #endregion

    #region 工具
    //获取跳跃
    private float getJumpSpd(float t, float dis) {
        // Initial vertical speed needed to rise dis in time t under a fixed gravity of 14, that is
        // dis / t + 7t; t must be positive. Example: t 0.5 and dis 1 give (1 + 1.75) / 0.5 = 5.5.
        float g = -14f;
        //落差
        float spd = (dis - 0.5f * g * t * t) / t;
        return spd;
    }
    #endregion

    #region 触发
    //球是否在危险区
    private bool isInGoalArea( Vector3 pos ) {
        // A box around the goal position, 19 units either side in x and from 15 units in front to
        // 1 behind in z, with exclusive bounds; height is ignored.
        float downZ = GameConfig.doorPos.z - 15;
        float upZ = GameConfig.doorPos.z + 1;
        float leftX = GameConfig.doorPos.x - 19;
        float rightX = GameConfig.doorPos.x + 19;
        if( pos.x < rightX && pos.x > leftX && pos.z < upZ && pos.z > downZ ) {
            return true;
        }
        return false;
    }

    bool isBallInDangerTrigger {
        get {
            // True only when a 35-unit ray along the ball's velocity hits the doorDangerTrigger
            // layer and the flight is flatter than 45 degrees (vertical speed squared below
            // horizontal). It raycasts on every read, which is why Update caches it.
            _dangerTriggerRay.origin = _ballTrans.position;
            _dangerTriggerRay.direction = _ballRig.velocity;
            bool cast = Physics.Raycast( _dangerTriggerRay, 35, doorDangerTriggerLayer );
            if( cast ) {
                Vector3 dir = _ballRig.velocity;
                Vector3 vec1 = Vector3.Project( dir, Vector3.up );
                Vector3 vec2 = Vector3.ProjectOnPlane( dir, Vector3.up );
                float mag1 = vec1.sqrMagnitude;
                float mag2 = vec2.sqrMagnitude;
                if( mag1 <  mag2) {
                    return true;
                }
            }
            return false;
        }
    }
    #endregion

    #region 朝向
    //朝向目标
    void towardTarget( GameObject target, bool rightNow = false) {
        if ( target == _ball ) {
            towardPos( _ballTrans.position );
        } else {
            towardPos( target.transform.position );
        }
    }
    //减速
    void decelarate() {
        // Damps horizontal speed by 2% per call, so the total slowdown depends on frame rate;
        // vertical speed is untouched.
        Vector3 spd = _myRig.velocity;
        spd.x = spd.x * 0.98f;
        spd.z = spd.z * 0.98f;
        _myRig.velocity = spd;
    }
    //朝向方向
    void towardPos( Vector3 target, bool rightNow = false){
        // Turns only while grounded and only in yaw. The smooth path moves Time.deltaTime × 30 of
        // the way each frame (0.5 at 60 fps), while rightNow snaps at once.
        if( GetComponent<APlayer>().ground ) {
            Vector3 dir = target - _myTrans.position;
            dir.y = 0;
            if( dir.magnitude != 0 ) {
                Vector3 eulerAngles = Quaternion.LookRotation( dir ).eulerAngles;
                eulerAngles.x = 0;
                eulerAngles.z = 0;
                if( !rightNow ) {
                    _myTrans.localRotation = Quaternion.Lerp( _myTrans.localRotation, Quaternion.Euler( eulerAngles ), Time.deltaTime * 30 );
                } else {
                    _myTrans.localRotation = Quaternion.Euler( eulerAngles );
                }
            }

        }
    }
    //是否是场上最靠近球的
    private bool isNearestToBall {
        get {
            // True when no teammate is strictly closer to the ball, so a tie or an empty teammate
            // list counts as nearest.
            bool toCloseToBall = true;
            float sqrDis = (_myTrans.position - _ballTrans.position).sqrMagnitude;
            int count = GameSession.instance.teamMates.Count;
            for (int i = 0; i < count; i++) {
                float sqrDis2 = (GameSession.instance.teamMates[i].transform.position - _ballTrans.position).sqrMagnitude;
                if (sqrDis2 < sqrDis) {
                    toCloseToBall = false;
                    break;
                }
            }
            return toCloseToBall;
        }
    }
    #endregion

    #region 接触事件
    //碰撞事件
    void onHitBall(BallTrigger trigger, TouchPoint touchPoint) {
        // _hitBall latches on the first accepted touch and nothing here clears it, so only one
        // hold starts. Touches are ignored until the ball has moved at least 1 and reactDelay has
        // passed since the shot.
        if (_hitBall) {
            return;
        }
        if (_ballCom.movedDis < 1f) {
            return;
        }
        if (Time.time - _startTime < reactDelay) {
            return;
        }
        _hitBall = true;
        towardTarget(_ball, true);
        KeeperHoldBallAI ai = setAI<KeeperHoldBallAI>();
        ai.holdPoint = touchPoint;
    }
    //碰撞事件
    void onHitBallStay(BallTrigger trigger, TouchPoint touchPoint) {
        // Uses the same latch but without the distance and delay gates, so a ball resting against
        // a trigger is still caught.
        if( _hitBall ) {
            return;
        }
        _hitBall = true;
        towardTarget( _ball, true );
        KeeperHoldBallAI ai = setAI<KeeperHoldBallAI>();
        ai.holdPoint = touchPoint;
    }
    /// <summary>
    /// Unregisters the same two handlers that init added to each child BallTrigger.
    /// </summary>
    void OnDestroy() {
        BallTrigger[] triggers = GetComponentsInChildren<BallTrigger>();
        for( int i = 0; i < triggers.Length; ++i ) {
            triggers[ i ].onHitBallHandler.Remove( onHitBall );
            triggers[ i ].onHitBallStayHandler.Remove( onHitBallStay );
        }
    }
    #endregion

    #region 角球情况
    //检查是否需要跑位获取角球
    private bool checkNeedRunForCornorBall() {
        //如果是带球，则不跑
        if (GameSession.instance.isDribble)
        {
            return false;
        }
        //球飞行情况
        BallDropPoint dropPoint = _ballCom.getDropPoint(_keeperTall + 0.5f);
        //如果飞行时间大于2.5，则不跑位
        if (dropPoint.reachTime > 2.5f)
        {
            return false;
        }
        //判断是否距离球最近
        if (isNearestToBall) {
            return false;
        }
        // Past the dribble, flight-time (2.5 s to the drop point at head height plus 0.5) and
        // nearest-player gates, the keeper must also be within 15 of the ball and within 15 of the
        // drop point on the ground plane.
        Vector3 toOwnGoalDis = _myTrans.position - _ballTrans.position;
        toOwnGoalDis.y = 0;
        float ownGoalDis = toOwnGoalDis.magnitude;
        if (ownGoalDis > 15){
            return false;
        }
        Vector3 disV3 = dropPoint.pos - _myTrans.position;
        disV3.y = 0;
        float dis = disV3.magnitude;
        if (dis > 15){
            return false;
        }
        float spd = dis / dropPoint.reachTime;
        //如果人物到达落点需要的时间大于1.5秒，则不跑位
        float reachPointNeedTime = dis / maxRunSpd;
        // The drop point counts as reachable only if running there at maxRunSpd takes 1.5 s or
        // less, that is 6 units with the default of 4.
        if (reachPointNeedTime > 1.5f)
        {
            return false;
        }
        // The target is moved 0.65 toward the goal, but no closer than 0.15 to the goal line.
        dropPoint.pos.z += 0.65f;
        if (GameConfig.doorPos.z - dropPoint.pos.z < 0.15f) {
            dropPoint.pos.z = GameConfig.doorPos.z - 0.15f;
        }
        //判断是否跑位
        if (dis > 0.25f)
        {
            moveComp.moveUpdate(dropPoint.pos, maxRunSpd, 0, ArriveMoveEnum.IMMDIATELY_STOP, false);
        }
        // Returns true even when already within 0.25 and not moving, so Update's final turn toward
        // the ball is skipped.
        return true;
    }
    //获取提前球接触点所需要的时间
    private float getReachBallTime(Vector3 fromPos, float spd)
    {
        Vector3 offset = fromPos - _ballTrans.position;
        offset.y = 0;
        float dis = offset.magnitude;
        float mySpd = spd + Vector3.Dot(_ballRig.velocity, offset.normalized);
        float t = dis / mySpd;
        return t;
    }
    #endregion
}
