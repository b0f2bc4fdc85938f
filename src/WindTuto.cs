/*
 * One-time wind tutorial overlay. It survives Start only in academy mode, on a non-dribble level
 * with wind above zero, and when the PlayerPrefs key is absent; it then sets the key so it never
 * shows again.
 */
using UnityEngine;

public class WindTuto : MonoBehaviour
{
    bool _isDown;
    string key = "wind_tuto1";
    Vector3 _startPos = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        if (GameSession.mode != GameMode.ACADEMY)
        {
            Destroy(this.gameObject);
            return;
        }
        if (LevelManager.instance.getDataByLevel(GameSession.level).kickType == KickType.DRIBBLE)
        {
            Destroy(this.gameObject);
            return;
        }
        if (LevelManager.instance.getDataByLevel(GameSession.level).wind <= 0)
        {
            Destroy(this.gameObject);
            return;
        }

        if (PlayerPrefs.HasKey(key))
        {
            Destroy(this.gameObject);
            return;
        }

        PlayerPrefs.SetInt(key, 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            _startPos = Input.mousePosition;
            _isDown = true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            _isDown = false;
        }

        // Distance is measured in screen pixels from the press point. Releasing stops the check,
        // so a tap or a drag of 30 pixels or less leaves the overlay up.
        if (_isDown && Vector3.Distance(_startPos, Input.mousePosition) > 30)
        {
            Destroy(this.gameObject);
        }
    }
}
