using System;
using System.Collections.Generic;

/// <summary>
/// Season statistics and awards derived from per-round records. Every property recomputes from the
/// list on each access, with nothing cached.
/// </summary>
public class HistoryParser {
    HistroyVO vo;
    public HistoryParser(HistroyVO history) {
        vo = history;
    }

    List<RoundRecords> roundRecords {
        get {
            return vo.roundRecords;
        }
    }

    /// <summary>
    /// Gets the player goals.
    /// </summary>
    /// <value>The player goals.</value>
    public int playerGoals {
        get {
            int res = 0;
            roundRecords.ForEach(p => res += p.playerGoals);
            return res;
        }
    }

    /// <summary>
    /// Gets the player miss.
    /// </summary>
    /// <value>The player miss.</value>
    public int playerMiss {
        get {
            int res = 0;
            roundRecords.ForEach(p => res += p.playerMiss);
            return res;
        }
    }

    /// <summary>
    /// Gets the player assist.
    /// </summary>
    /// <value>The player assist.</value>
    public int playerAssist {
        get {
            int res = 0;
            roundRecords.ForEach(p => res += p.assist);
            return res;
        }
    }


    /// <summary>
    /// Gets the player free kick goals.
    /// </summary>
    /// <value>The player free kick goals.</value>
    public int playerFreeKickGoals {
        get {
            int res = 0;
            roundRecords.ForEach(p => res += p.freeKickGoal);
            return res;
        }
    }

    /// <summary>
    /// Gets the player free kick miss.
    /// </summary>
    /// <value>The player free kick miss.</value>
    public int playerFreeKickMiss {
        get {
            int res = 0;
            roundRecords.ForEach(p => res += p.freeKickMiss);
            return res;
        }
    }

    /// <summary>
    /// Gets the player free accuracy.
    /// </summary>
    /// <value>The player free accuracy.</value>
    public float playerFreeAccuracy {
        // Returns 0 when no free kicks were taken instead of dividing by zero. Example: 3 goals
        // and 1 miss gives 0.75.
        get {
            int goal = playerFreeKickGoals;
            int miss = playerFreeKickMiss;

            if (goal + miss == 0) {
                return 0;
            }

            float res = goal * 1f / (goal + miss);

            return res;
        }
    }

    /// <summary>
    /// Gets the sucess passes.
    /// </summary>
    /// <value>The sucess passes.</value>
    public int sucessPasses {
        get {
            int res = 0;
            roundRecords.ForEach(p => res += p.passSucess);
            return res;
        }
    }


    /// <summary>
    /// Gets the fail passes.
    /// </summary>
    /// <value>The fail passes.</value>
    public int failPasses {
        get {
            int res = 0;
            roundRecords.ForEach(p => res += p.passFail);
            return res;
        }
    }


    /// <summary>
    /// Gets the dribble sucess ratio.
    /// </summary>
    /// <value>The dribble sucess ratio.</value>
    public float dribbleSucessRatio {
        // Same zero guard as the other ratios, so the value is always within 0 to 1.
        get {
            int sucess = sucessDribbles;
            int fail = failDribbles;


            if (sucess + fail == 0) {
                return 0;
            }

            float res = sucess * 1f / (sucess + fail);
            return res;
        }
    }


    /// <summary>
    /// Gets the sucess dribbles.
    /// </summary>
    /// <value>The sucess dribbles.</value>
    public int sucessDribbles {
        get {
            int res = 0;
            roundRecords.ForEach(p => res += p.dribbleSuccess);

            return res;
        } 
    }


    /// <summary>
    /// Gets the fail dribbles.
    /// </summary>
    /// <value>The fail dribbles.</value>
    public int failDribbles {
        get {
            int res = 0;
            roundRecords.ForEach(p => res += p.dribbleFail);

            return res;
        }
    }


    /// <summary>
    /// Gets the pass sucess ratio.
    /// </summary>
    /// <value>The pass sucess ratio.</value>
    public float passSucessRatio {
        get {
            int sucess = sucessPasses;
            int fail = failPasses;

            if (sucess + fail == 0) {
                return 0;
            }

            float res = sucess * 1f / (sucess + fail);
            return res;
        }
    }


    /// <summary>
    /// Gets the star man num.
    /// </summary>
    /// <value>The star man num.</value>
    public int starManNum {
        get {
            int res = 0;
            roundRecords.ForEach(p => res += p.isStarMan ? 1 :0);
            return res;
        }
    }

    /// <summary>
    /// Gets the biggest win.
    /// </summary>
    /// <value>The biggest win.</value>
    public RoundRecords biggestWin {
        // Only strictly positive margins count, and the first round with the largest margin wins
        // ties. Returns null if no round was won.
        get {
            int res = 0;
            RoundRecords roundRecord = null;
            roundRecords.ForEach(p => {
                if (p.myTeamGoals > p.opponentGoals ) {
                    if(p.myTeamGoals - p.opponentGoals > res) {
                        res = p.myTeamGoals - p.opponentGoals;
                        roundRecord = p;
                    }
                } 
            });
            return roundRecord;
        }
    }


    /// <summary>
    /// Gets the biggest lose.
    /// </summary>
    /// <value>The biggest lose.</value>
    public RoundRecords biggestLose {
        // Mirrors biggestWin: the first round with the largest losing margin, or null if none was
        // lost.
        get {
            int res = 0;
            RoundRecords roundRecord = null;
            roundRecords.ForEach(p => {
                if (p.myTeamGoals < p.opponentGoals) {
                    if (p.opponentGoals - p.myTeamGoals  > res) {
                        res = p.opponentGoals - p.myTeamGoals;
                        roundRecord = p;
                    }
                }
            });
            return roundRecord;
        }
    }
 

    /// <summary>
    /// Gets a value indicating whether this instance is champion.
    /// </summary>
    /// <value><c>true</c> if this instance is champion; otherwise, <c>false</c>.</value>
    public bool isChampion {
        // Season awards are withheld until every round in the league config has a record. The
        // ranking rule itself is applied only after that check.
        get {
            if (roundRecords.Count < LeagueConfProxy.instance.getLeagueVOByIndex(vo.leagueIndex).totalRounds) {
                return false;
            }

            // Uses <= 1, which also accepts 0, while isTopScorer requires exactly 1.
            return vo.teamOrder <= 1;
        }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is top scorer.
    /// </summary>
    /// <value><c>true</c> if this instance is top scorer; otherwise, <c>false</c>.</value>
    public bool isTopScorer {
        get {
            if (roundRecords.Count < LeagueConfProxy.instance.getLeagueVOByIndex(vo.leagueIndex).totalRounds) {
                return false;
            }

            return vo.scorerOrder == 1;
        }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is free kicker.
    /// </summary>
    /// <value><c>true</c> if this instance is free kicker; otherwise, <c>false</c>.</value>
    public bool isFreeKicker {
        get {
            if (roundRecords.Count < LeagueConfProxy.instance.getLeagueVOByIndex(vo.leagueIndex).totalRounds) {
                return false;
            }

            int goal = playerFreeKickGoals;
            int miss = playerFreeKickMiss;

            // The goal >= 5 check comes first, so the division never sees a zero total.
            return goal >= 5 && goal  * 1f / (goal + miss) >= 0.3f;
        }
    }


    /// <summary>
    /// Gets a value indicating whether this instance have key goal.
    /// </summary>
    /// <value><c>true</c> if this instance have key goal; otherwise, <c>false</c>.</value>
    public bool haveKeyGoal {
        get {
            return roundRecords.Find(p => p.keyGoals > 0) != null;
        }
    }


    /// <summary>
    /// Gets the player accurate.
    /// </summary>
    /// <value>The player accurate.</value>
    public float playerAccurate {
        get {
            int goal = this.playerGoals;
            int miss = this.playerMiss;

            if (goal + miss == 0) {
                return 0;
            }

            return goal * 1f / (goal + miss);
        }
    }


    /// <summary>
    /// Gets the avergy goals.
    /// </summary>
    /// <value>The avergy goals.</value>
    public float avergyGoals {
        get {
            if (roundRecords.Count == 0) {
                return 0;
            }

            int goal = this.playerGoals;

            return goal * 1f / roundRecords.Count;
        }
    }

    /// <summary>
    /// Gets the avergy assists.
    /// </summary>
    /// <value>The avergy assists.</value>
    public float avergyAssists {
        get {
            if (roundRecords.Count == 0) {
                return 0;
            }

            int assist = this.playerAssist;

            return assist * 1f / roundRecords.Count;
        }
    }

    /// <summary>
    /// Gets the hat trick number.
    /// </summary>
    /// <value>The hat trick number.</value>
    public int hatTrickNum {
        get {
            // A round counts once however many goals over three were scored in it.
            return roundRecords.FindAll(p => p.playerGoals >= 3).Count;
        }
    }

    /// <summary>
    /// Gets the most golas.
    /// </summary>
    /// <value>The most golas.</value>
    public int mostGolas {
        get {
            int maxGolas = 0;
            roundRecords.ForEach((RoundRecords p) => {
                if (p.playerGoals > maxGolas) {
                    maxGolas = p.playerGoals;
                }
            });

            return maxGolas;
        }
    }

    /// <summary>
    /// Gets the consecutive win.
    /// </summary>
    /// <value>The consecutive win.</value>
    public int consecutiveWin {
        // Longest run of rounds worth 3 points. The final Max covers a run that lasts to the last
        // round, e.g. W W L W W W gives 3.
        get {
            int maxRound = 0;
            int currentRound = 0;
            roundRecords.ForEach((RoundRecords p) => {
                if (p.points == 3) {
                    currentRound++;
                } else {
                    if (currentRound > maxRound) {
                        maxRound = currentRound;
                    }
                    currentRound = 0;
                }
            });

            return Math.Max(maxRound,currentRound);
        }
    }

    /// <summary>
    /// Gets the consecutive draw or win.
    /// </summary>
    /// <value>The consecutive draw or win.</value>
    public int consecutiveDrawOrWin {
        get {
            int maxRound = 0;
            int currentRound = 0;
            roundRecords.ForEach((RoundRecords p) => {
                // Any round with at least 1 point continues the run, so draws and wins both count.
                if (p.points >= 1) {
                    currentRound++;
                } else {
                    if (currentRound > maxRound) {
                        maxRound = currentRound;
                    }
                    currentRound = 0;
                }
            });

            return Math.Max(maxRound, currentRound);
        }
    }


    /// <summary>
    /// Gets the consecutive goals.
    /// </summary>
    /// <value>The consecutive goals.</value>
    public int consecutiveGoal {
        get {
            int maxRound = 0;
            int currentRound = 0;
            roundRecords.ForEach((RoundRecords p) => {
                if (p.playerGoals >= 1) {
                    currentRound++;
                } else {
                    if (currentRound > maxRound) {
                        maxRound = currentRound;
                    }
                    currentRound = 0;
                }
            });

            return Math.Max(maxRound, currentRound);
        }
    }


    /// <summary>
    /// Gets the consecutive assist.
    /// </summary>
    /// <value>The consecutive assist.</value>
    public int consecutiveAssist {
        get {
            int maxRound = 0;
            int currentRound = 0;
            roundRecords.ForEach((RoundRecords p) => {
                if (p.assist >= 1) {
                    currentRound++;
                } else {
                    if (currentRound > maxRound) {
                        maxRound = currentRound;
                    }
                    currentRound = 0;
                }
            });

            return Math.Max(maxRound, currentRound);
        }
    }


    /// <summary>
    /// Gets a value indicating whether this instance is perfect forward.
    /// </summary>
    /// <value><c>true</c> if this instance is perfect forward; otherwise, <c>false</c>.</value>
    public bool isPerfectForward {
        // Needs the full season, at least one goal per round on average, and no round without a
        // goal or an assist.
        get {
            if (roundRecords.Count < LeagueConfProxy.instance.getLeagueVOByIndex(vo.leagueIndex).totalRounds) {
                return false;
            }

            if (playerGoals < LeagueConfProxy.instance.getLeagueVOByIndex(vo.leagueIndex).totalRounds) {
                return false;
            }

			//a round without goal and without assist means not perfect
            RoundRecords r = roundRecords.Find(p => p.playerGoals <= 0 && !(p.assist > 0));
            return r == null ? true : false;
        }
    }

    /// <summary>
    /// Gets my team goals.
    /// </summary>
    /// <value>My team goals.</value>
    public int myTeamGoals {
        get {
            int res = 0;
            roundRecords.ForEach(p => res += p.myTeamGoals);
            return res;
        }
    }

    /// <summary>
    /// Gets my team lose goals.
    /// </summary>
    /// <value>My team lose goals.</value>
    public int myTeamLoseGoals {
        get {
            int res = 0;
            roundRecords.ForEach(p => res += p.opponentGoals);
            return res;
        }
    }
}
