/*
 * Shows league tables. create instantiates the prefab and stores the league index. Start fills the
 * selector list with the league index list and fills the table with that league's sorted teams.
 * switchLeague runs switchView, which blocks input, hides the rows, swaps in the new league's
 * teams and turns input back on about 1.7 s later. close hides everything and destroys the object
 * after a delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LeagueLeaderboardView : ALeagueLeaderBoard
{
    public SimpleVList leagueList;
    public string leagueIndex;
    private float hideDuration = 1.1f;

    public static LeagueLeaderboardView create(string leagueIndex = "")
    {
        GameObject prefab = Resources.Load<GameObject>("ui/league/LeagueLeaderboardView");
        GameObject go = Instantiate(prefab) as GameObject;
        LeagueLeaderboardView view = go.GetComponent<LeagueLeaderboardView>();
        view.leagueIndex = leagueIndex;
        return view;
    }

    void Start()
    {
        // leagueList is filled here but starts hidden.
        leagueList.gameObject.SetActive(false);
        leagueList.dataProvider = DataProviderUtil.getDataProvier(LeagueConfProxy.instance.getLeagueIndexList());
        transform.Find("mask/list").GetComponent<SimpleVList>().dataProvider = DataProviderUtil.getDataProvier(StatisticsUtil.getSortedTeams(leagueIndex));
    }

    public override void close()
    {
        // Input is cut off first so nothing can be clicked while the rows animate out before the
        // object is destroyed.
        GetComponentInParent<GraphicRaycaster>().enabled = false;
        transform.Find("title").GetComponent<UISlideEffect>().hide();
        FBSocreRenderEffect[] fbs = GetComponentsInChildren<FBSocreRenderEffect>();
        for (int i = 0; i < fbs.Length; i++)
        {
            fbs[i].hide();
        }
        GetComponentInChildren<ScrollRect>().verticalNormalizedPosition = 1;
        DelayCall.call(p => { Destroy(gameObject); }, 1);
    }

    public override void switchLeague(string leagueIndex)
    {
        this.leagueIndex = leagueIndex;
        Debug.Log("selected league " + leagueIndex);
        StartCoroutine(switchView());
    }

    IEnumerator switchView()
    {
        leagueList.GetComponentInParent<ScrollRect>().verticalNormalizedPosition = 1;
        GetComponent<GraphicRaycaster>().enabled = false;
        FBSocreRenderEffect[] fbs = GetComponentsInChildren<FBSocreRenderEffect>();
        for (int i = 0; i < fbs.Length; i++)
        {
            fbs[i].hide();
        }
        // The waits let the row hide effects play before the list is emptied and refilled, and
        // they keep input off until the new rows have had time to show.
        yield return new WaitForSeconds(0.8f);
        transform.Find("mask/list").GetComponent<SimpleVList>().dataProvider = null;
        yield return new WaitForSeconds(0.06f);
        transform.Find("mask/list").GetComponent<SimpleVList>().dataProvider = DataProviderUtil.getDataProvier(StatisticsUtil.getSortedTeams(leagueIndex));
        SoundManager.playSound(SoundManager.instance.slide);
        yield return new WaitForSeconds(0.8f);
        GetComponent<GraphicRaycaster>().enabled = true;
    }
}
