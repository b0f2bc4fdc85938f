/*
 * Picks random positions for the ball, friendly players and enemy players of a level and writes
 * them into a LevelData. The constructor runs the steps in a fixed order. It builds an 18 by 20
 * grid of cells over the playing area, chooses a left or right camera side, places the ball, and
 * picks friend cells before enemy cells, each from the grid cells that pass a set of spacing
 * filters. Enemy filters read the friends already chosen, and each friend's filters read the
 * friends placed before it. The chosen cell positions are appended to the LevelData lists.
 */
using UnityEngine;
using System.Collections.Generic;
public class PlayerPosForCornor
{
    /// <summary>
    /// Grid cell used as the ball's reference point, in grid units, by isBlockPass. The value set
    /// in setBallPos, which runs last, is the one in effect.
    /// </summary>
    public PosGrid bGrid;
    /// <summary>
    /// Bounds of the area in the same units as LevelData.ballPos; the cells are spread evenly
    /// across them.
    /// </summary>
    private float minX = -0.85f;
    private float maxX = 0.85f;
    private float minZ = 0.12f;
    private float maxZ = 0.88f;
    /// <summary>
    /// Columns along x (numW) and rows along z (numH). The spacing checks also use these counts as
    /// distances in cells.
    /// </summary>
    public int numW = 18;
    public int numH = 20;
    public List<PosGrid> grids = new List<PosGrid>();
    public List<PosGrid> friendGrids = new List<PosGrid>();
    public List<PosGrid> enemeyGrids = new List<PosGrid>();
    
    
    private int enemeyNum;
    private int friendNum;
    private bool isCornor;
    /// <summary>
    /// 0 keeps the random side chosen in setLevelData, 1 forces the left corner camera and 2 the
    /// right, matching the CORNOR_* constants.
    /// </summary>
    private int cornorCamIndex;

    private LevelData _levelData;

    public static int CORNOR_RANDOM = 0;
    public static int CORNOR_LEFT = 1;
    public static int CORNOR_RIGHT = 2;
    /// <summary>
    /// Order matters here. grids must exist before setLevelData and setBallPos search them, camType
    /// must be set before any filter reads it, and friends are placed before enemies.
    /// </summary>
    public PlayerPosForCornor(LevelData data, int friendNum, int enemeyNum, bool isCornor,int cornorCamIndex=0) {
        this.enemeyNum = enemeyNum;
        this.friendNum = friendNum;
        this.isCornor = isCornor;
        this.cornorCamIndex = cornorCamIndex;
        _levelData = data;
        initGrids();

        setLevelData(data);

        setBallPos(data);
        setFriends(data, friendNum);
        setEnemeys(data, enemeyNum);
        assignData(data);
    }
    /// <summary>
    /// Each pass filters all cells against the friends already placed, so the first friend faces
    /// only the door and ball checks. If no cell fits, that friend is skipped and friendGrids ends
    /// up shorter than friendNum.
    /// </summary>
    void setFriends(LevelData data, int friendNum) {
        for (int i = 0; i < friendNum; i++)
        {
            List<PosGrid> arr = grids.FindAll(p => isFriendFarToDoor(p) && isFriendFarToBall(p)  && isFrendFarToOtherPlayers(p));
            if (arr.Count > 0)
            {
                friendGrids.Add(arr[UnityEngine.Random.Range(0, arr.Count)]);
            }
        }
    }
    /// <summary>
    /// Gives the first enemies roles in this order: beyond the friends in x; no further along z
    /// than the nearest friend; near a pass line (needs two friends and three enemies); behind the
    /// friends (needs two friends). Each role is used up even when no cell fits it. An empty role
    /// list falls back to any cell that passes the base filters, and if none does, the enemy is
    /// skipped.
    /// </summary>
    void setEnemeys(LevelData data, int enemeyNum) {
        bool hasSent = false ;
        bool hasForwardEnemey = false ;
        bool hasBlockPass = false ;
        bool hasBehindEnemey = false ;
        for (int i = 0; i < enemeyNum; i++)
        {
            List<PosGrid> candidates = grids.FindAll(p => isEnemeyFarToBall(p) && isEnemeyFarToOtherPlayers(p));
            List<PosGrid> arr = new List<PosGrid>();
            if (!hasSent)
            {
                arr = candidates.FindAll(p => isFrontEnemey(p));
                hasSent = true;
            }
            else if (!hasForwardEnemey)
            {
                arr = candidates.FindAll(p => isForwardEnemey(p));
                hasForwardEnemey = true;
            }
            else if (!hasBlockPass && friendGrids.Count > 1 && enemeyNum>=3)
            {
                hasBlockPass = true;
                arr = candidates.FindAll(p => isBlockPass(p));
            }
            else if (!hasBehindEnemey && friendGrids.Count > 1)
            {
                hasBehindEnemey = true;
                arr = candidates.FindAll(p => isBehindEnemey(p));
            }
            
            
            if (arr.Count == 0)
            {
                arr = candidates;
            }
            if (arr.Count > 0)
            {
                enemeyGrids.Add(arr[UnityEngine.Random.Range(0, arr.Count)]);
            }
        }
    }
    /// <summary>
    /// On the left corner camera this is true when the cell's x is below every friend's, otherwise
    /// when it is above every friend's. With no friends, the start value lets every cell pass.
    /// </summary>
    bool isFrontEnemey(PosGrid grid) {
        if (_levelData.camType == CamType.LEFT_CORNOR)
        {
            float minX = 100000;
            for (int i = 0; i < friendGrids.Count; i++)
            {
                if (friendGrids[i].pos.x < minX)
                {
                    minX = friendGrids[i].pos.x;
                }
            }
            return grid.pos.x < minX;
        }
        else {
            float maxX = -100000;
            for (int i = 0; i < friendGrids.Count; i++)
            {
                if (friendGrids[i].pos.x > maxX)
                {
                    maxX = friendGrids[i].pos.x;
                }
            }
            return grid.pos.x > maxX;
        }
    }
    /// <summary>
    /// maxZ here holds the smallest friend z, so the cell must be at or before the nearest friend
    /// along z. With no friends every cell passes.
    /// </summary>
    bool isForwardEnemey(PosGrid grid)
    {
        float maxZ = 10000;
        for (int i = 0; i < friendGrids.Count; i++)
        {
            if (friendGrids[i].pos.z < maxZ)
            {
                maxZ = friendGrids[i].pos.z;
            }
        }
        return grid.pos.z <= maxZ;
    }
    /// <summary>
    /// Starts at index 1, so the first friend is never a pass target. It works in grid units,
    /// testing whether the cell is within 3 cells of the midpoint between a friend cell and bGrid.
    /// Example: friend (10, 8) and bGrid (0, 0) give midpoint (5, 4), and cell (6, 6) is about 2.24
    /// away, so it blocks.
    /// </summary>
    bool isBlockPass(PosGrid grid) {
        for (int i = 1; i < friendGrids.Count; i++)
        {
            Vector2 targetVec = (new Vector2(friendGrids[i].x, friendGrids[i].z)+new Vector2(bGrid.x, bGrid.z))/2;
            float passToEnemeyDis = Vector2.Distance(targetVec, new Vector2(grid.x, grid.z));
            if (passToEnemeyDis<= 3)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Opposite of isFrontEnemey. On the left camera the cell's x must be at or above the largest
    /// friend x; otherwise it must be at or below the smallest.
    /// </summary>
    bool isBehindEnemey(PosGrid grid) {
        if (_levelData.camType == CamType.LEFT_CORNOR)
        {
            float maxX = -100000;
            for (int i = 0; i < friendGrids.Count; i++)
            {
                if (friendGrids[i].pos.x > maxX)
                {
                    maxX = friendGrids[i].pos.x;
                }
            }
            return grid.pos.x >= maxX;
        }
        else
        {
            float minX = 100000;
            for (int i = 0; i < friendGrids.Count; i++)
            {
                if (friendGrids[i].pos.x < minX)
                {
                    minX = friendGrids[i].pos.x;
                }
            }
            return grid.pos.x <= minX;
        }
    }
    /// <summary>
    /// Keeps enemies more than 0.15 from the ball in world units and on the side of the ball where
    /// isFriendFarToBall places friends.
    /// </summary>
    bool isEnemeyFarToBall(PosGrid grid) {
        if (_levelData.camType == CamType.LEFT_CORNOR)
        {
            return Vector3.Distance(_levelData.ballPos, grid.pos) > 0.15f && grid.pos.x > _levelData.ballPos.x;
        }
        else
        {
            return Vector3.Distance(_levelData.ballPos, grid.pos) > 0.15f && grid.pos.x < _levelData.ballPos.x;
        }

    }
    /// <summary>
    /// Distances here are in cells, via getDis. A cell is rejected if it is within 5 cells of any
    /// friend, or if a friend stands ahead of it (higher z) within 3 columns (numH / 6 in integer
    /// math) and fewer than 9 rows (numW / 2f). It is also rejected if any friend is 10 or more
    /// cells away. Against enemies already placed, it must be more than 2 rows away and in a
    /// different column.
    /// </summary>
    bool isEnemeyFarToOtherPlayers(PosGrid grid) {
        float maxDis = 0f;
        for (int i = 0; i < friendGrids.Count; i++)
        {
            float dis = getDis(grid, friendGrids[i]);
            if (dis > maxDis) {
                maxDis = dis;
            }
            if (dis <= 5)
            {
                return false;
            }
            if (Mathf.Abs(grid.x - friendGrids[i].x) < numH / 6 && friendGrids[i].z>grid.z && (friendGrids[i].z - grid.z) < numW/2f) {
                return false;
            }
        }
        if (maxDis >= numH / 2f) {
            return false;
        }
        for (int i = 0; i < enemeyGrids.Count; i++) {
            if (Mathf.Abs(grid.z - enemeyGrids[i].z) <= 2) {
                return false;
            }
            if (getDis(grid, enemeyGrids[i]) <= 2 || grid.x == enemeyGrids[i].x)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Limits friends to a middle band of depth, pos.z from 0.35 to 0.8 inclusive.
    /// </summary>
    bool isFriendFarToDoor(PosGrid grid) {
        if (grid.pos.z < 0.35f || grid.pos.z > 0.8f)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// The cell must be at least minDis from the ball in x and lie between the ball and ±maxX on
    /// the friends' side. Example: left camera, ball x -0.7 and one friend, so x must be at least
    /// 0.1 and below 0.5.
    /// </summary>
    bool isFriendFarToBall(PosGrid grid)
    {
        float maxX = friendNum > 1? 0.6f : 0.5f;
        float minDis = friendNum > 1 ? 0.55f : 0.8f;
        if (Mathf.Abs(grid.pos.x - _levelData.ballPos.x) < minDis)
        {
            return false;
        }
        if (_levelData.camType == CamType.LEFT_CORNOR)
        {
            return grid.pos.x > _levelData.ballPos.x && grid.pos.x < maxX;
        }
        else {
            return grid.pos.x < _levelData.ballPos.x && grid.pos.x > -maxX;
        }
    }
    /// <summary>
    /// Works in cells. A cell is rejected if it is fewer than 2.5 rows, fewer than 4.5 cells in a
    /// straight line, or fewer than 2 columns from any friend already chosen.
    /// </summary>
    bool isFrendFarToOtherPlayers(PosGrid grid) {
       for (int i = 0; i < friendGrids.Count;i++) {
            if (Mathf.Abs(grid.z - friendGrids[i].z) < numH / 8.0f || getDis(grid, friendGrids[i])<numW/4.0f || Mathf.Abs(grid.x-friendGrids[i].x)< 2) {
                return false;
            }
        }
        return true;
    }
    void setLevelData(LevelData data) {
        // Picks one of two camera types at random by casting 1 or 2. A cornorCamIndex of 1 or 2
        // then overrides that pick.
        data.camType = (CamType)(UnityEngine.Random.Range(0.0f, 1.0f) < 0.5f ?1:2);
        if (cornorCamIndex == 1)
        {
            data.camType = CamType.LEFT_CORNOR;
        }else if (cornorCamIndex == 2)
        {
            data.camType = CamType.RIGHT_CORNOR;
        }
        if (data.camType == CamType.LEFT_CORNOR)
        {
            bGrid = grids.Find(p => p.x == numW - 1 && p.z == numW - 1);
        }
        else {
            bGrid = grids.Find(p => p.x == 0 && p.z == 0);
        }
        data.playerWallNum = 0;
        data.wind = 0;
        data.windVel = Vector3.zero;
        // isCornor fixes the ball options. Otherwise Random.Range with int bounds gives 0, 1 or 2,
        // and each sets one field, leaving the others as LevelData already had them.
        if (isCornor)
        {
            data.ballNoDribble = true;
            data.ballComeTime = 0;
        }
        else
        {
            float fr = UnityEngine.Random.Range(0, 3);
            if (fr == 0)
            {
                data.ballNoDribble = true;
            }
            if (fr == 1)
            {
                data.ballComeTime = 1;
            }
            if (fr == 2)
            {
                data.ballComeTime = 0;
            }
        }
    }
    /// <summary>
    /// A corner puts the ball at a fixed spot, x ±0.7 and z 0.1. Otherwise x is random near the
    /// side edge and z is between 0.15 and 0.8.
    /// </summary>
    void setBallPos(LevelData data) {
        if (isCornor)
        {
            if (data.camType == CamType.LEFT_CORNOR)
            {
                data.ballPos = new Vector3(-0.7f, 0, 0.1f);
            }
            else
            {
                data.ballPos = new Vector3(0.7f, 0, 0.1f);
            }
        }
        else
        {
            if (data.camType == CamType.LEFT_CORNOR)
            {
                data.ballPos = new Vector3(UnityEngine.Random.Range(-0.72f, -0.55f), 0, UnityEngine.Random.Range(0.15f, 0.8f));
            }
            else
            {
                data.ballPos = new Vector3(UnityEngine.Random.Range(0.72f, 0.55f), 0, UnityEngine.Random.Range(0.15f, 0.8f));
            }
        }
        // Because this runs after setLevelData, this bottom-row cell is the bGrid that isBlockPass
        // uses: column 0 on the left camera, the last column otherwise.
        if (data.camType == CamType.LEFT_CORNOR)
        {
            bGrid = grids.Find(p => p.x == 0 && p.z == 0);
        }
        else
        {
            bGrid = grids.Find(p => p.x == numW - 1 && p.z == 0);
        }
    }
    /// <summary>
    /// Row i and column j map to the centre of their cell. For j = 0, x = -0.85 + 0.5 * 1.7 / 18 ≈
    /// -0.803; for i = 0, z = 0.12 + 0.5 * 0.76 / 20 = 0.139. index = i * numW + j.
    /// </summary>
    void initGrids() {
        for (int i = 0; i < numH; i++)
        {
            for (int j = 0; j < numW; j++)
            {
                PosGrid grid = new PosGrid();
                grid.x = j;
                grid.z = i;
                grid.index = i * numW + j;
                grid.pos.z = minZ + (maxZ - minZ) * i / numH + 0.5f * (maxZ - minZ) / numH;
                grid.pos.x = minX + (maxX - minX) * j / numW + 0.5f * (maxX - minX) / numW;
                grids.Add(grid);
            }
        }
    }
    /// <summary>
    /// Appends to the lists already in data instead of replacing them.
    /// </summary>
    void assignData(LevelData data) {
        friendGrids.ForEach(p => data.friends.Add(p.pos));
        enemeyGrids.ForEach(p=> data.enemeys.Add(p.pos));
    }
    /// <summary>
    /// Straight-line distance in grid cells, not in world units.
    /// </summary>
    float getDis(PosGrid p1, PosGrid p2) {
        return Vector2.Distance(new Vector2(p1.x, p1.z), new Vector2(p2.x, p2.z));
    }
}
