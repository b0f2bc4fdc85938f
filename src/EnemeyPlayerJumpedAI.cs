/*
 * Plays a short landing sequence with APlayer animation driving disabled, then returns the player
 * to EnemeyPlayerAI after 0.15 s plus 0.05 s.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemeyPlayerJumpedAI : BaseAI
{
    public float jumpSpd;
    List<GameObject> tempArr = new List<GameObject>();

    protected void Start()
    {
        GetComponent<APlayer>().disableAni = true;

        // A jump speed above 1 plays the landing clip; otherwise the player just stands.
        if (jumpSpd > 1)
        {
            _ani.playAni("land");
        }
        else
        {
            _ani.playAni("stand1");
        }

        delayTo(landed, 0.15f);
    }

    void landed()
    {
        _ani.playAni("stand1");
        delayTo(resumeState, 0.05f);
    }

    void resumeState()
    {
        GetComponent<APlayer>().disableAni = false;
        setAI<EnemeyPlayerAI>();
    }
}
