/*
 * Holds one match's tallies: two team ids, their goal counts, the player's own stat counters, and
 * per-team lists of scorer and assister ids. isWin and isLose compare the goal counts from the
 * side of the team passed in. isManOfMatch gives each listed player two points per goal and one
 * per assist, then checks that no one beats a score built from playerGoals and assist.
 */
using System.Collections.Generic;

public class MatchResult {
    public int team1;
    public int team2;
    public int playerGoals;
    public int playerMiss;
    public int freeKickGoal;
    public int freeKickMiss;
    public int assist;
    public int passSucess;
    public int passFail;
    public int dribbleSucess;
    public int dribbleFail;
    public int team1Goals;
    public int team2Goals;
    public int keyGoal;
    public int teamateGoals;
    public int usedGoalAttemptNum = 0;
    public List<int> team1GoalPlayers = new List<int>();
    public List<int> team2GoalPlayers = new List<int>();
    public List<int> team1AssitsPlayers = new List<int>();
    public List<int> team2AssitsPlayers = new List<int>();
    
    /// <summary>
    /// Any value other than team1, even one matching neither team, is judged as team2; equal goals
    /// return false.
    /// </summary>
    public bool isWin (int team) {
        if (team == this.team1) {
            if (this.team1Goals > this.team2Goals) {
                return true;
            }
        }
        else {
            if (this.team2Goals > this.team1Goals) {
                return true;
            }
        }
        return false;
    }

    public bool isLose (int team) {
        if (team == this.team1) {
            if (this.team1Goals < this.team2Goals) {
                return true;
            }
        }
        else {
            if (this.team2Goals < this.team1Goals) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The result depends only on the two goal counts, whatever team is passed.
    /// </summary>
    public bool isDraw (int team) {
        return this.team1Goals == this.team2Goals;
    }

    public bool isManOfMatch {
        get {
            // Keys carry the team number, so the same id on both teams is tallied apart, such as
            // "1_7" and "2_7".
            Dictionary<string, int> dic = new Dictionary<string, int>();

            team1GoalPlayers.ForEach(p => {
                if (!dic.ContainsKey(("1_" + p))) {
                    dic["1_" + p] = 0;
                }
                dic["1_" + p] += 2;
            });

            team1AssitsPlayers.ForEach(p => {
                if (!dic.ContainsKey(("1_" + p))) {
                    dic["1_" + p] = 0;
                }
                dic["1_" + p] += 1;
            });

            team2GoalPlayers.ForEach(p => {
                if (!dic.ContainsKey(("2_" + p))) {
                    dic["2_" + p] = 0;
                }
                dic["2_" + p] += 2;
            });

            team2AssitsPlayers.ForEach(p => {
                if (!dic.ContainsKey(("2_" + p))) {
                    dic["2_" + p] = 0;
                }
                dic["2_" + p] += 1;
            });

            // With playerGoals 1 and assist 1 this is 3; a listed player with two goals scores 4,
            // so the result is false. A tie or empty lists give true.
            var playerCount = this.playerGoals * 2 + this.assist;

            foreach (int v in dic.Values) {
                if (v > playerCount) {
                    return false;
                }
            }

            return true;
        }
    }
}
