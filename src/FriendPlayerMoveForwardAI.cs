/*
 * Drives a teammate that runs in from off its start point toward the goal and then hands control
 * to a different AI. Start picks a direction angled off the door, backs the player up by one
 * second of travel and gives up at once if that spot is near the screen edge. LateUpdate moves it
 * each frame, frozen while the first ball waits to be shot. It switches AI on win, loss, a hit,
 * nearing the door, or being the closest teammate near the ball after the shot. Pass levels use
 * different side and distance rules throughout.
 */
using UnityEngine;

public class FriendPlayerMoveForwardAI : BaseAI
{
    public Vector3 posRatio;
    Vector3 _moveDir;
    float _moveSpd = 5;
    bool isCornorCam;

    void Start()
    {
        _moveDir = getMoveDir();
        float deltaDist = 1;
        _moveSpd = GetComponent<BasePlayer>().maxSpd * 0.8f;
        // Backing up by one second of travel means the run ends back near the spawn point after
        // about one second, e.g. maxSpd 10 gives a speed of 8 and a start 8 units back.
        var desPos = transform.position - _moveDir * deltaDist * _moveSpd;
        var viewPort = InitScene.instance.enableCam.GetComponent<Camera>().WorldToViewportPoint(desPos);
        // A start within 1% of either screen edge is skipped, and the player switches AI without
        // running.
        if (viewPort.x > 0.99f || viewPort.x < 0.01)
        {
            resetAI();
            return;
        }
        isCornorCam = InitScene.instance.enableCam is CornorCam;

        transform.position = desPos;
        transform.rotation = Quaternion.LookRotation(_moveDir);
        GetComponent<BasePlayer>().disableAni = true;
        _ani.playAni("run", true, null);
    }

    Vector3 getMoveDir()
    {
        // Height is dropped so the yaw rotations below keep the run flat.
        Vector3 randomDir = _door.transform.position - transform.position;
        randomDir.y = 0;

        if (!LevelManager.instance.getDataByLevel(GameSession.level).isPass)
        {
            // On non-pass levels the side is judged in world space against the ball, and the run
            // is turned 5 to 25 degrees toward it.
            if (transform.position.x < _ball.transform.position.x)
            {
                randomDir = Quaternion.Euler(0,Random.Range(5f, 25f), 0)*randomDir;
            }
            else
            {
                randomDir = Quaternion.Euler(0, Random.Range(-25f, -5f), 0)*randomDir;
            }
            return randomDir.normalized;
        }

        var viewPoint = InitScene.instance.enableCam.GetComponent<Camera>().WorldToViewportPoint(
                            transform.position);
        // On pass levels the side comes from the screen half the player stands in, not from the
        // ball.
        if (viewPoint.x < 0.5f)
        {
            randomDir = Quaternion.Euler(0,Random.Range(5f, 25f), 0)*randomDir;
        }
        else
        {
            randomDir = Quaternion.Euler(0, Random.Range(-25f, -5f), 0) * randomDir;
        }
        return randomDir.normalized;
    }

    void LateUpdate()
    {   
        // The animation is paused and the player isn't moved while the first ball waits for its
        // shot, unless the big ball has been touched.
        if (!GameSession.instance.shooted && GameSession.instance.isFirstBallReady && !GameSession.instance.touchedBigBall)
        {
            _ani.paused = true;
            return;
        }
        _ani.paused = false;

        var trans = transform;
        trans.position += _moveDir * Time.deltaTime * _moveSpd;
        if (trans.position.z >= GameConfig.doorPos.z - 8f)
        {
            // Copying the run speed into the Rigidbody lets the player carry its momentum into the
            // next AI.
            GetComponent<Rigidbody>().velocity= transform.forward*_moveSpd;
            resetAI();
            return;
        }
        if (GameSession.instance.isWin)
        {
            resetAI();
            return;
        }
        if (GameSession.instance.isLose)
        {
            GetComponent<Rigidbody>().velocity= transform.forward*_moveSpd;
            resetAI();
            return;
        }

        if (GameSession.instance.hitSomthing)
        {
            resetAI();
            return;
        }
        var ballDir = _ball.transform.position - trans.position;
        ballDir.y = 0;
        var react = getReactDis();
        // Only the teammate ranked nearest to the ball reacts, and only after the ball is shot.
        if (ballDir.magnitude < react && isMostNearBallDir && GameSession.instance.shooted)
        {
            GetComponent<Rigidbody>().velocity = trans.forward*_moveSpd;
            resetAI();
        }
    }

    float getReactDis()
    {
        if (LevelManager.instance.getDataByLevel(GameSession.level).isPass)
        {
            return 8f;
        }

        // The reach is larger when the ball is ahead in z, e.g. 10, and a corner camera cuts that
        // to 7.
        float retu = 6;
        if (_ball.transform.position.z > transform.position.z)
        {
            retu = 10;
        }
        if (isCornorCam)
        {
            retu *= 0.7f;
        }
        return retu;
    }

    bool isMostNearBallDir
    {
        get
        {
            // This is false with no teammates in the list, so no one reacts by this rule.
            return GameSession.instance.teamMates.Count > 0&&GameStatus.instance.getNearBallFriendOrder(gameObject) == 0;
        }
    }

    void resetAI()
    {
        if (LevelManager.instance.getDataByLevel(GameSession.level).isPass)
        {
            setAI<GetPassBallAI>();
        }
        else
        {
            var btAi = setAI<FriendPlayerAI>();
            // A react time of zero makes the new AI take over with no wait.
            btAi.reactTime = 0;
        }
    }
}
