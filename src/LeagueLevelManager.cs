/*
 * Builds a random LevelData for each league kick and keeps it in the static _data, read back
 * through getLevelData until reset clears it. generate sends pass and dribble kicks to their own
 * builders; every other kick type shares one path that picks camera, ball ratio position, keeper
 * distance, wind and players, then adds penalty, free-kick or corner specifics. On that shared
 * path the camera type rotates through camTypes across calls via the static _lastCamTypeDex, while
 * other choices come from UnityEngine.Random and DifficultyUtil.
 */
using System.Collections.Generic;
using UnityEngine;


internal class LeagueLevelManager
{
    private static LevelData _data;

    public LeagueLevelManager()
    {
    }

    private static CamType[] camTypes = new CamType[]
	{
		CamType.FORWARD,
		CamType.LEFT_SIDE,
		CamType.RIGHT_SIDE
	};

    private static ForwardCamType[] forwardCamTypes = new ForwardCamType[]
	{
		ForwardCamType.LEFT,
		ForwardCamType.MIDDLE,
		ForwardCamType.RIGHT,
		ForwardCamType.RANDOM
	};

    /// <summary>
    /// Index of the next camera type in camTypes; it persists across levels and reset does not
    /// clear it.
    /// </summary>
    private static int _lastCamTypeDex = 0;

    public static void reset()
    {
        _data = null;
    }

    public static void generate(KickType kickType, bool isGoalAttempt = false, bool isEasyShoot = false, int cornorCamIndex = -1)
    {
        bool isCornor = kickType == KickType.CORNOR;
        bool isPass = kickType == KickType.PASS;
        bool isDribble = kickType == KickType.DRIBBLE;
        bool isPenalty = kickType == KickType.PENALTY;
        bool isFreeKick = kickType == KickType.FREEKICK;
        bool isSlideLine = kickType == KickType.SLIDELINE;
        bool isNormal = kickType == KickType.NORMAL;
        // Enemy star rating halved and rounded up: 5 stars gives 3, 4 gives 2.
        int difficulty = Mathf.CeilToInt(TeamsConfigProxy.instance.getTeamVOByID(MatchSimulator.instance.enemeyTeam).star / 2f);
        if (isPass)
        {
            LeagueLevelManager.generateDataForPass(difficulty);
            return;
        }
        if (isDribble)
        {
            LeagueLevelManager.generateDataForDribble(difficulty);
            return;
        }
        LevelData levelData = new LevelData();
        levelData.kickType = kickType;
        // Consecutive levels on this path cycle FORWARD, LEFT_SIDE, RIGHT_SIDE, wrapping after the
        // third; penalties still advance the index even though they override the camera below.
        levelData.camType = LeagueLevelManager.camTypes[LeagueLevelManager._lastCamTypeDex];
        LeagueLevelManager._lastCamTypeDex++;
        if (LeagueLevelManager._lastCamTypeDex >= LeagueLevelManager.camTypes.Length)
        {
            LeagueLevelManager._lastCamTypeDex = 0;
        }
        levelData.forwardCamType = LeagueLevelManager.forwardCamTypes[UnityEngine.Random.Range(0, LeagueLevelManager.forwardCamTypes.Length)];
        levelData.haveKeeper = true;
        float maxBallZ = 0.8f;
        float maxBallX = 0.6f;
        // Half the time, and always for goal attempts or easy shots, the ball range narrows to x
        // within ±0.5 and z 0.31 to 0.45, instead of ±0.6 and 0.31 to 0.8.
        if (UnityEngine.Random.Range(0f, 1f) < 0.5f || isGoalAttempt || isEasyShoot)
        {
            maxBallZ = 0.45f;
            maxBallX = 0.5f;
        }
        levelData.ballPos = new Vector3(UnityEngine.Random.Range(-maxBallX, maxBallX), 0f, UnityEngine.Random.Range(0.31f, maxBallZ));
        if (isNormal)
        {
            // Normal shots put the keeper 1.25 to 6.25 out half the time, otherwise 1.25 to 3.75.
            if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
            {
                levelData.keeperDis = 1.25f + 2.5f * UnityEngine.Random.Range(0f, 2f);
            }
            else
            {
                levelData.keeperDis = 1.25f + 2.5f * UnityEngine.Random.Range(0f, 1f);
            }
        }
        // Ground cycles 1 to 4 with the round: round 5 gives 2.
        levelData.groundID = 1 + CookieForLeague.currentLeagueData.round % 4;
        if (UnityEngine.Random.Range(0f, 1f) < 0.45f)
        {
            LeagueLevelManager.setWind(levelData);
        }
        if (isPenalty)
        {
            levelData.camType = CamType.FORWARD;
            levelData.forwardCamType = ForwardCamType.MIDDLE;
        }
        if (isFreeKick)
        {
            // Free kicks keep z at most 0.45 and the keeper 1.25 to 2.5 out.
            levelData.ballPos = new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), 0f, UnityEngine.Random.Range(0.3f, Mathf.Min(maxBallZ, 0.45f)));
            levelData.playerWallNum = UnityEngine.Random.Range(6, 7);
            levelData.keeperDis = 1.25f + 2.5f * UnityEngine.Random.Range(0f, 0.5f);
        }
        // Ball arrival time is 1 on half of the levels that are neither free kicks nor penalties,
        // otherwise 0.
        if (UnityEngine.Random.Range(0f, 1f) < 0.5f && !isFreeKick && !isPenalty)
        {
            levelData.ballComeTime = 1f;
        }
        else
        {
            levelData.ballComeTime = 0f;
        }
        if (isNormal)
        {
            // About one normal shot in ten, unless it is a goal attempt or easy shot, uses shoot
            // layout type 2 with 0 to 1 friends and 2 to 3 defenders, the keeper 7.5 to 13.75 out,
            // and 0 or 1 extra enemy on the door line.
            if (UnityEngine.Random.Range(0f, 1f) <= 0.1f && !isGoalAttempt && !isEasyShoot)
            {
                new PlayerPosForShoot(UnityEngine.Random.Range(0, 2), UnityEngine.Random.Range(2, 4), levelData, 2, false);
                levelData.keeperDis = 2.5f + 2.5f * UnityEngine.Random.Range(2f, 4.5f);
                LeagueLevelManager.setDoorLineEnemey(UnityEngine.Random.Range(0, 2), levelData);
            }
            else
            {
                // Friend count starts at 0 or 1; the shoes buff rerolls a 0 once and gives 2
                // friends one time in five, otherwise 2 come one time in ten, and DifficultyUtil
                // or a goal attempt can still force 0.
                int friendNum = UnityEngine.Random.Range(0, 2);
                if (ShoesBuff.extraTeammate)
                {
                    if (friendNum == 0)
                    {
                        friendNum = UnityEngine.Random.Range(0, 2);
                    }
                    if (UnityEngine.Random.Range(0f, 1f) <= 0.2f)
                    {
                        friendNum = 2;
                    }
                }
                else if (UnityEngine.Random.Range(0f, 1f) <= 0.1f)
                {
                    friendNum = 2;
                }
                if (DifficultyUtil.noFriendForShoot())
                {
                    friendNum = 0;
                }
                int defenderNum = DifficultyUtil.getShootDefenderNum();
                if (isGoalAttempt)
                {
                    friendNum = 0;
                    defenderNum = 0;
                }
                // Without friends, defenders are capped at a random 3 or 4.
                if (friendNum == 0)
                {
                    defenderNum = Mathf.Min(UnityEngine.Random.Range(3, 5), defenderNum);
                }
                // Shoot type is 0 by default, 1 for easy shots or no friends, and 3 for goal
                // attempts, which takes precedence over 1.
                int shootType = 0;
                if (isEasyShoot || friendNum == 0)
                {
                    shootType = 1;
                }
                if (isGoalAttempt)
                {
                    shootType = 3;
                }
                // The second count passed is never below the friend count.
                new PlayerPosForShoot(friendNum, Mathf.Max(friendNum, defenderNum), levelData, shootType, isEasyShoot);
            }
        }
        if (isCornor || isSlideLine)
        {
            int cornorEnemeyNum = DifficultyUtil.getCornorEnemeyNum();
            new PlayerPosForCornor(levelData, isCornor ? 2 : 1, cornorEnemeyNum, isCornor, 0);
        }
        if (levelData.kickType == KickType.CORNOR)
        {
            levelData.bullEye = true;
        }
        LeagueLevelManager._data = levelData;
    }

    private static void generateDataForDribble(int difficulty)
    {
        LevelData levelData = new LevelData();
        List<CamType> list = new List<CamType>
		{
			CamType.FORWARD,
			CamType.LEFT_SIDE,
			CamType.RIGHT_SIDE
		};
        // Camera type here is random, not taken from the rotating index.
        levelData.camType = list[UnityEngine.Random.Range(0, list.Count)];
        levelData.forwardCamType = LeagueLevelManager.forwardCamTypes[UnityEngine.Random.Range(0, LeagueLevelManager.forwardCamTypes.Length)];
        levelData.haveKeeper = false;
        levelData.kickType = KickType.DRIBBLE;
        levelData.groundID = 1 + CookieForLeague.currentLeagueData.round % 4;
        levelData.bullEye = false;
        int dribbleDefenderNum = DifficultyUtil.getDribbleDefenderNum(difficulty);
        // One zero vector per defender, so the list length carries the defender count.
        for (int i = 0; i < dribbleDefenderNum; i++)
        {
            levelData.enemeys.Add(Vector3.zero);
        }
        // Dribble balls start further up the field, z 0.7 to 0.8.
        levelData.ballPos = new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), 0f, UnityEngine.Random.Range(0.7f, 0.8f));
        LeagueLevelManager._data = levelData;
    }

    private static void generateDataForPass(int diffculty)
    {
        LevelData levelData = new LevelData();
        List<CamType> list = new List<CamType>
		{
			CamType.FORWARD,
			CamType.LEFT_SIDE,
			CamType.RIGHT_SIDE
		};
        levelData.camType = list[UnityEngine.Random.Range(0, list.Count)];
        levelData.forwardCamType = LeagueLevelManager.forwardCamTypes[UnityEngine.Random.Range(0, LeagueLevelManager.forwardCamTypes.Length)];
        levelData.haveKeeper = false;
        levelData.kickType = KickType.PASS;
        levelData.groundID = 1 + CookieForLeague.currentLeagueData.round % 4;
        levelData.bullEye = false;
        // Pass levels always roll wind, still subject to DifficultyUtil.useWind.
        LeagueLevelManager.setWind(levelData);
        // Ball stillness and instant arrival are each an even chance; ballDontMoveInPass forces
        // both.
        levelData.ballNoDribble = ((UnityEngine.Random.Range(0f, 1f) > 0.5f) ? false : true);
        levelData.ballComeTime = ((UnityEngine.Random.Range(0f, 1f) > 0.5f) ? 0f : 1f);
        if (DifficultyUtil.ballDontMoveInPass())
        {
            levelData.ballNoDribble = true;
            levelData.ballComeTime = 0f;
        }
        int passFriendNum = DifficultyUtil.getPassFriendNum();
        // Easy pass mode uses the short pass layout, otherwise the random one.
        if (DifficultyUtil.useEasyPass())
        {
            new PlayerPosForPass(passFriendNum, DifficultyUtil.getPassDefenderNum(), levelData, PlayerPosForPass.SHORT_PASS);
        }
        else
        {
            new PlayerPosForPass(passFriendNum, DifficultyUtil.getPassDefenderNum(), levelData, PlayerPosForPass.RANDOM_PASS);
        }
        LeagueLevelManager._data = levelData;
    }

    public static LevelData getLevelData()
    {
        return LeagueLevelManager._data;
    }

    /// <summary>
    /// Places enemeyNum enemies near the goal line. enemeyNum must not exceed 6, because each takes a
    /// distinct slot out of 6.
    /// </summary>
    private static void setDoorLineEnemey(int enemeyNum, LevelData data)
    {
        int slotNum = 6;
        List<int> list = new List<int>();
        for (int i = 0; i < slotNum; i++)
        {
            list.Add(i);
        }
        // Chooses which side enemy 0 takes; later enemies alternate sides from there.
        int positiveParity = (!(UnityEngine.Random.Range(0f, 1f) < 0.5f)) ? 1 : 0;
        for (int i = 0; i < enemeyNum; i++)
        {
            Vector3 pos = Vector3.zero;
            float halfWidth = 0.4014706f;
            float minX = -halfWidth;
            float maxX = -halfWidth / 2f;
            // Indices matching positiveParity go to the positive half, x from halfWidth/2 to
            // halfWidth, and the rest go to the mirrored range.
            if (i % 2 == positiveParity)
            {
                minX = halfWidth / 2f;
                maxX = halfWidth;
            }
            int index = UnityEngine.Random.Range(0, list.Count);
            // Slots 0 to 5 are spaced evenly across the half: on the positive side slot 0 gives
            // 0.2007 and slot 5 gives 0.4015; removing the slot keeps any two enemies off the same
            // slot.
            float x = minX + (maxX - minX) * list[index] / (slotNum - 1);
            list.RemoveAt(index);
            pos.x = x;
            pos.z = UnityEngine.Random.Range(0.02f, 0.15f);
            // Enemies already in the list count toward the cap, so with 5 present any newly placed
            // positions are dropped.
            if (data.enemeys.Count < 5)
            {
                data.enemeys.Add(pos);
            }
        }
    }

    private static void setWind(LevelData vo)
    {
        vo.wind = UnityEngine.Random.Range(0f, 1f);
        // Random horizontal direction scaled to length 0.2 + 0.8 * wind; wind 0.5 gives 0.6.
        vo.windVel = new Vector3(UnityEngine.Random.Range(-1f, 1f), 0f, UnityEngine.Random.Range(-1f, 1f)).normalized * (0.2f + vo.wind * 0.8f);
        // The roll happens even when wind is off, and both values are then zeroed.
        if (!DifficultyUtil.useWind())
        {
            vo.wind = 0f;
            vo.windVel = Vector3.zero;
        }
    }
}
