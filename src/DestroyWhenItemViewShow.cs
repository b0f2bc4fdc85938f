/*
 * Destroys its GameObject when LeagueSession raises onItemViewShow. On destruction, it
 * unsubscribes if the session still exists.
 */
using UnityEngine;

public class DestroyWhenItemViewShow : MonoBehaviour
{
	
	void Start()
	{
		LeagueSession.instance.onItemViewShow += new LeagueSession.OnNoParamDelegate(onItemViewShow);
	}

	void onItemViewShow()
	{
		Destroy(this.gameObject);
	}

	void OnDestroy()
	{
		if(LeagueSession.hasInstance)
		{
			LeagueSession.instance.onItemViewShow -= new LeagueSession.OnNoParamDelegate(onItemViewShow);
		}
	}
}
