/*
 * Plays one of two tackle clips, chosen at random, after a dribble tackle. After 0.5 s a reset
 * clip plays; when it finishes, the player stands, its shadow comes back, and Update turns it
 * toward the ball unless the dribble is paused.
 */
using UnityEngine;

/// <summary>
/// 关于追球盘带动作中铲球过后的状态 
/// </summary>
public class DefendDribblingEndAI : BaseAI
{
	bool _watchBall;

	int aniDex = 1;

	void Start() {
		GetComponentInChildren<SimpleShadow>().enabled = false;
		
		aniDex = Random.Range(0F, 1F) < 0.5f ? 1 : 2;
		if(transform.position.x < _ball.transform.position.x) {
			// Mirroring the clip's body child on x when the player is left of the ball makes the
			// tackle face the ball's side.
			transform.Find("body/" + getAniName()).localScale = new Vector3(-1, 1, 1);
		}
		else {
			transform.Find("body/" + getAniName()).localScale = new Vector3(1, 1, 1);
		}
		_ani.playAni(getAniName(), false);

		delayTo(()=>{
			_ani.playAni(getResumeAniName(), false, ()=>{
				_watchBall = true;

				GetComponent<BasePlayer>().stand();
				GetComponentInChildren<SimpleShadow>().enabled = true;
			});
		}, getResumeTime());

	}
	void Update() {
		if(_watchBall && !GameSession.instance.dribblingPaused) {
			GetComponent<PlayerMove>().looAtTarget(_ball.transform.position, 6);
		}
	}

	string getAniName() {
		return aniDex == 1 ? "taclePlayer" : "taclePlayer2";
	}
	string getResumeAniName() {
		return aniDex == 1 ? "tacle_player_reset" : "tacle_player_reset2";
	}
	// 应该尽量与 盘带的时间匹配
	// 若球很慢停下来 这里也控制一下持续站立的时间 不要停止输入 确保玩家又能操作
	float getResumeTime() {
		return 0.5f;
	}
}
