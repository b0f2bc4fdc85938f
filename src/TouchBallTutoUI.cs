/*
 * Shows one tutorial text, Panel/Text1 to Panel/Text3, matching the current level's tuto value of
 * 1 to 3. Any other value destroys this object.
 */
using UnityEngine;

public class TouchBallTutoUI : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (LevelManager.instance.getDataByLevel(GameSession.level).tuto == 1)
        {
            transform.Find("Panel/Text1").gameObject.SetActive(true);
        }
        else if (LevelManager.instance.getDataByLevel(GameSession.level).tuto == 2)
        {
            transform.Find("Panel/Text2").gameObject.SetActive(true);
        }
        else if (LevelManager.instance.getDataByLevel(GameSession.level).tuto == 3)
        {
            transform.Find("Panel/Text3").gameObject.SetActive(true);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

}
