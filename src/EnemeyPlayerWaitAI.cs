/*
 * Ends the wait by switching to EnemeyPlayerAI, with its reactTime scaled by delayMultipiler.
 */
using UnityEngine;

public class EnemeyPlayerWaitAI : FriendPlayerWaitAI
{
	public float delayMultipiler = 1f;
    protected override void resetAI()
    {
        canUpdate = false;
        var ai = setAI<EnemeyPlayerAI>();
        ai.reactTime *= delayMultipiler;
    }
}
