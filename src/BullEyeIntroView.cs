/*
 * Spawns the intro view prefab from Resources, which pauses the game via timeScale 0 until close
 * restores it and destroys the view.
 */
using UnityEngine;
using DG.Tweening;

public class BullEyeIntroView : MonoBehaviour
{

    void Awake()
    {
        Time.timeScale = 0;
    }

	public static BullEyeIntroView create()
	{
		var prefab =  Resources.Load<GameObject>("ui/BullEyeIntroView");
		var node = GameObject.Instantiate(prefab);
		return node.GetComponent<BullEyeIntroView>();
	}

    public void close()
    {
        Time.timeScale = 1;
        GameObject.Destroy(this.gameObject);
    }
}
