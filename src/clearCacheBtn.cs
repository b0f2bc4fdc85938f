/*
 * Shows this button only in the Unity editor and hides it in built players.
 */
using UnityEngine;

public class clearCacheBtn : MonoBehaviour
{
	public clearCacheBtn()
		: base()
	{
	}

	private void Start()
	{
		if (!Application.isEditor)
		{
			base.gameObject.SetActive(false);
			return;
		}
		base.gameObject.SetActive(true);
	}
}
