using UnityEngine;
using System.Collections;

public class DebugLeague : MonoBehaviour
{
    public MailHint mhint;
    private bool _destroyed;

    public void debugSkipMarch()
    {
        // No new round starts while round handling or the remaining-round simulation is already
        // running.
        if (HandleEndOfRoundThread.instance != null)
        {
            return;
        }

        if (SimulateLeftRounds.instance != null)
        {
            return;
        }

        LeagueStatusVO statusVO = CookieForLeague.currentLeagueData;
        // At my season's end, simulate the other clubs' remaining rounds, or once all have
        // finished, show the contract result until the award is taken.
        if (statusVO.isMySeasonEnd)
        {
	        if (!statusVO.isAllSeasonEnd)
            {
                SimulateLeftRounds.create(delegate()
                {
                    GetComponent<LeagueMainView>().refreshView();
                });
            }
            else if(statusVO.isAllSeasonEnd && !statusVO.finalAwardGot)
            {
                ContractResultView.create(statusVO.myContract);
            }
            return;
        }

        EncounterVO encounterVO = EncounterUtil.getEncounterVO(statusVO.myTeam, statusVO.round, statusVO.myTeamStatus.leagueIndex);
        MatchResult result = QuickSimulateMatchUtil.getResult(encounterVO.team1, encounterVO.team2, 1);
        // Adds 3 goals to my side. For example, 1-2 becomes 4-2.
        if (statusVO.myTeam == result.team1)
        {
            result.team1Goals += 3;
        }
        else
        {
            result.team2Goals += 3;
        }
        // The integer Range excludes its upper bound, so assist is 0–1 and playerGoals is 0–4.
        result.assist = Random.Range(0, 2);
        result.playerGoals = Random.Range(0, 5);

        HandleEndOfRoundThread.run(result, statusVO.round, delegate()
        {
            //(this==null)在加载后会执行的话直接跳过，detroy是不知道什么时候执行这个on complete的地方的
            if (!_destroyed )
            {			
                GetComponent<LeagueMainView>().refreshView();
                mhint.Start();
            }
        }, true, true);
    }


    public void debugAddCoin()
    {
        CoinUtil.changeCoin(100, true);
    }

	private Coroutine _skipAllCor;
	public void debugSkipAllMarch()
	{
		// Calling again while the loop runs stops it.
		if(_skipAllCor != null)
		{
			StopCoroutine(_skipAllCor);
			_skipAllCor = null;
			return;
		}

		_skipAllCor = StartCoroutine(skipAllMarchTick());
	}

    IEnumerator skipAllMarchTick()
    {
        while (true)
        {
            // One try per frame. debugSkipMarch returns early while a round is still being
            // handled.
            yield return null;
            LeagueStatusVO vo = CookieForLeague.currentLeagueData;
            if (vo == null)
            {
                yield break;
            }
            if (vo.round > totalRounds)
            {
                _skipAllCor = null;
                yield break;
            }
            debugSkipMarch();
        }
    }

    int totalRounds
    {
        get
        {
            LeagueStatusVO statusVO = CookieForLeague.currentLeagueData;
            return LeagueConfProxy.instance.getLeagueVOByIndex(statusVO.myTeamStatus.leagueIndex).totalRounds;
        }
    }

    public void showContracts()
    {
        GetComponent<LeagueMainView>().onTranster();
    }

    public void onAddExp()
    {
        ExpUtil.addExp(100, true);
    }

    public void onAddEnergy()
    {        
        EnergyControler.instance.addEnergy(1, true);
    }

	void OnDestroy()
	{
		_destroyed = true;
	}
}
