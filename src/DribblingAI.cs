/*
 * Runs a dribbling minigame. Start picks which path nodes get defenders, builds a random path of
 * nodes ahead of the player inside the camera bounds, and spawns a DefendDribblingAI beside each
 * chosen node; the indices must exist before getPath and createDefenders read them. DOTween then
 * carries the player and the ball from node to node. After the player leaves a defender node, play
 * pauses and a DSlider decides the outcome: a pass continues the run, a fail runs onLose. Reaching
 * the last node runs onSucess. LateUpdate adds simple vertical bounce and jump motion on top of
 * the horizontal tweens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class DribblingAI : BaseAI
{
	/// <summary>
	/// Copied onto each DSlider as goodRatio and slowRatio.
	/// </summary>
	public float dSliderGoodRatio = 0.1f;
	public float dSliderSlowRatio = 0.5f;
	/// <summary>
	/// Half the collider height, which is the ball centre's height when it rests on the ground.
	/// </summary>
	private float _ballTall;
	private Tween _tween;
	private int _index;
	private Vector3 _targetBallPos;
	private float speed = 4;
	public List<Vector3> path = new List<Vector3>();
	private float ballOffset = 0.5f;
	private float defenderOffset = 1.2f;
	public int defenderNum = 3;
	private List<GameObject> circles = new List<GameObject>();
	private List<int> defenderDexArr = new List<int>();
	private List<GameObject> defenders = new List<GameObject>();
	private GameObject _currentDefender;
	private int _passedNum = 0;
	/// <summary>
	/// Index of the last slide-tackling defender. Starting at -2 lets defender 0 qualify, and the
	/// "i - dex &gt; 1" check stops two consecutive defenders from both slide-tackling.
	/// </summary>
	private int _useSlideTacleDex = -2;
	private float maxDis = 6;
	/// <summary>
	/// Vertical speeds integrated in LateUpdate; a jump sets them to 3 (player) and 3.5 (ball).
	/// </summary>
	private float spdYBall;
	private float spdYPlayer;
	private int sucessTime;

	public DribblingAI()
	{
	}
	private void Start()
	{
		GameSession.instance.shooted = true;
		GameSession.instance.HoldingBallTeamMate = gameObject;
		_ballTall = _ball.GetComponent<Collider>().bounds.size.y / 2;
		// Physics and collision are switched off so that only the tweens and LateUpdate move the
		// ball.
		_ball.GetComponent<Rigidbody>().isKinematic = true;
		_ball.GetComponent<Collider>().enabled = false;
		_ball.layer = LayerMask.NameToLayer("onlyCollideGround");
		_ball.GetComponent<Ball>().affectByWind = false;
		var pos = _ball.transform.position;
		pos.y = 0;
		transform.position = pos;
		var data = LevelManager.instance.getDataByLevel(GameSession.level);
		defenderNum = data.enemeys.Count;
		// Range with ints excludes the top value, so this adds 2 to 4 nodes beyond the defender
		// count.
		var nodeNum = defenderNum + UnityEngine.Random.Range(2, 5);
		initDenfenderDex(nodeNum);
		path = getPath(transform.position, nodeNum);
		createDefenders();
		GetComponent<BasePlayer>().disableAni = true;

		var ai = new InitDribblingAIAiblity();
		ai.InitDribblingAI(this);
		// startMove is delayed by one frame.
		StartCoroutine(checkCanStartMove());
	}

	IEnumerator checkCanStartMove()
	{
		while (true)
		{
			yield return null;
			startMove();
			yield break;
		}
	}


	private void startMove()
	{
		// At least two nodes are needed to get a heading; otherwise nothing moves.
		if (path.Count <= 1)
		{
			return;
		}
		_index = 1;
		transform.position = path[0];
		transform.rotation = Quaternion.LookRotation(path[1] - path[0]);
		// The ball sits ballOffset (0.5) ahead of the player at rest height.
		var pos = (transform.rotation * Vector3.forward).normalized * ballOffset + transform.position;
		pos.y = _ballTall;
		_ball.transform.position = pos;
		moveToNextNode();
	}

	public void moveToNextNode()
	{
		var p1 = path[_index];
		// Keeping the player's own y makes nodeDir horizontal.
		p1.y = transform.position.y;
		var nodeDir = p1 - transform.position;
		var dis = nodeDir.magnitude;
		var time = dis / speed;

		var useSlideTacke = _currentDefender != null && _currentDefender.GetComponent<DefendDribblingAI>().useSlideTacke;
		// Leaving a defender node makes the leg 25% quicker. If that defender slide-tackles and
		// the new heading is within 15 degrees of the current facing, the player jumps.
		if (defenderDexArr.IndexOf(_index - 1) >= 0)
		{
			time *= 0.75f;
			Debug.Log(Vector3.Angle(transform.forward, nodeDir));
			if (useSlideTacke && Mathf.Abs(Vector3.Angle(transform.forward, nodeDir)) < 15)
			{
				_ani.playAni("dribbleJump", false, () =>
				{
					_ani.playAni("run", true);
				});
				spdYPlayer = 3;
			}
			else
			{
				_ani.playAni("run", true);
			}
		}
		else if (defenderDexArr.IndexOf(_index) >= 0)
		{
			_ani.playAni("dribble_run", true);
		}
		else
		{
			_ani.playAni("slow_run", true);
		}

		transform.DORotate(Quaternion.LookRotation(nodeDir).eulerAngles, 0.05f);

		// X and Z are tweened separately so that y stays free for LateUpdate. Only the X tween is
		// kept: its update spins the ball and its completion calls onNodeReach.
		_tween = transform.DOMoveX(p1.x, time).SetEase(Ease.Linear).OnComplete(onNodeReach).OnUpdate(onMoveUpdate);
		transform.DOMoveZ(p1.z, time).SetEase(Ease.Linear);

		var pos = _ball.transform.position;
		pos.y = _ballTall;
		_ball.transform.position = pos;
		// The ball's target is 0.5 past the node along the leg.
		var p11 = p1 + nodeDir.normalized * ballOffset + Vector3.up * _ballTall;
		_targetBallPos = p11;
		var ease = Ease.OutCubic;
		// A jump this leg switches the ball to OutSine easing and lifts it at 3.5.
		if (spdYPlayer == 3)
		{
			ease = Ease.OutSine;
			spdYBall = 3.5f;
		}
		_ball.transform.DOMoveX(p11.x, time).SetEase(ease);
		_ball.transform.DOMoveZ(p11.z, time).SetEase(ease);

		// The position in the sorted defenderDexArr matches the index in defenders, since both are
		// built in the same order. The bounds check covers createDefenders stopping early.
		var index = defenderDexArr.IndexOf(_index);
		if (index >= 0 && index < defenders.Count)
		{
			defenders[index].GetComponent<DefendDribblingAI>().active(time);
			_currentDefender = defenders[index];
		}
		else
		{
			Debug.Log("no defender " + index + "   " + _index);
			_currentDefender = null;
		}
	}

	private void staggerRun()
	{
		_ani.playAni("stagger", false, () =>
		{
			GetComponent<BasePlayer>().run();
		});
	}

	private void onNodeReach()
	{
		if (_index < path.Count - 1)
		{
			++_index;
			Debug.Log(_index);
			// If the node just passed held a defender, the DSlider runs before the next leg.
			if (defenderDexArr.IndexOf(_index - 1) != -1)
			{
				createDSlider();
			}
			else
			{
				moveToNextNode();
			}
		}
		else
		{
			onSucess();
		}
	}

	private void createDSlider()
	{
		// dribblingPaused freezes the LateUpdate vertical motion until the slider's callback. A
		// pass resumes the run and raises _passedNum, which is given to the next DSlider.
		GameSession.instance.dribblingPaused = true;
		GameSession.instance.shooted = false;
		_ani.paused = true;
		var ds = DSlider.create(transform, _passedNum, (bool p) =>
		{
			GameSession.instance.dribblingPaused = false;
			GameSession.instance.shooted = true;
			_ani.paused = false;
			if (p)
			{
				moveToNextNode();
				++_passedNum;
				showHitBallEffect();
			}
			else
			{
				onLose();
			}
		});
		ds.goodRatio = dSliderGoodRatio;
		ds.slowRatio = dSliderSlowRatio;
	}

	private void onSucess()
	{
		Debug.Log("success");
		_ani.paused = false;
		setAI<PlayerRestAI>();
		// Control passes to PlayerRestAI, the ball gets its physics back, and both are pushed
		// forward.
		GetComponent<Rigidbody>().velocity = transform.forward * 5;
		GameSession.instance.isWin = true;
		_ball.GetComponent<Rigidbody>().isKinematic = false;
		_ball.GetComponent<Collider>().enabled = true;
		_ball.GetComponent<Rigidbody>().velocity = transform.forward * 4;
	}

	private void onLose()
	{
		Debug.Log("lose");
		GetComponent<BasePlayer>().disableAni = false;
		// The player is pushed at 7.2 (4 × 1.8). The ball is knocked away from the defender within
		// ±30 degrees at 3 to 4.5.
		GetComponent<Rigidbody>().velocity = transform.forward * speed * 1.8f;
		setAI<PlayerStagger>();
		SoundManager.playSound(SoundManager.instance.bodyHitBallSound);
		if (_currentDefender != null)
		{
			var dir = transform.position - _currentDefender.transform.position;
			dir = Quaternion.Euler(0, Random.Range(-30f, 30f), 0) * dir;
			dir.y = 0;
			_ball.GetComponent<Collider>().enabled = true;
			_ball.GetComponent<Rigidbody>().isKinematic = false;
			_ball.layer = LayerMask.NameToLayer("ball");
			_ball.GetComponent<Rigidbody>().velocity = dir.normalized * Random.Range(3f, 4.5f);
		}
		GameSession.instance.isLose = true;
	}

	private void onMoveUpdate()
	{
		var useSlideTacke = _currentDefender != null && _currentDefender.GetComponent<DefendDribblingAI>().useSlideTacke;
		var minPercent = useSlideTacke ? 0.7f : 0.3f;
		// Spin starts at 800 degrees/s and falls with tween progress, with a floor of 30% (70%
		// against a slide tackle). At 50% progress this gives 400; at 90% it gives 240.
		var rotSpeed = 800 * Mathf.Max(minPercent, 1 - _tween.ElapsedPercentage(true));
		_ball.transform.Rotate(Vector3.right, Time.deltaTime * rotSpeed, Space.Self);
	}

	private void onBallUpdate()
	{
	}

	private void LateUpdate()
	{
		updateBallY();
		updatePlayerY();
	}

	private void updateBallY()
	{
		// No vertical motion on the first leg or while the slider is up.
		if (_index <= 1)
		{
			return;
		}
		if (GameSession.instance.dribblingPaused)
		{
			return;
		}
		var tf = _ball.transform;
		// Gravity and the time step are both doubled, which speeds up the bounce. On contact the
		// speed is reflected and kept at 80%, so landing at -5 rebounds at 4; below 0.01 it stops.
		spdYBall += -9.8f * Time.deltaTime * 2;
		tf.position += new Vector3(0, spdYBall * Time.deltaTime * 2, 0);
		var pos = tf.position;
		if (pos.y < _ballTall)
		{
			pos.y = _ballTall;
			tf.position = pos;
			if (spdYBall < 0)
			{
				spdYBall *= -1;
			}
			spdYBall *= 0.8f;
			if (spdYBall <= 0.01f)
			{
				spdYBall = 0;
			}
		}
	}

	private void updatePlayerY()
	{
		if (_index <= 1)
		{
			return;
		}
		if (GameSession.instance.dribblingPaused)
		{
			return;
		}
		var tf = transform;
		spdYPlayer += -9.8f * Time.deltaTime * 2;
		tf.position += new Vector3(0, spdYPlayer * Time.deltaTime * 2, 0);
		var pos = tf.position;
		// The player does not bounce; it is clamped to the ground and the fall speed is cleared.
		if (pos.y < 0)
		{
			pos.y = 0;
			tf.position = pos;
			if (spdYPlayer < 0)
			{
				spdYPlayer = 0;
			}
		}
	}

	/// <summary>
	/// Debug markers on each node, coloured red on defender nodes.
	/// </summary>
	private void createCircles()
	{
		var obj = Resources.Load<GameObject>("debug/DribbleDebugCircle");
		for (int i = 0; i < path.Count; ++i)
		{
			var go = GameObject.Instantiate(obj);
			go.transform.position = path[i] + Vector3.up * 0.2f;
			circles.Add(go);
			if (defenderDexArr.IndexOf(i) != -1)
			{
				go.GetComponentInChildren<SpriteRenderer>().color = Color.red;
			}
		}
	}

	private void initDenfenderDex(int nodeNum)
	{
		// Candidates are indices 2 to nodeNum-1. For example, nodeNum 5 gives 2, 3 and 4. The
		// first defender always takes the last candidate; the rest are random and distinct.
		if (defenderNum > nodeNum - 2)
		{
			Debug.LogWarning("error");
			defenderNum = nodeNum - 2;
		}
		var list = new List<int>();
		for (int i = 2; i < nodeNum; ++i)
		{
			list.Add(i);
		}
		for (int i = 0; i < defenderNum; ++i)
		{
			if (list.Count <= 0)
			{
				break;
			}
			var index = 0;
			if (i == 0)
			{
				index = list[list.Count - 1];
				list.Remove(index);
				defenderDexArr.Add(index);
			}
			else
			{
				index = list[UnityEngine.Random.Range(0, list.Count)];
				list.Remove(index);
				defenderDexArr.Add(index);
			}
		}
		// Ascending order, so defenders are created in path order.
		defenderDexArr.Sort((p1, p2) =>
		{
			if (p1 < p2)
			{
				return -1;
			}
			if (p1 > p2)
			{
				return 1;
			}
			return 0;
		});
	}

	private void createDefenders()
	{
		var defenderPrefab = InitScene.instance.putPlayer.playerPrefab;
		for (int i = 0; i < defenderDexArr.Count; ++i)
		{
			var k = defenderDexArr[i];
			// A defender needs the next node, and getPath can stop early. Because the list is
			// sorted, every later index is also out of range.
			if (k >= path.Count - 1)
			{
				break;
			}
			var nlDir = (path[k] - path[k - 1]);
			var ntDir = (path[k + 1] - path[k]);
			var dir1 = Quaternion.Euler(0, 90, 0) * nlDir;
			var dir2 = Quaternion.Euler(0, -90, 0) * nlDir;
			Vector3 dir;
			// Of the two perpendiculars, the one at the larger angle to the next leg is used. It
			// is then turned up to 30 degrees depending on the sign of its x.
			if (Mathf.Abs(Vector3.Angle(dir1, ntDir)) > Mathf.Abs(Vector3.Angle(dir2, ntDir)))
			{
				dir = dir1;
			}
			else
			{
				dir = dir2;
			}
			if (dir.x < 0)
			{
				dir = Quaternion.Euler(0, UnityEngine.Random.Range(-0f, 30), 0) * dir;
			}
			else
			{
				dir = Quaternion.Euler(0, UnityEngine.Random.Range(-30f, 0), 0) * dir;
			}
			dir = dir.normalized;
			var obj = GameObject.Instantiate(defenderPrefab);
			var useSlideTacke = Random.Range(0f, 1f) < 0.5f && i - _useSlideTacleDex > 1;
			if (useSlideTacke)
			{
				_useSlideTacleDex = i;
			}
			// Slide-tacklers stand 1.3 times farther out (1.56 instead of 1.2), plus 0.35 units
			// forward.
			var _defenderOffet = useSlideTacke ? defenderOffset * 1.3f : defenderOffset;
			obj.transform.position = path[k] + dir * _defenderOffet + Vector3.forward * 0.35f;
			obj.AddComponent<DefendDribblingAI>();
			obj.GetComponent<DefendDribblingAI>().dir = dir;
			// Time the player takes on the leg into this node at the base speed.
			obj.GetComponent<DefendDribblingAI>().time = (path[k] - path[k - 1]).magnitude / speed;
			obj.GetComponent<DefendDribblingAI>().useSlideTacke = useSlideTacke;
			defenders.Add(obj);
		}
	}

	public List<Vector3> getPath(Vector3 startPos, int nodeNum)
	{
		var path = new List<Vector3>();
		path.Add(startPos);
		var maxX = InitScene.instance.enableCam.ratioToPos(new Vector3(1, 0, 0)).x;
		var minX = InitScene.instance.enableCam.ratioToPos(new Vector3(-1, 0, 0)).x;
		var maxZ = InitScene.instance.enableCam.ratioToPos(new Vector3(0, 0, 0)).z;
		var minZ = InitScene.instance.enableCam.ratioToPos(new Vector3(0, 0, 1)).z;
		var width = maxX - minX;
		// Third of the visible width, used to steer away from the sides.
		var marginX = (width) / 3;
		for (int i = 1; i <= nodeNum; ++i)
		{
			// A normal step is 2 to 2.4 units within ±20 degrees. A step after a defender node is
			// 3.6 to 7.2 units within ±36 degrees.
			var dis = Random.Range(maxDis / 3, maxDis / 2.5f);
			var angleRange = 20f;
			var angleRange1 = -20f;
			var angle = Random.Range(angleRange1, angleRange);
			if (defenderDexArr.IndexOf(i - 1) != -1)
			{
				dis = Random.Range(maxDis * 0.6f, maxDis * 1.2f);
				angle = Random.Range(angleRange1 * 1.8f, angleRange * 1.8f);
				// Small positive turns are raised to about 13.3 degrees.
				if (angle > 0 && angle < angleRange / 1.5f)
				{
					angle = angleRange / 1.5f;
				}
				if (angle < 0 && angle > -angleRange1 / 1.5f)
				{
					angle = -angleRange1 / 1.5f;
				}
			}
			// The first step follows the camera's forward ground direction; later steps continue
			// the previous leg.
			var pDir = (InitScene.instance.enableCam.ratioToPos(new Vector3(0, 0, 0))
				- InitScene.instance.enableCam.ratioToPos(new Vector3(0f, 0, 1))).normalized;
			if (i >= 2)
			{
				pDir = path[i - 1] - path[i - 2];
				pDir = pDir.normalized;
			}
			pDir = Quaternion.Euler(0, angle, 0) * pDir;
			pDir = pDir.normalized;
			var pos = pDir * dis + path[i - 1];

			var adjusted = false;
			// Near an edge and still heading toward it, the step is turned 20 degrees back inward.
			if (pos.x > getMaxX(pos.z) - marginX)
			{
				if (pos.x > path[i - 1].x)
				{
					pDir = Quaternion.Euler(0, angleRange1, 0) * pDir;
					pDir = pDir.normalized;
					pos = pDir * dis + path[i - 1];
					adjusted = true;
				}
			}
			if (!adjusted && pos.x < getMinX(pos.z) + marginX)
			{
				if (pos.x < path[i - 1].x)
				{
					pDir = Quaternion.Euler(0, angleRange, 0) * pDir;
					pDir = pDir.normalized;
					pos = pDir * dis + path[i - 1];
				}
			}

			// Hard limit one sixth of the width inside each edge.
			if (pos.x > getMaxX(pos.z) - width / 6)
			{
				pos.x = getMaxX(pos.z) - width / 6;
			}
			if (pos.x < getMinX(pos.z) + width / 6)
			{
				pos.x = getMinX(pos.z) + width / 6;
			}
			// Stops when a node would fall in the last 20% of the Z range, so the path can end up
			// with fewer than nodeNum + 1 nodes.
			if (pos.z > maxZ - (maxZ - minZ) * 0.2f)
			{
				break;
			}
			path.Add(pos);
		}
		return path;
	}

	private float getMaxX(float z)
	{
		return InitScene.instance.enableCam.getMaxX(z);
	}

	private float getMinX(float z)
	{
		return InitScene.instance.enableCam.getMinX(z);
	}

	protected virtual void showHitBallEffect()
	{
		++sucessTime;
		// Pitch rises 0.1 per pass: 1, 1.1, 1.2 and so on.
		SoundManager.playSound(SoundManager.instance.hitBullEye, 0f, 1f, 1 + ((sucessTime - 1) * 0.1f));
		GameSession.instance.getBallEffect = true;
		// After a 0.001 s delay, the effect spawns at the ball at 1.5 times its scale and is
		// destroyed after 1.2 s.
		DelayCall.call((object x) =>
		{

			var prefab = Resources.Load<GameObject>("prefabs/GetBallEffect");
			var obj = GameObject.Instantiate(prefab);
			obj.transform.position = _ball.transform.position;
			obj.transform.localScale *= 1.5f;
			Destroy(obj, 1.2f);
		}, 0.001f);
	}

	private void playRunAni()
	{
		_ani.playAni("run", true);
	}
}
