internal class SetTeamsUtil
{
    public SetTeamsUtil()
    {
    }

    public static System.Collections.Generic.List<int> getFirstSeasonTeams(int myTeam)
    {
        return null;
    }

    public static System.Collections.Generic.List<int> getNextSeasonTeams(LeagueStatusVO statsuVO, int oldTeam)
    {
        return null;
    }

    public static void resetTeamStatus(LeagueStatusVO vo)
    {
    }

    /// <summary>
    /// Returns the teams in oldTeams that are missing from newTeams, in oldTeams order, and keeps
    /// duplicates. For old [1,2,3] and new [2,3,4], the result is [1].
    /// </summary>
    public static System.Collections.Generic.List<int> getRemovedTeams(System.Collections.Generic.List<int> oldTeams, System.Collections.Generic.List<int> newTeams)
    {
        System.Collections.Generic.List<int> res = new System.Collections.Generic.List<int>();
        oldTeams.ForEach(delegate(int p)
        {
            if (newTeams.IndexOf(p) < 0)
            {
                res.Add(p);
            }
        });
        return res;
    }

    /// <summary>
    /// This is the reverse check: for old [1,2,3] and new [2,3,4], the result is [4].
    /// </summary>
    public static System.Collections.Generic.List<int> getAddedTeams(System.Collections.Generic.List<int> oldTeams, System.Collections.Generic.List<int> newTeams)
    {
        System.Collections.Generic.List<int> res = new System.Collections.Generic.List<int>();
        newTeams.ForEach(delegate(int p)
        {
            if (oldTeams.IndexOf(p) < 0)
            {
                res.Add(p);
            }
        });
        return res;
    }
}
