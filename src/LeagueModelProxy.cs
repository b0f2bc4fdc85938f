/*
 * Holds the serializable state of one career save: the player, the team and league, the season and
 * round, the match records, energy, contracts, mail and the item inventory. Age, year and career
 * totals are computed from stored fields each time they are read. Bought items live in
 * boughtItems, and _usingItemIDs lists the ids that are switched on. usingItems rebuilds the
 * active list from those ids on every read. The add and remove methods keep an active item bought
 * and not expired, and allow only one active item of a type whose item sets canUseOnlyOne.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LeagueStatusVO
{
    public string myPlayerName;
    public int myTeam;
    public string myLeagueIndex;
    public int myPlayerNumber = 9;
    public int difficulty = 1;
    /// <summary>
    /// 当前轮次
    /// </summary>
    public int round = 1;
    /// <summary>
    /// 赛季
    /// </summary>
    public int season = 1;

    public int initAge = 17;

    /// <summary>
    /// 第一个赛季所处的年份
    /// </summary>
    public int startYear = 2017;
    /// <summary>
    /// 上次刷新训练仓点赞广告的轮次
    /// </summary>
    public int lastWatchADWeek = -12;

    //players trains
    public PlayerSkillVO skill = new PlayerSkillVO();

    //players records
    public List<RoundRecords> records = new List<RoundRecords>();
    public double lastTrainTime;
    public int exp;

    public int energy = 5;
    public double energyBeginTime;
    public int maxReplays = 10;

    public int saveSlotID;

    public List<PendingContractVO> pendingContracts = new List<PendingContractVO>();
    public List<MailVO> mails = new List<MailVO>();
    public string date;

    //所有球队赛季状态
    public Dictionary<string, List<TeamStatusVO>> teamsStatus = new Dictionary<string, List<TeamStatusVO>>();
    /// <summary>
    /// 是否退役
    /// </summary>
    public bool retired;
    /// <summary>
    /// 期望效力后的球队
    /// </summary>
    public List<int> expectTeams = new List<int>();
    /// <summary>
    /// 球衣ID
    /// </summary>
    public int kit;
    /// <summary>
    /// 已购买物品
    /// </summary>
    public List<BoughtItemVO> boughtItems = new List<BoughtItemVO>();
    public List<int> _usingItemIDs = new List<int>();
    /// <summary>
    /// 历史进球最大数
    /// </summary>
    public int bestTrainGoals;
    /// <summary>
    /// 是否已经完成答应的合同年限
    /// </summary>
    public bool finalAwardGot;
    /// <summary>
    /// 进球累加值
    /// </summary>
    public int goalAttempt;
    /// <summary>
    /// 已补偿过的最大进球数On
    /// </summary>
    public int lastAwardGoalAttemptRound;
    /// <summary>
    /// 原始合同
    /// </summary>
    public ContractVO myContract;
    /// <summary>
    /// 下赛季合同
    /// </summary>
    public PendingContractVO nextContract;
    /// <summary>
    /// 赛季总轮次
    /// </summary>
    public int totalWeeks;
    /// <summary>
    /// 金币数
    /// </summary>
    public int coin;
    /// <summary>
    /// 是否执行并完成完整合同
    /// </summary>
    public bool finishContract;

    /// <summary>
    /// Counts up from initAge, one year per season: initAge 17 in season 3 gives 19.
    /// </summary>
    public int age
    {
        get { return this.initAge + this.season - 1; }
    }

    /// <summary>
    /// Moves with the season in the same way as age, so season 1 is startYear itself and season 3
    /// is startYear + 2.
    /// </summary>
    public int year
    {
        get { return this.startYear + this.season - 1; }
    }

    /// <summary>
    /// Sums the player's goals over every stored round record, walking the whole list on each read;
    /// no records gives 0.
    /// </summary>
    public int playerGoals
    {
        get
        {
            int res = 0;
            records.ForEach(p => res += p.playerGoals);
            return res;
        }
    }

    public int playerAssists
    {
        get
        {
            int res = 0;
            records.ForEach(p => res += p.assist);
            return res;
        }
    }

    /// <summary>
    /// The dictionary indexer throws if myLeagueIndex has no entry, and Find returns null if the
    /// league has no team with id myTeam.
    /// </summary>
    public TeamStatusVO myTeamStatus
    {
        get { return teamsStatus[myLeagueIndex].Find(p => p.id == this.myTeam); }
    }

    public bool isMySeasonEnd
    {
        // True once round is past the league's last round: with totalRounds 38, round 39 ends the
        // season and round 38 does not.
        get { return this.round >= LeagueConfProxy.instance.getLeagueVOByIndex(myTeamStatus.leagueIndex).totalRounds + 1; }
    }

    public bool isAllSeasonEnd
    {
        // Measured against the longest league in LeagueConfProxy, so it can stay false after
        // isMySeasonEnd is already true.
        get { return this.round >= LeagueConfProxy.instance.maxRounds + 1; }
    }

    public int lastAddSKillDex = -1;

    /// <summary>
    /// Builds a new list on each read, in the order of _usingItemIDs, and skips any id with no
    /// matching bought item; changing the returned list does not change the saved state.
    /// </summary>
    public List<BoughtItemVO> usingItems
    {
        get
        {
            List<BoughtItemVO> res = new List<BoughtItemVO>();
            for (int i = 0; i < _usingItemIDs.Count; i++)
            {
                var temp = boughtItems.Find(p => p.item.id == _usingItemIDs[i]);
                if (temp != null)
                {
                    res.Add(temp);
                }
            }
            return res;
        }
    }

    /// <summary>
    /// Runs its checks in order (bought, rounds left, not already active) before it adds the id, so
    /// a failed check leaves _usingItemIDs unchanged.
    /// </summary>
    public void addUsingItem(int itemID)
    {
        var temp = boughtItems.Find(p => p.item.id == itemID);

        if (temp == null)
        {
            Debug.LogError(itemID + " can't be find in boughtItems");
            return;
        }

        if (temp.leftRounds <= 0)
        {
            Debug.LogError(itemID + " leftRounds <= 0");
            return;
        }

        //已经在List中
        var usedtemp = usingItems.Find(p => p.item.id == itemID);
        if (usedtemp != null)
        {
            Debug.LogWarning(itemID + " is in using ");
            return;
        }

        //如果是相同类型，则redundant
        var temp1 = usingItems.Find(p => p.item.canUseOnlyOne && p.item.type == temp.item.type);
        if (temp1 != null)
        {
            removeUsingItem(temp1.item.id);
        }
        _usingItemIDs.Add(itemID);


        Debug.Log("add using item " + temp.item.id);
    }

    /// <summary>
    /// Looks the id up through usingItems, so an id is removed only while a bought item still backs
    /// it.
    /// </summary>
    public void removeUsingItem(int itemID)
    {
        var temp = usingItems.Find(p => p.item.id == itemID);
        if (temp != null)
        {
            _usingItemIDs.Remove(itemID);
            Debug.Log("remove using item " + itemID);
        }
        else
        {
            Debug.LogWarning(itemID + " can't be removed from usingItems because it's not in usingItems");
        }
    }

    //存档 被用完了。游戏退出返回后，得到的
    public void addFreeItem(int itemID, int totalRounds) {
        var temp = boughtItems.Find(p => p.item.id == itemID);
        if (temp != null) {
            temp.usedRounds -= totalRounds;
            temp.usedRounds = Mathf.Max(0, temp.usedRounds);//时间可能会穿越
        }
        else {
            BoughtItemVO temp1 = new BoughtItemVO();
            temp1.itemID = itemID;
            // Sets usedRounds so that leftRounds equals the granted rounds: an item of 10 total
            // rounds granted 3 gets usedRounds 7 and leftRounds 3.
            temp1.usedRounds = temp1.item.totalRounds - totalRounds;
            boughtItems.Add(temp1);
        }
    }

    /// <summary>
    /// Buying an item already held resets usedRounds to 0, so the full duration starts again and
    /// the item is not listed twice.
    /// </summary>
    public void addItem(int itemID)
    {
        var temp = boughtItems.Find(p => p.item.id == itemID);
        if (temp != null)
        {
            temp.usedRounds = 0;
        }
        else
        {
            BoughtItemVO temp1 = new BoughtItemVO();
            temp1.itemID = itemID;
            boughtItems.Add(temp1);
        }
    }

    /// <summary>
    /// Only an expired item, with leftRounds at 0 or below, can be removed.
    /// </summary>
    public void removeItem(int itemID)
    {
        var temp = boughtItems.Find(p => p.item.id == itemID);
        if (temp != null && temp.leftRounds > 0)
        {
            Debug.LogError(itemID + " can't be remove because it's not expired");
            return;
        }

        if (temp == null)
        {
            Debug.LogError(itemID + " can't be remove because it's not in boughtList");
            return;
        }

        // The item leaves usingItems before boughtItems, as usingItems finds only bought items.
        var temp1 = usingItems.Find(p => p.item.id == itemID);
        if (temp1 != null)
        {
            removeUsingItem(itemID);
        }
        else
        {
            Debug.LogWarning(itemID + "  removing a item that not in usingItems ?");
        }
        boughtItems.Remove(temp);

    }

    /// <summary>
    /// Filters the rebuilt active list by item type; an empty list means nothing of that type is
    /// active.
    /// </summary>
    public List<BoughtItemVO> getUsingItems(int type)
    {
        var temp = usingItems.FindAll(p => p.item.type == type);
        return temp;
    }
}

/// <summary>
/// Stats for one match. LeagueStatusVO sums playerGoals and assist over all of these for career
/// totals.
/// </summary>
[Serializable]
public class RoundRecords
{
    public int opponentTeam;
    public int myTeam;

    public int playerGoals;

    public int playerMiss;

    public int freeKickGoal;
    public int freeKickMiss;

    public int keyGoals;
    /// <summary>
    /// 任意球+主罚点球
    /// </summary>
    public int assist;
    public int passSucess;
    public int passFail;

    public int dribbleSuccess;
    public int dribbleFail;

    public int round;

    public int points;
    public int myTeamGoals;
    public int opponentGoals;
    public bool isHome = true;
    public bool isStarMan;

}

[Serializable]
public class SimpleRoundRecords
{
    public int opponentTeam;
    public int myTeam;
    public int myTeamGoals;
    public int opponentGoals;
    public bool isHome = true;
}

[Serializable]
public class PendingContractVO
{

    /// <summary>
    /// The extra amounts, the org values and the max caps together set the fee and salary offered
    /// while negotiateRounds counts the talks.
    /// </summary>
    public int extraTransterFee;
    public int extraSalary;
    public int team;
    public bool closed;
    public bool teamAccepted;
    public ContractVO contract;
    /// <summary>
    /// 用于提高TransferFee和Salary比例
    /// </summary>
    public int orgSalary;
    /// <summary>
    /// 用于提高TransferFee和Salary比例
    /// </summary>
    public int orgTransferFee;
    //生成决定后，数值会改变直到达到下面的Max
    public int maxSalary;
    public int maxTransferFee;

    //是否准备在本赛季签约
    public bool isCurrentSeaonContract;
    //谈判轮次
    public int negotiateRounds;
    public bool canNegotiate = true;
}

[Serializable]
public class BoughtItemVO
{
    public int itemID;
    /// <summary>
    /// 已消耗轮次
    /// </summary>
    public int usedRounds;

    /// <summary>
    /// Resolved from ItemConfProxy on every access, so the config must hold itemID before item or
    /// leftRounds is read.
    /// </summary>
    public ItemVO item {
        get {
            return ItemConfProxy.instance.getItemVOByID(itemID);
        }
    }

    public int leftRounds
    {
        get
        {
            // Can be negative once usedRounds passes the item's totalRounds.
            return item.totalRounds - usedRounds;
        }
    }
}
