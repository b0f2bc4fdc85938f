/*
 * Runs a football match minute by minute in a Unity coroutine. Each minute it asks
 * MatchEventManager for the event scheduled at that minute of the current half and plays it out
 * through SendMessage notifications and timed waits. Events that the local team's player triggers
 * hand control to a kick scene. The simulator then waits until onPlayerOprateDone clears the
 * waiting flag and that scene is no longer active. Other events get their outcome from calIsGoal,
 * a weighted random roll. Scores and statistics build up in result. startMatch must run first, and
 * startSecondHalf restarts the loop after the first-half end event.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MatchSimulator : MonoBehaviour
{
    /// <summary>
    /// Set in startMatch to the enemy team's star rating halved and rounded up; for example, 5
    /// stars gives 2.5, which becomes 3.
    /// </summary>
    private int difficulty = 1;
    private MatchEventManager _eventManager;
    /// <summary>
    /// Singleton reference. The first Awake sets it and OnDestroy clears it.
    /// </summary>
    private static MatchSimulator _instance;

    /// <summary>
    /// While true, every checkPause coroutine yields frame after frame, which holds the tick loop
    /// and any event display at its next pause check.
    /// </summary>
    public bool paused = false;
    /// <summary>
    /// Filled by addReplay with one entry per recorded attempt.
    /// </summary>
    public List<LeagueReplayData> replays = new List<LeagueReplayData>();

    public MatchResult result;

    // 进攻机会状态标志
    bool _goalAttempt;

    /// <summary>
    /// The setter schedules a goal attempt event whenever the current flag is false, whatever value
    /// is assigned, so assigning false while it is already false still schedules one.
    /// </summary>
    public bool goalAttempt
    {
        get { return _goalAttempt; }
        set
        {
            // 全局单次立即触发 ，逻辑必须抽象到event  因为有些event是标记对象而非真正执行的
            if(_goalAttempt == false)
            {
                addGoalAttempt();
            }
                
           _goalAttempt = value;
        }
    }

    /// <summary>
    /// Scales the delay per simulated minute and half of each event's display time. startMatch
    /// resets it to 0.5.
    /// </summary>
    public float timeScale = 0.5f;


    private int _team1, _team2;
    private int _myTeam;

    private int _enemeyTeam;

    private bool _isRunning;

    private int _currentTime;

    private int _playerControlTimes;

    private int _playerShootTimes;

    private bool _isWaitingPlayerOperate;

    private float _eventShowTime = 1.2f;

    /// <summary>
    /// Seconds per simulated minute before timeScale; at the default 0.5, a minute takes 0.15 s.
    /// </summary>
    private float oneMinutesTime = 0.3f;

    /// <summary>
    /// Minutes per half. The clock restarts at 0 for each half, so second-half times are offset by
    /// this value where whole-match time is needed.
    /// </summary>
    private int _totalTime = 45;

    private bool _isFirstHalf = true;

    /// <summary>
    /// Events already played, in order. calIsGoal inspects the last one or two entries to adjust AI
    /// scoring odds.
    /// </summary>
    private List<MatchEventVO> passedEventList = new List<MatchEventVO>();

    /// <summary>
    /// 全局场上玩家操作控制时间同步标记
    /// </summary>
    public bool needWaitGT = false;


    /// <summary>
    /// Name of the scene that waitForPlayerOprate compares with the active scene to tell when the
    /// player's kick has finished.
    /// </summary>
    string kickScene = "KickScene";

    void Awake()
    {
        // A second simulator destroys its own game object and never takes over the singleton or
        // the event manager.
        if (_instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            _instance = this;
            _eventManager = GetComponent<MatchEventManager>();
        }
    }


 
    /// <summary>
    /// 添加没用的, 相当于在比赛记录中的废弃点
    /// data  参考级别 需要的时候可以深拷贝
    /// </summary>
    /// <param name="data"></param>
    /// <param name="isGoal"></param>
    /// <param name="isMiss"></param>
    public void addReplay(ReplayData data, bool isGoal, bool isMiss, bool isAssit)
    {
        // The entry keeps a reference to data, so the time stamped below is visible through both.
        LeagueReplayData item = new LeagueReplayData();
        item.replay = data;

        // Stamps whole-match minutes: minute 10 of the second half with a 45-minute half gives 55.
        data.time = _isFirstHalf ?_currentTime : _currentTime + _totalTime;

        // Status 0 marks a miss and 1 anything else.
        if(isMiss)
        {
            item.status = 0;
        }
        else
        {
            item.status = 1;
        }

        replays.Add(item);
    }


    // Use this for initialization
    void Start()
    {

    }

    public static MatchSimulator instance
    {
        get { return _instance; }
    }

    public int myTeam
    {
        get { return _myTeam; }
    }

    public int enemeyTeam
    {
        get { return _enemeyTeam; }
    }

    public int team1
    {
        get { return _team1; }
    }

    public int team2
    {
        get { return _team2; }
    }

    /// <summary>
    /// 外部只传入两个参与比赛球队的ID，还有我的球队的ID
    /// </summary>
    /// <param name="team1"></param>
    /// <param name="team2"></param>
    /// <param name="myTeam"></param>
    public void startMatch(int team1, int team2, int myTeam)
    {
        _team1 = team1;
        _team2 = team2;

        timeScale = 0.5f;
        _myTeam = myTeam;

        // Returns before result is created and before begin, so no simulation runs for a match
        // without my team.
        if (team1 != myTeam && team2 != myTeam)
        {
            Debug.LogWarning("cant simulate match without my team " + _myTeam);
            return;
        }

        // The enemy is whichever of the two ids is not mine; the same id is passed to the event
        // manager and used for difficulty.
        _enemeyTeam = team1 == myTeam ? team2 : team1;
        difficulty = Mathf.CeilToInt(TeamsConfigProxy.instance.getTeamVOByID(_enemeyTeam).star / 2.0f);

        // Events must be set up before begin, because the first tick already queries the manager
        // by minute.
        _eventManager.initEvents(myTeam, enemeyTeam,_team1, _team2);

        // A fresh result per match; the goal, pass and miss counters read later all live here.
        result = new MatchResult();
        result.team1 = _team1;
        result.team2 = _team2;

        begin();
    }

    /// <summary>
    /// real match begin
    /// </summary>
    private void begin()
    {
        // Used for both halves. The clock restarts at 0, and _isFirstHalf alone tells the halves
        // apart.
        _isRunning = true;

        _currentTime = 0;

        StartCoroutine(tick());
    }

    public bool isRunning
    {
        get { return _isRunning; }
    }

    public void addGoalAttempt()
    {
        // Schedules the attempt for the next minute but never before minute 2: at minute 0 it goes
        // to minute 2, and at minute 10 it goes to minute 11.
        int time = Mathf.Max(2, _currentTime + 1);
        _eventManager.addGoalAttempEvent(time, _isFirstHalf);
    }

    /// <summary>
    /// 临时处理  在比赛末尾的特殊情况 针对开球准备时间未到 就已经点击拿下了机会点
    /// </summary>
    public void addGoalAttemptForLast()
    {
        // Uses the current minute rather than the next one, and clears needWaitGT so the loop in
        // waitForGT ends.
        int time = Mathf.Max(2, _currentTime);
        _eventManager.addGoalAttempEvent(time, _isFirstHalf);
        needWaitGT = false;
    }

    float eventShowTime
    {
        get
        {
            // Half of the base time is fixed and half scales: at timeScale 0.5 this is 0.6 + 0.3 =
            // 0.9 s, and at 1.0 it is 1.2 s.
            return _eventShowTime * 0.5f + timeScale * _eventShowTime * 0.5f;
        }
    }

    public bool isFirstHalf
    {
        get
        {
            return _isFirstHalf;
        }
    }

    public void forceEnd()
    {
        // Moves the clock past the end of the second half and stops every coroutine on this
        // component, including tick and any pending wait.
        _isFirstHalf = false;
        _currentTime = _totalTime;
        StopAllCoroutines();
    }


    public float currentTime
    {
        get
        {
            return _currentTime;
        }
    }

    IEnumerator tick()
    {
        // One-second lead-in before the first minute is counted.
        yield return new WaitForSeconds(1.0f);

        yield return StartCoroutine(checkPause());

        while(true)
        {
            yield return StartCoroutine(checkPause());

            // Incremented before the lookup, so the earliest minute an event can play at is 1.
            _currentTime++;

            //最后一个回合同步处理.
            MatchEventVO vo = currentMatchEvent;

            // Once the clock passes _totalTime + 12 (57 for a 45-minute half), the manager is
            // asked for an end event so the half cannot run on indefinitely.
            if (_currentTime > _totalTime + 12)
            {
                vo = _eventManager.getEndEvent(_currentTime, isFirstHalf);
            }

            if (vo != null)
            {
                // In this mode penalties, corners, sideline kicks and free kicks are all played as
                // normal shots.
                if (DifficultyUtil.onlyNormalShoot())
                {
                    if (vo.action == KickType.PENALTY
                    || vo.action == KickType.CORNOR
                                        || vo.action == KickType.SLIDELINE || vo.action == KickType.FREEKICK)
                        vo.action = KickType.NORMAL;
                }

                yield return StartCoroutine(addMatchEvent(vo));

                // These checks query the manager again for this minute after playback, rather than
                // using the local vo.
                if (currentMatchEvent.isGoalAttempt)
                {
                    result.usedGoalAttemptNum++;
                }


                // An end event stops this half's loop; the next half only starts when
                // startSecondHalf is called.
                if (currentMatchEvent.isEndEvent)
                {
                    _isRunning = false;
                    yield break;
                }
            }


            // 模拟耗时
            yield return new WaitForSeconds(oneMinutesTime * timeScale);

            yield return StartCoroutine(checkPause());
        }
    }


    public MatchEventVO currentMatchEvent
    {
        get
        {
            // Not cached: every access queries the manager by minute and half, so the result
            // follows any change made to the schedule.
            return _eventManager.getMatchEventByTime(_currentTime, isFirstHalf);
        }
    }

    IEnumerator addMatchEvent(MatchEventVO vo)
    {
        // AI outcomes are rolled before any display, so later steps can branch on isWin.
        // Player-triggered events and goal attempts get false here and take their result from
        // onPlayerOprateDone.
        vo.isWin = calIsGoal(vo); // 提前计算是否进球 ，用于提前驱动流程处理

        yield return null;
        yield return StartCoroutine(checkPause());

        if (vo.isEndEvent)
        {
            yield return StartCoroutine(showEndEvent( vo));
            // Waiting for the GT decision can change the event scheduled at this minute, so the
            // event is read again and the branches below act on the new one.
            vo = currentMatchEvent; // 防止等gt时，玩家使用技能,此时vo可能会有变化
        }

        if (vo.isStartEvent && !vo.isEndEvent)
        {
            yield return StartCoroutine(showMatchStartEvent(vo));
        }
        else if (vo.attackTeam == _myTeam && vo.playerTrigger && !vo.isEndEvent)
        {
            
            // Goal attempts skip the attack display and go straight to the pre-shot step, which
            // then waits a fixed 2.2 s.
            if (!vo.isGoalAttempt)
            {
                yield return StartCoroutine(showAttackEvent(vo));
            }
            yield return StartCoroutine(showPreShootEvent(vo));

            // Set before the kick scene starts, so a call to onPlayerOprateDone during the scene
            // clears it and releases waitForPlayerOprate.
            _isWaitingPlayerOperate = true;

            goKickScene(vo);

            yield return StartCoroutine(waitForPlayerOprate(vo));
        }
        else if (!vo.isEndEvent)
        {
            // Non-player events play the full sequence of attack, pre-shot, shot, goal and result.
            yield return StartCoroutine(showAttackEvent(vo));

            yield return StartCoroutine(showPreShootEvent(vo));

            yield return StartCoroutine(showShootEvent(vo));

            yield return StartCoroutine(showGoalEvent(vo));
            //进球事件需要时间播放， 因此ShootResult 放到进球播放之后

            yield return StartCoroutine(showShootResultEvent(vo));
        }

        if (vo != null)
        {
            // Start and end events are recorded too, and these also count in the length checks
            // inside calIsGoal.
            passedEventList.Add(vo);
        }

        yield return null;
        yield return StartCoroutine(checkPause());
    }

    public void addPassOrDribbleEvent(KickType newKickType)
    {
        MatchEventVO vo = currentMatchEvent;


        // Credits the current event's pass or dribble as a success before its action is switched
        // to the new kind.
        if (vo.action == KickType.PASS)
        {

            result.passSucess++;


        }
        else if (vo.action == KickType.DRIBBLE)
        {


            result.dribbleSucess++;
        }

        vo.action = newKickType;
    }

    public bool easyShot
    {
        get
        {
            // True while the player has taken fewer shots than DifficultyUtil allows for this
            // opponent. Passes and dribbles do not count toward that number.
            return _playerShootTimes < DifficultyUtil.getEaseShootTimes(enemeyTeam);
        }
    }

    void goKickScene(MatchEventVO vo)
    {
        // Notifies components on this game object, builds the kick level from the event's action,
        // attempt flag and easyShot, then runs the kick command.
        SendMessage("onGoKickScene", SendMessageOptions.DontRequireReceiver);


        LeagueLevelManager.generate(vo.action, vo.isGoalAttempt, easyShot, -1);

        // 使用后确保false
        if (vo.isGoalAttempt)
        {
            // Writes the field directly, bypassing the goalAttempt setter and the scheduling it
            // does.
            _goalAttempt = false;
        }


        new StartLeagueKickCommand().excute();
    }

    /// <summary>
    /// 等到玩家操作完
    /// </summary>
    /// <param name="vo"></param>
    /// <returns></returns>
    IEnumerator waitForPlayerOprate(MatchEventVO vo)
    {
        // Polls every 0.05 s and exits only when two things hold: the callback has cleared the
        // waiting flag, and the active scene is no longer the kick scene.
        while (true)
        {
            yield return new WaitForSeconds(0.05f);

            yield return StartCoroutine(checkPause());

            if (!_isWaitingPlayerOperate &&
                UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != kickScene)
            {
                yield return null;
                yield return StartCoroutine(checkPause());

                //进球事件需要时间播放， 因此ShootResult 放到进球播放之后
                yield return StartCoroutine(showGoalEvent(vo));


                // The result display matches the kind of play: a pass, a dribble, or otherwise a
                // shot.
                if (vo.isPass)
                {
                    yield return StartCoroutine(showPassResultEvent(vo));
                }
                else if (vo.isDribble)
                {
                    yield return StartCoroutine(showDribbleResultEvent(vo));
                }
                else
                {
                    yield return StartCoroutine(showShootResultEvent(vo));
                }
                yield break;
            }
        }
    }

    /// <summary>
    ///联赛比赛里的 开球关是回调执行该函数
    /// </summary>
    /// <param name="res"></param>
    public void onPlayerOprateDone(PlayerControlResultVO res)
    {
        // Goal attempts do not count as control chances, and passes and dribbles do not count as
        // shots, so they do not move easyShot.
        if (!currentMatchEvent.isGoalAttempt)
        {
            _playerControlTimes++;
        }

        //传球跳过
        if (currentMatchEvent.action != KickType.PASS && currentMatchEvent.action != KickType.DRIBBLE)
        {
            _playerShootTimes++;
        }

        // Each line queries the manager again for this minute's event and writes the player's
        // outcome onto it. showGoalEvent reads these values afterward.
        currentMatchEvent.isWin = res.isWin;
        currentMatchEvent.isMyPlayerGoal = res.isGoal;
        currentMatchEvent.isMyPlayerAssist = res.isAssist;
        currentMatchEvent.isMyFault = res.isMyFault;
        currentMatchEvent.passNum = res.passNum;

        _isWaitingPlayerOperate = false;
    }

    IEnumerator showAttackEvent(MatchEventVO vo)
    {
        SendMessage("handleAttackEvent", vo, SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(eventShowTime);

        yield return StartCoroutine(checkPause());
    }

    IEnumerator showPreShootEvent(MatchEventVO vo)
    {
        SendMessage("handlePreShootEvent", vo, SendMessageOptions.DontRequireReceiver);


        // Goal attempts get a fixed 2.2 s that ignores timeScale; other events use the scaled show
        // time.
        if (vo.isGoalAttempt)
        {
            yield return new WaitForSeconds(2.2f);
        }
        else
        {
            yield return new WaitForSeconds(eventShowTime);
        }


        yield return StartCoroutine(checkPause());
    }

    IEnumerator showShootEvent(MatchEventVO vo)
    {
        SendMessage("handleShootEvent", vo, SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.0f);

        yield return StartCoroutine(checkPause());
    }

    IEnumerator showGoalEvent(MatchEventVO vo)
    {
        if (vo.isWin)
        {
            // Only player-triggered events of my team update the pass, dribble, shot and assist
            // statistics.
            if (vo.playerTrigger && vo.attackTeam == _myTeam)
            {
                if (vo.action == KickType.PASS)
                {
                    result.passSucess++;

                    // A successful pass or dribble schedules a new player chance for the next
                    // minute.
                    _eventManager.addPlayerChance(_currentTime + 1, _isFirstHalf);
                }
                else if (vo.action == KickType.DRIBBLE)
                {
                    result.dribbleSucess++;

                    _eventManager.addPlayerChance(_currentTime + 1, _isFirstHalf);
                }
                else
                {

                    if (vo.isMyPlayerGoal)
                    {
                        result.playerGoals++;

                        // Team scores are incremented further down, so this compares the score
                        // before the current goal. A goal at 1–1 from minute _totalTime of the
                        // second half onward counts as a key goal.
                        if (_currentTime >= _totalTime && !_isFirstHalf)
                        {
                            if (myTeamGoals <= opponentTeamGoals)
                            {
                                result.keyGoal++;
                            }
                        }

                        if (vo.action == KickType.FREEKICK)
                        {
                            result.freeKickGoal++;
                        }
                    }

                    if (vo.isMyPlayerAssist)
                    {
                        result.assist++;
                    }


                    // A shot won on a player chance but not scored by my player counts as a
                    // teammate's goal.
                    if (!vo.isMyPlayerGoal)
                    {
                        result.teamateGoals++;
                    }
                }
            }

            // For goals my player did not score, a random scorer index is drawn from the attacking
            // team's attackPlayers list and stored per team.
            if (!vo.isMyPlayerGoal && !vo.isPass && !vo.isDribble)
            {
                if (vo.attackTeam == _team1)
                {
                    vo.shootPlayerDex = UnityEngine.Random.Range(0, TeamsConfigProxy.instance.getTeamVOByID(vo.attackTeam).attackPlayers.Count);
                    result.team1GoalPlayers.Add(vo.shootPlayerDex);
                }
                else
                {
                    vo.shootPlayerDex = UnityEngine.Random.Range(0, TeamsConfigProxy.instance.getTeamVOByID(vo.attackTeam).attackPlayers.Count);
                    result.team2GoalPlayers.Add(vo.shootPlayerDex);
                }
            }

            // Only shots change the score; a won pass or dribble does not.
            if (!vo.isPass && !vo.isDribble)
            {
                if (vo.attackTeam == _team1)
                {
                    result.team1Goals++;
                }
                else
                {
                    result.team2Goals++;
                }
            }

            //是否组成过进球
            if (vo.passNum > 0 && vo.playerTrigger && !vo.isMyPlayerAssist)
            {
                // Won player chances with passes and no assist from my player may record an AI
                // assist. Otherwise any won shot without my player's assist may record one.
                recordAIAssist(vo.attackTeam);
            }
            else if (!vo.isMyPlayerAssist && vo.action != KickType.PASS && vo.action != KickType.DRIBBLE)
            {
                recordAIAssist(vo.attackTeam);
            }

        }
        else
        {
            // Failures are counted only for my team's player-triggered events; failed AI events
            // leave no statistics.
            if (vo.playerTrigger && vo.attackTeam == _myTeam)
            {
                if (vo.action == KickType.PASS)
                {
                    result.passFail++;
                }
                else if (vo.action == KickType.DRIBBLE)
                {
                    result.dribbleFail++;
                }
                else//SHOOT
                {

                    result.playerMiss++;
                    if (vo.action == KickType.FREEKICK)
                    {
                        result.freeKickMiss++;
                    }

                }
            }
        }


        yield return null;
        yield return StartCoroutine(checkPause());

        // Only real goals trigger the goal animation and its 2-second wait.
        if (vo.isWin && !vo.isPass && !vo.isDribble)
        {
            SendMessage("handleGoalEvent", vo, SendMessageOptions.DontRequireReceiver);

            yield return new WaitForSeconds(2.0f);

            yield return StartCoroutine(checkPause());

        }
    }



    IEnumerator showShootResultEvent(MatchEventVO vo)
    {
        SendMessage("handleShootResultEvent", vo, SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(eventShowTime);

        yield return StartCoroutine(checkPause());
    }

    /// <summary>
    /// 传球结果
    /// </summary>
    /// <param name="vo"></param>
    /// <returns></returns>
    IEnumerator showPassResultEvent(MatchEventVO vo)
    {
        SendMessage("handlePassResultEvent", vo, SendMessageOptions.DontRequireReceiver);

        yield return new WaitForSeconds(eventShowTime);

        yield return StartCoroutine(checkPause());
    }

    /// <summary>
    /// 盘带结果
    /// </summary>
    /// <param name="vo"></param>
    /// <returns></returns>
    IEnumerator showDribbleResultEvent(MatchEventVO vo)
    {
        SendMessage("handleDribbleResultEvent", vo, SendMessageOptions.DontRequireReceiver);

        yield return new WaitForSeconds(eventShowTime);

        yield return StartCoroutine(checkPause());
    }

    IEnumerator showEndEvent(MatchEventVO vo)
    {
        // The GT decision applies only at the end of the second half; the first half goes straight
        // to its end display.
        if (!_isFirstHalf)
        {
            yield return StartCoroutine(waitForGT());
        }

        yield return StartCoroutine(checkPause());

        // 如果为true 说明使用gt,会提前结束比赛
        if (currentMatchEvent.isEndEvent)
        {
            // If the event for this minute is no longer an end event, using GT ended the wait, and
            // neither end message is sent.
            if (_isFirstHalf)
            {
                SendMessage("hanldeFirstHalfEndEvent", vo, SendMessageOptions.DontRequireReceiver);
                yield return new WaitForSeconds(eventShowTime);

                yield return StartCoroutine(checkPause());

                // Arms the GT check so waitForGT runs at the end of the second half.
                needWaitGT = true;
            }
            else
            {
                SendMessage("hanldeSecondHalfEndEvent", vo, SendMessageOptions.DontRequireReceiver);
                yield return new WaitForSeconds(eventShowTime);

                yield return StartCoroutine(checkPause());
            }
        }


    }

    IEnumerator showMatchStartEvent(MatchEventVO vo)
    {
        SendMessage("handleMatchStartEvent", vo, SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.1f);

        yield return StartCoroutine(checkPause());
    }

    IEnumerator waitForGT()
    {
        // Returns at once unless the first-half end set needWaitGT.
        if (!needWaitGT)
        {
            yield break;
        }

        bool needGT = false;

        // GT is offered on a draw, or when my team trails by exactly one. For example, with team1
        // as my team and a 1–2 score, team2Goals − team1Goals is 1.
        if (result.team1Goals == result.team2Goals)
        {
            needGT = true;
        }

        if (result.team1Goals - result.team2Goals == 1 && team2 == myTeam)
        {
            needGT = true;
        }

        if (result.team2Goals - result.team1Goals == 1 && team1 == myTeam)
        {
            needGT = true;
        }


        // Offered only while fewer than 3 goal attempts have been used.
        if (result.usedGoalAttemptNum < 3 && needGT )
        {
            UseGTCDView.create(team1, team2);
            needWaitGT = true;
        }
        else
        {
            needWaitGT = false;
        }


        // Waits frame by frame until other code clears needWaitGT, for example
        // addGoalAttemptForLast.
        while (needWaitGT)
            yield return null;


        Debug.Log("waitForGT over");
        yield break;
    }



    IEnumerator checkPause()
    {
        while (paused)
            yield return null;
    }

    bool calIsGoal(MatchEventVO vo)
    {
        // Returns true for a goal. chance is the probability of no goal: the roll scores only when
        // it is at or above chance.
        if (vo.playerTrigger || vo.isGoalAttempt || vo.isStartEvent || vo.isEndEvent)
        {
            return false;
        }

        int attackTeam = vo.attackTeam;
        int defTeam = vo.attackTeam == team1 ? team2 : team1;

        float defence = getDefence(defTeam);
        float attack = getAttack(attackTeam);

        // Each side is raised to at least half of the other. Then half their sum is added to both,
        // which narrows the gap.
        if (defence < attack / 2.0f)
        {
            defence = attack / 2.0f;
        }

        if (attack < defence / 2.0f)
        {
            attack = defence / 2.0f;
        }

        float add = (defence + attack) / 2.0f;
        defence += add;
        attack += add;

        // Example: attack 80 and defence 30. Defence is raised to 40, add is 60, so defence
        // becomes 100 and attack 140. chance = 130 / 240 ≈ 0.54, a goal probability of about 46%.
        float chance = defence * 1.3f / (defence + attack);

        if (vo.action == KickType.PENALTY)
        {
            // A penalty leaves 0.2 as the no-goal chance, or 0.5 when the enemy team takes it.
            chance = 0.2f;

            if (attackTeam == enemeyTeam)
            {
                chance = 0.5f;
            }
        }


        // Just after one of my team's events, the opponent's odds are scaled by a factor based on
        // the player's misses and failures minus goals and assists.
        if (vo.attackTeam != myTeam && passedEventList.Count >= 2)
        {
            MatchEventVO lastVO = passedEventList[passedEventList.Count - 1];
            if (lastVO.attackTeam == myTeam)
            {
                chance *= DifficultyUtil.getGoalRatioByPlayerMiss(result.playerMiss + result.dribbleFail + result.passFail - result.playerGoals - result.assist);
            }
        }


        //处理连续进球，提高概率NPC容易炸球的情况
        if (vo.attackTeam != myTeam && passedEventList.Count >= 3)
        {
            MatchEventVO lastVO = passedEventList[passedEventList.Count - 1];
            MatchEventVO lastLastVO = passedEventList[passedEventList.Count - 2];
            if (
                lastVO != null && lastVO.isWin && lastVO.attackTeam != myTeam
                && lastLastVO != null && lastLastVO.isWin && lastLastVO.attackTeam != myTeam)
            {
                // A value of 1 guarantees no goal, because the roll never exceeds 0.9999. Here it
                // stops a third straight goal by non-player teams.
                chance = 1;
            }

        }

        //对手进球达到上限，不再进球
        if (opponentTeamGoals >= DifficultyUtil.getEnemeyMaxGoals())
        {
            chance = 1;
        }

        if (vo.attackTeam == enemeyTeam && opponentTeamGoals - myTeamGoals >= DifficultyUtil.getEnemeyMaxMoreGoals())
        {
            chance = 1;
        }


        //对手进球数达到玩家机会数加失误数，不再进球
        if (opponentTeamGoals >= _eventManager.getPlayerOrgChanceNum() + result.playerMiss + result.dribbleFail + result.passFail)
        {
            chance = 1;
        }


        //玩家领先多球，AI加大概率
        if (vo.attackTeam == myTeam && myTeamGoals >= opponentTeamGoals + 2)
        {
            // When my team leads by 2 or more, its AI events are less likely to score. A 3-goal
            // lead multiplies chance by 1 + 2 × 0.25 = 1.5.
            chance *= 1 + (myTeamGoals - opponentTeamGoals - 1) * 0.25f;
        }


        bool isGoal = false;
        // The roll lies in [0.0001, 0.9999]. A chance of 0.0001 or less always scores, and a
        // chance of 0.9999 or more never does.
        float random = UnityEngine.Random.Range(0.0001f, 0.9999f);

        if (random >= chance)
        {
            isGoal = true;
        }

        return isGoal;
    }


    public int myTeamGoals
    {
        // Picks the counter by matching myTeam against result.team1; opponentTeamGoals takes the
        // other one.
        get { return result.team1 == myTeam ? result.team1Goals : result.team2Goals; }
    }

    public int opponentTeamGoals
    {
        get { return result.team1 == myTeam ? result.team2Goals : result.team1Goals; }
    }


    float getDefence(int team)
    {
        TeamVO defTeam = TeamsConfigProxy.instance.getTeamVOByID(team);

        float defence = defTeam.ability;

        // The shoe boost adds 30 to my team's rating, capped at 99; for example, 75 becomes 99.
        // getAttack applies the same rule.
        if (team == myTeam && ShoesBuff.teamBoost)
        {
            defence += 30;
            if (defence > 99)
            {
                defence = 99;
            }
        }

        return defence;
    }

    float getAttack(int team)
    {
        TeamVO attackTeam = TeamsConfigProxy.instance.getTeamVOByID(team);

        float attack = attackTeam.ability;

        if (team == myTeam && ShoesBuff.teamBoost)
        {
            attack += 30;
            if (attack > 99)
            {
                attack = 99;
            }
        }

        return attack;
    }

    public void startSecondHalf()
    {
        // Only the half flag changes. result, needWaitGT and passedEventList carry over, and begin
        // restarts the clock at 0.
        _isFirstHalf = false;

        begin();
    }

    void OnDestroy()
    {
        // The duplicate destroyed in Awake is not the instance, so its destruction leaves the
        // singleton in place.
        if (_instance == this)
            _instance = null;
    }

    void recordAIAssist(int team)
    {
        // Reads the action of the event the manager holds for this minute. Free kicks never record
        // an assist.
        if (currentMatchEvent.action == KickType.FREEKICK)
            return;

        // Skips about 45% of the time, so roughly 55% of calls record an assist.
        if (UnityEngine.Random.Range(0.0f, 1.0f) <= 0.45f)
            return;

        // The assisting player's index is drawn at random from the team's middlePlayers list and
        // stored in that team's assist list.
        int dex = UnityEngine.Random.Range(0, TeamsConfigProxy.instance.getTeamVOByID(team).middlePlayers.Count);

        if (team == this._team1)
        {
            result.team1AssitsPlayers.Add(dex);
        }
        else
        {
            result.team2AssitsPlayers.Add(dex);
        }
    }
}
