/*
 * Plays a one-second show-then-hide effect once, when the match result fits the effect's type and
 * the level's pass or dribble flags. Start loads the level data and hides the sprites, then
 * LateUpdate polls the session each frame until the effect fires.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GoalEffect : MonoBehaviour
{
	public UnityEngine.SpriteRenderer[] spriteArr;

	private LevelData _levelData;

	private bool _needUpdate = true;

	/// <summary>
	/// 1 fires on a win without pass or dribble, 2 on a loss with it, 3 on a win with pass, 4 on a
	/// win with dribble.
	/// </summary>
	public int type = 1;

	public GoalEffect()
	{
	}

	private void LateUpdate()
	{
		if (!this._needUpdate)
		{
			return;
		}
		if (GameSession.mode == GameMode.LEAGUE && GameSession.instance.isWin)
		{
			// A league win disables the component, so no type shows in league mode.
			this.enabled = false;
			return;
		}
		if (this.type == 1 && GameSession.instance.isWin && !this._levelData.isPassOrDribble)
		{
			base.Invoke("show", 0f);
			base.Invoke("hide", 1f);
			// Cleared so the effect fires only once.
			this._needUpdate = false;
		}
		if (this.type == 2 && GameSession.instance.isLose && this._levelData.isPassOrDribble)
		{
			base.Invoke("show", 0f);
			base.Invoke("hide", 1f);
			this._needUpdate = false;
		}
		if (this.type == 3 && GameSession.instance.isWin && this._levelData.isPass)
		{
			base.Invoke("show", 0f);
			base.Invoke("hide", 1f);
			this._needUpdate = false;
		}
		if (this.type == 4 && GameSession.instance.isWin && this._levelData.isDribble)
		{
			base.Invoke("show", 0f);
			base.Invoke("hide", 1f);
			this._needUpdate = false;
		}
	}

	private void Start()
	{
		this._levelData = LevelManager.instance.getDataByLevel(GameSession.level);
		if (GameSession.mode == GameMode.REPLAY || GameSession.isReplay)
		{
			base.gameObject.SetActive(false);
			return;
		}
		for (int i = 0; i < this.spriteArr.Length; i++)
		{
			this.spriteArr[i].color = new Color(1f, 1f, 1f, 0f);
			SpriteRenderer spriteRenderer = this.spriteArr[i];
            spriteRenderer.transform.localPosition = spriteRenderer.transform.localPosition + new UnityEngine.Vector3(0f, -6.5f, 0f);
			this.spriteArr[i].gameObject.SetActive(false);
		}
	}
}
