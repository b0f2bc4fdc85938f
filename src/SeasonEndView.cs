public class SeasonEndView : UnityEngine.MonoBehaviour
{
    public SeasonEndView()
    {
    }

    /// <summary>
    /// type is set right after Instantiate returns, which is before Start runs, so Start already
    /// sees it.
    /// </summary>
    public static SeasonEndView create(SeasonEndEnum type)
    {
        UnityEngine.GameObject loadRes = UnityEngine.Resources.Load<UnityEngine.GameObject>("ui/league/SeasonEndView");
        UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(loadRes);
        SeasonEndView view = gameObject.GetComponent<SeasonEndView>();
        view.type = type;
        return view;
    }

    private void Start()
    {
        // All four views are hidden first, so only the one chosen below is shown.
        UnityEngine.Transform panel = base.transform.Find("Panel");
        panel.Find("championView").gameObject.SetActive(false);
        panel.Find("noChampionView").gameObject.SetActive(false);
        panel.Find("topScorerView").gameObject.SetActive(false);
        panel.Find("noTopScorerView").gameObject.SetActive(false);
        LeagueStatusVO vo = CookieForLeague.currentLeagueData;
        // TEAM shows the champion view only for first place; otherwise it shows the place. Any
        // other type shows the player's scorer result.
        if (this.type == SeasonEndEnum.TEAM)
        {
            if (StatisticsUtil.teamOrder == 1)
            {
                panel.Find("championView").gameObject.SetActive(true);
                panel.Find("championView/Text").GetComponent<UnityEngine.UI.Text>().text = LM.getText("isChampion", new object[]
                {
                    TeamsConfigProxy.instance.getTeamVOByID(vo.myTeam).name
                });
                // The achievement is increased each time this view starts with first place.
                AchievementUtil.increase("<ACHIEVEMENT_ID_CHAMPION>", 1);
            }
            else
            {
                panel.Find("noChampionView").gameObject.SetActive(true);
                panel.Find("noChampionView/Text").GetComponent<UnityEngine.UI.Text>().text = LM.getText("isNotChampion", new object[]
                {
                    TeamsConfigProxy.instance.getTeamVOByID(vo.myTeam).name,
                    StatisticsUtil.teamOrder
                });
            }
        }
        else if (StatisticsUtil.isTopScorer)
        {
            panel.Find("topScorerView").gameObject.SetActive(true);
            panel.Find("topScorerView/Text").GetComponent<UnityEngine.UI.Text>().text = LM.getText("isTopScorer", new object[]
            {
                vo.playerGoals,
                vo.playerAssists
            });
            AchievementUtil.increase("<ACHIEVEMENT_ID_TOP_SCORER>", 1);
        }
        else
        {
            panel.Find("noTopScorerView").gameObject.SetActive(true);
            panel.Find("noTopScorerView/Text").GetComponent<UnityEngine.UI.Text>().text = LM.getText("isNotTopScorer", new object[]
            {
                vo.playerGoals,
                vo.playerAssists
            });
        }
    }

    public void onClose()
    {
        LeagueStatusVO vo = CookieForLeague.currentLeagueData;
        // After the team view, the player view follows only if the player scored at least one
        // goal. Otherwise the scene returns to LeagueScene.
        if (this.type == SeasonEndEnum.TEAM && vo.playerGoals > 0)
        {
            base.GetComponentInChildren<UIZoomEffect>().hide(false);
            // The 0.8 s delay comes before the next view is created. This object is destroyed
            // inside the callback, after the new view exists.
            DelayCall.call(delegate(object p)
            {
                global::SeasonEndView.create(SeasonEndEnum.PLAYER);
                UnityEngine.Object.Destroy(base.gameObject);
            }, 0.8f, null);
        }
        else
        {
            base.GetComponentInChildren<UIZoomEffect>().hide(false);
            DelayCall.call(delegate(object p)
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene("LeagueScene");
            }, 0.8f, null);
        }
    }

    /// <summary>
    /// Picks the text using the same conditions as Start, but with the "Share" keys.
    /// </summary>
    public void share()
    {
        string str = string.Empty;
        LeagueStatusVO vo = CookieForLeague.currentLeagueData;
        if (this.type == SeasonEndEnum.TEAM)
        {
            if (StatisticsUtil.teamOrder == 1)
            {
                str = LM.getText("isChampionShare", new object[]
                {
                    TeamsConfigProxy.instance.getTeamVOByID(vo.myTeam).name
                });
            }
            else
            {
                str = LM.getText("isNotChampionShare", new object[]
                {
                    TeamsConfigProxy.instance.getTeamVOByID(vo.myTeam).name,
                    StatisticsUtil.teamOrder
                });
            }
        }
        else if (StatisticsUtil.isTopScorer)
        {
            str = LM.getText("isTopScorerShare", new object[]
            {
                vo.playerGoals,
                vo.playerAssists
            });
        }
        else
        {
            str = LM.getText("isNotTopScorerShare", new object[]
            {
                vo.playerGoals,
                vo.playerAssists
            });
        }
    }

    public SeasonEndEnum type;
}
