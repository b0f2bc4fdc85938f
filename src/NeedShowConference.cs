/*
 * Empty component: Start does nothing and refreshView ignores both arguments.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NeedShowConference : MonoBehaviour
{
	void Start ()
	{
	
	}

	public void refreshView (LeagueStatusVO vo, EncounterVO evo)
	{
	}
}
