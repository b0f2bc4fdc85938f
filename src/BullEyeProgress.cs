/*
 * Shows bull's-eye progress as the bar's horizontal scale, only in academy mode, and eases the bar
 * toward the current value each frame once the session is won.
 */
using UnityEngine;

public class BullEyeProgress : MonoBehaviour
{

    public Transform barTrans;

    // Use this for initialization
    void Start()
    {
        if (GameSession.mode != GameMode.ACADEMY)
        {
            GameObject.Destroy(this.gameObject);
            return;
        }

        // Maps 1–4 hits to 0.325–1.0; for example, 2 hits gives 0.1 + 2/4*0.9 = 0.55. Zero hits is
        // forced to 0 rather than 0.1.
        var progress = 0.1f + GameSession.hitBullEyeNum * 1f / 4f * 0.9f;
        if (GameSession.hitBullEyeNum == 0)
        {
            progress = 0;
        }
        this.barTrans.localScale = new Vector3(progress, 1, 1);
    }

    // Update is called once per frame
    void Update()
    {

        if (GameSession.instance.isWin)
        {
            var progress = 0.1f + GameSession.hitBullEyeNum * 1f / 4f * 0.9f;
            if (GameSession.hitBullEyeNum == 0)
            {
                progress = 0;
            }

            // Closes part of the remaining gap each frame, so the bar grows gradually.
            this.barTrans.localScale = Vector3.Lerp(this.barTrans.localScale, new Vector3(progress, 1, 1), Time.deltaTime * 10);
        }
    }
}
