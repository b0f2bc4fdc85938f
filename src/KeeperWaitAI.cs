/*
 * Waiting state for the keeper that returns to KeeperAI on reset. towardTarget turns a grounded
 * keeper toward a target on the horizontal plane only, either smoothly or at once.
 */
using UnityEngine;

public class KeeperWaitAI : FriendPlayerWaitAI {
	protected override void resetAI()
	{
		this.setAI<KeeperAI>();
	}
	void towardTarget(GameObject target, bool rightNow = false)
	{
		if(GetComponent<APlayer>().ground)
		{
			var vel = GetComponent<Rigidbody>().velocity;
			var target2Pos = target.transform.position - transform.position;
			target2Pos.y = 0;
            // LookRotation needs a non-zero direction, so a target straight above or at the keeper
            // is skipped.
            if(target2Pos.magnitude != 0)
            {
                var rot = Quaternion.LookRotation(target2Pos).eulerAngles;
                rot.x = 0;
                rot.z = 0;
                if(!rightNow)
                    transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(rot), Time.deltaTime * 10);
                else
                    transform.localRotation = Quaternion.Euler(rot);
            }
		}
	}
}
