/*
 * Builds contract terms for a team in a given league by placing the team on a 0 to 1 scale from
 * its ability order, then interpolating each term between league-level bounds. generate fills the
 * instance fields first, then calls the setters in turn; each setter reads that shared state and
 * writes fields of a fresh ContractVO. A scale value of 0 yields each upper bound and 1 each lower
 * bound. Teams whose original league level differs from the requested one get a fixed scale value
 * instead.
 */
using System;
using UnityEngine;

public class ContractGenerator
{
    ContractVO vo;
    TeamVO teamVO;
    int nowLeagueLV;
    int orgLeagueLV;
    int myOrder;
    int totalTeamNum;
    float myOrderPercent;
    float myOrderPercentNow;

    public ContractGenerator()
    {
    }

    public ContractVO generate(int teamID,string nowLeagueIndex)
    {
        vo = new ContractVO();
        teamVO = TeamsConfigProxy.instance.getTeamVOByID(teamID);

        // League indices are split on underscores and the second part is parsed as the level
        // number, so an index without an underscore throws.
        nowLeagueLV = int.Parse(nowLeagueIndex.Split(new char[] { '_' })[1]);
        orgLeagueLV = int.Parse(teamVO.initLeagueIndex.Split(new char[] { '_' })[1]);
        totalTeamNum = LeagueConfProxy.instance.getLeagueVOByIndex(teamVO.initLeagueIndex).teamNum;

        myOrder = teamVO.abilityOrder;
        if (myOrder < 0)
        {
            Debug.LogError("error in ContractGenerator !");
        }

        // Subtracting 1f forces float division: order 1 of 20 gives 0, order 20 gives 1, and order
        // 10 gives 9/19, about 0.47.
        myOrderPercent = Mathf.Clamp01((myOrder - 1f)/ (totalTeamNum-1));

        myOrderPercentNow = myOrderPercent;

        // At most one of these overrides applies, since the two properties compare the same levels
        // in opposite directions.
        if(isUpTeam)
        {
            myOrderPercentNow = 0.7f;
        }

        if(isDownTeam == true)
        {
            myOrderPercentNow = 0;
        }
        setTeamOrder();
        setTransferFee();
        setSalary();
        setGoalRatio();
        setGoalNum();
        setAssitNum();
        setPassRatio();
        setGoalAssistAward();
        setFinalAward();
        return vo;
    }

    private void setFinalAward()
    {
        int minValue = 0;
        int maxValue = 0;
        if (nowLeagueLV == 1)//一级联赛
        {
            minValue = 600;
            maxValue = 1000;
        }
        else if (nowLeagueLV == 2)//二级
        {
            minValue = 270;
            maxValue = 480;
        }
        else //三级
        {
            minValue = 160;
            maxValue = 240;
        }
        // Example in level 2 with scale 0: Lerp gives 480, then 80% of it gives 384.
        int temp = Mathf.RoundToInt(Mathf.Lerp(maxValue, minValue, myOrderPercentNow));
        vo.finalAward = Mathf.RoundToInt(temp*0.8f);
    }

    private void setGoalAssistAward()
    {
        int minValue = 0;
        int maxValue = 0;
        if (nowLeagueLV == 1)//一级联赛
        {
            minValue = 5;
            maxValue = 6;
        }
        else if (nowLeagueLV == 2)//二级
        {
            minValue = 3;
            maxValue = 4;
        }
        else //三级
        {
            minValue = 1;
            maxValue = 2;
        }
        int temp = Mathf.RoundToInt(Mathf.Lerp(maxValue, minValue, myOrderPercentNow));
        // The goal award is double the interpolated base, and the assist award equals it.
        vo.goalAward = temp * 2;
        vo.assitAward = temp;
    }

    private void setTransferFee()
    {
        int minValue = 0;
        int maxValue = 0;
        if (nowLeagueLV == 1)//一级联赛
        {
            minValue = 300;
            maxValue = 500;
        }
        else if(nowLeagueLV == 2)//二级
        {
            minValue = 130;
            maxValue = 280;
        }
        else //三级
        {
            minValue = 80;
            maxValue = 120;
        }
        int temp = Mathf.RoundToInt(Mathf.Lerp(maxValue,minValue, myOrderPercentNow));
        vo.transterFee = temp;
    }

    private void setSalary()
    {
        int minValue=0;
        int maxValue=0;
        if(nowLeagueLV == 1)//一级联赛
        {
            minValue = 15;
            maxValue = 28;
        }
        else if(nowLeagueLV == 2)//二级
        {
            minValue = 9;
            maxValue = 15;
        }
        else //三级
        {
            minValue = 6;
            maxValue = 9;
        }
        int temp = Mathf.RoundToInt(Mathf.Lerp(maxValue, minValue ,myOrderPercentNow));
        vo.salary = temp;
    }

    private void setGoalRatio()
    {
        // Ratios stay unrounded floats, unlike the integer terms.
        float min = 0.15f;
        float max = 0.30f;
        float temp = Mathf.Lerp(max, min, myOrderPercentNow);
        vo.goalRatio = temp;
    }
    
    private void setPassRatio()
    {
        float min = 0.40f;
        float max = 0.70f;
        float temp = Mathf.Lerp(max, min, myOrderPercentNow);
        vo.passRatio = temp;
    }

    private void setGoalNum()
    {
        int min = 15;
        int max = 36;
        int temp = Mathf.RoundToInt(Mathf.Lerp(max, min, myOrderPercentNow));
        vo.goalNum = temp;
    }

    private void setAssitNum()
    {
        int min = 6;
        int max = 12;
        int temp = Mathf.RoundToInt(Mathf.Lerp(max, min, myOrderPercentNow));
        vo.assistNum = temp;
    }

    private void setTeamOrder()
    {
        // Teams that moved league skip the ability-order mapping entirely.
        if (isUpTeam)//升级队伍
        {
            vo.teamOrder = -1;
            return;
        }
        else if (isDownTeam)//降级队伍，不能前列排名
        {
            vo.teamOrder = 3;
            return;
        }

        // Order 3 or less maps to 1, 4 to 6 maps to 3, and higher orders are kept; then any result
        // above totalTeamNum minus 5 becomes -1, so order 16 of 20 gives -1.
        vo.teamOrder = myOrder;
        if (vo.teamOrder<=3)
        {
            vo.teamOrder = 1;
        }
        else if(vo.teamOrder <= 6)
        {
            vo.teamOrder = 3;
        }

        if(vo.teamOrder > totalTeamNum - 5)
        {
            vo.teamOrder = -1;
        }
    }

    private bool isUpTeam
    {
        get
        {
            // A larger original level number than the current one marks a team now in a
            // lower-numbered league.
            return orgLeagueLV > nowLeagueLV;
        }
    }

    private bool isDownTeam
    {
        get
        {
            return orgLeagueLV < nowLeagueLV;
        }
    }
}
