/*
 * Reuses the jump-back behaviour, setting aniName to "saveBack" before base Start runs so that
 * name is in place when it does.
 */
using UnityEngine;

class KeeperSaveBackAI : KeeperJumpBackAI {
    protected override void Start()
    {
		aniName = "saveBack";
        base.Start();
    }
}
