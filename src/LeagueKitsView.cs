/*
 * Chooses and draws the two kits for the player's next league match. On the frame after it starts,
 * it finds the current round's encounter. It keeps a player kit already held in
 * LeagueClothesSession, or else sets one from vo.kit or the team's configured kit. It reads the
 * opponent's kit from configuration and changes it where the pair clashes. refreshView draws both
 * sprites from those shared session values, and the kit chooser's close callback redraws them the
 * same way.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class LeagueKitsView : MonoBehaviour
{
    /// <summary>
    /// Set in OnDestroy so onCloseChooseKit can tell that the chooser closed after this view was
    /// gone.
    /// </summary>
    private bool _destroyed;

    IEnumerator Start()
    {
        // Resumes on the next frame, so the league data and encounter are read one frame after the
        // view starts.
        yield return null;
        LeagueStatusVO vo = CookieForLeague.currentLeagueData;

        // Once the season is over no kit is set and nothing is drawn.
        if (WorldSimulator.isSeasonEnd(vo.round, vo.myTeamStatus.leagueIndex))
        {
            yield break;
        }
        EncounterVO evo = EncounterUtil.getEncounterVO(vo.myTeam, vo.round, vo.myTeamStatus.leagueIndex);
        if (evo.team1 == vo.myTeam)
        {

            // A positive myKit already held in the session is kept; otherwise the team's
            // configured kit is the default, and a positive vo.kit overrides it.
            if (LeagueClothesSession.myKit <= 0)
            {
                LeagueClothesSession.myKit = TeamsConfigProxy.instance.getTeamVOByID(evo.team1).kit;
                if (vo.kit > 0)
                {
                    LeagueClothesSession.myKit = vo.kit;
                }
            }

            // The opponent's kit is read again from configuration on every start, so an earlier
            // clash change does not carry over.
            LeagueClothesSession.enemeyKit = TeamsConfigProxy.instance.getTeamVOByID(evo.team2).kit;
        }
        else
        {
            if (LeagueClothesSession.myKit <= 0)
            {
                LeagueClothesSession.myKit = TeamsConfigProxy.instance.getTeamVOByID(evo.team2).kit;
                if (vo.kit > 0)
                {
                    LeagueClothesSession.myKit = vo.kit;
                }
            }
            LeagueClothesSession.enemeyKit = TeamsConfigProxy.instance.getTeamVOByID(evo.team1).kit;
        }

        // The clash rules run in order, and each rule sees the changes made by the ones before it;
        // only the enemy kit is ever changed. An exact match becomes 8, or 14 when both are 8.
        if (LeagueClothesSession.myKit == LeagueClothesSession.enemeyKit)
        {
            if (LeagueClothesSession.enemeyKit != 8)
            {
                LeagueClothesSession.enemeyKit = 8;
            }
            else
            {
                LeagueClothesSession.enemeyKit = 14;
            }
        }

        if (LeagueClothesSession.myKit == 4 || LeagueClothesSession.myKit == 18 || LeagueClothesSession.myKit == 10 || LeagueClothesSession.myKit == 20 || LeagueClothesSession.myKit == 16)
        {
            if (LeagueClothesSession.enemeyKit == 4 || LeagueClothesSession.enemeyKit == 18 || LeagueClothesSession.enemeyKit == 10 || LeagueClothesSession.enemeyKit == 20 || LeagueClothesSession.enemeyKit == 16)
            {
                LeagueClothesSession.enemeyKit = 14;
            }
        }

        // Example: myKit 9 with enemy 2 passes this group, since 2 is not in it, but the 2/9/13
        // group below turns the enemy into 10.
        if (LeagueClothesSession.myKit == 1 || LeagueClothesSession.myKit == 6 || LeagueClothesSession.myKit == 14 ||
            LeagueClothesSession.myKit == 17 || LeagueClothesSession.myKit == 15 || LeagueClothesSession.myKit == 27 ||
            LeagueClothesSession.myKit == 25 || LeagueClothesSession.myKit == 9)
        {
            if (LeagueClothesSession.enemeyKit == 1 || LeagueClothesSession.enemeyKit == 6 || LeagueClothesSession.enemeyKit == 14 ||
            LeagueClothesSession.enemeyKit == 17 || LeagueClothesSession.enemeyKit == 15 || LeagueClothesSession.enemeyKit == 27 ||
            LeagueClothesSession.enemeyKit == 25 || LeagueClothesSession.enemeyKit == 9)
            {
                LeagueClothesSession.enemeyKit = 8;
            }
        }

        if (LeagueClothesSession.myKit == 2 || LeagueClothesSession.myKit == 13)
        {
            if (LeagueClothesSession.enemeyKit == 2 || LeagueClothesSession.enemeyKit == 13)
            {
                LeagueClothesSession.enemeyKit = 14;
            }
        }

        if (LeagueClothesSession.myKit == 2 || LeagueClothesSession.myKit == 9 || LeagueClothesSession.myKit == 13)
        {
            if (LeagueClothesSession.enemeyKit == 2 || LeagueClothesSession.enemeyKit == 9 || LeagueClothesSession.enemeyKit == 13)
            {
                LeagueClothesSession.enemeyKit = 10;
            }
        }

        // Example: myKit 16 with enemy 7 passes the first group, as 7 is outside it, and ends here
        // as 8.
        if (LeagueClothesSession.myKit == 16 || LeagueClothesSession.myKit == 7)
        {
            if (LeagueClothesSession.enemeyKit == 16 || LeagueClothesSession.enemeyKit == 7)
            {
                LeagueClothesSession.enemeyKit = 8;
            }
        }

        if (LeagueClothesSession.myKit == 19 || LeagueClothesSession.myKit == 22)
        {
            if (LeagueClothesSession.enemeyKit == 19 || LeagueClothesSession.enemeyKit == 22)
            {
                LeagueClothesSession.enemeyKit = 14;
            }
        }
        refreshView();
    }
    

    void refreshView()
    {
        LeagueStatusVO vo = CookieForLeague.currentLeagueData;

        if (WorldSimulator.isSeasonEnd(vo.round, vo.myTeamStatus.leagueIndex))
        {
            return;
        }
        EncounterVO evo = EncounterUtil.getEncounterVO(vo.myTeam, vo.round, vo.myTeamStatus.leagueIndex);
        int myKit, enemyKit;
        // The session stores the player's kit and then the opponent's, so when the player is team2
        // the two values are swapped. That way k1 shows team1's kit and k2 shows team2's.
        if (evo.team1 == vo.myTeam) {
            myKit = LeagueClothesSession.myKit;
            enemyKit = LeagueClothesSession.enemeyKit;
        }
        else {
            enemyKit = LeagueClothesSession.myKit;
            myKit = LeagueClothesSession.enemeyKit;
        }
        transform.Find("k1").GetComponent<Image>().sprite = Resources.Load<Sprite>("kits/" + myKit);
        transform.Find("k2").GetComponent<Image>().sprite = Resources.Load<Sprite>("kits/" + enemyKit);
    }

    public void onChangeKit()
    {
        // The parent canvas stays hidden while ChooseKitView is open and is shown again by
        // onCloseChooseKit.
        GetComponentInParent<Canvas>().enabled = false;
        ChooseKitView view = ChooseKitView.create(true);
        view.onClose = onCloseChooseKit;
    }

    void OnDestroy()
    {
        _destroyed = true;
    }

    void onCloseChooseKit()
    {
        // The chooser can close after this view is destroyed, and touching its components then
        // would fail, so the callback stops here.
        if (_destroyed) return;
        GetComponentInParent<Canvas>().enabled = true;
        // The panel fades in from transparent over 0.5 s while the kits are redrawn.
        GetComponentInParent<Canvas>().GetComponentInChildren<CanvasGroup>().alpha = 0;
        GetComponentInParent<Canvas>().GetComponentInChildren<CanvasGroup>().DOFade(1, 0.5f);
        SoundManager.playSound(SoundManager.instance.slide, 0, 1, 1);
        refreshView();
    }
}
