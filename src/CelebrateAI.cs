/*
 * After a goal, the player holding the ball runs toward a random celebration point and then drops
 * into a slide. Clicking that player knocks them over with physics instead. Start picks the point
 * once, from the level's camera type. Update calls goalRun every frame and then checks for a
 * click. FixedUpdate holds the slide pose. Once the slide or a click clears _canMove, goalRun
 * stops setting velocity.
 */
using UnityEngine;

public class CelebrateAI : BaseAI {

	private float celebrateTime;
	private Vector3 celebratePos;

	private bool _isSlide;

	private bool _canMove = true;

	// Use this for initialization
	void Start () {
		// Only yaw stays free while running; the click handler removes all constraints so the body
		// can tumble.
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        CamType camType = LevelManager.instance.getDataByLevel(GameSession.level).camType;
        // Corner cameras spread the point up to 50 units toward negative z from the door. Other
        // cameras spread it 50 units either way in x and then replace z.
        if (camType == CamType.LEFT_CORNOR || camType == CamType.RIGHT_CORNOR)
        {
            celebratePos = _door.transform.position + new Vector3(0f, 0f, Random.Range(0f, -50f));
        }
        else
        {
            celebratePos = _door.transform.position + new Vector3(Random.Range(-50f, 50f), 0f, 0f);
            // z becomes 30 units from the player: ahead when the door is more than 15 further
            // along z, otherwise behind. For example, player z 0 and door z 40 give z 30.
            if (_door.transform.position.z - transform.position.z > 15f)
            {
                celebratePos.z = transform.position.z + 30;
            }
            else
            {
                celebratePos.z = transform.position.z - 30;
            }
        }
		celebratePos.y = 0;
		celebrateTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {

		goalRun();

		// Clicks are ignored once sliding has started or _canMove was cleared.
		if(_canMove && !_isSlide && Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit[] hits = Physics.RaycastAll(ray);

			for(int i = 0;i < hits.Length;i++) {
				BasePlayer player = hits[i].collider.GetComponentInParent<BasePlayer>();
				// RaycastAll lists every collider on the ray, so the holder is still found behind
				// other players.
				if(player != null && player.gameObject == GameSession.instance.HoldingBallTeamMate) {

					Debug.LogWarning("CLCIK PLAYER");

					_canMove = false;

					_ani.playAni("stand1",false,null);

					GetComponent<BasePlayer>().disableAni = true;
					GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;//解放所有的constraints

					// The body is lifted 0.1 before the forward-and-up impulse, then spun about
					// its local x axis so it flips.
					GetComponent<Rigidbody>().MovePosition(transform.position + Vector3.up*0.1f);
					GetComponent<Rigidbody>().AddForce(transform.forward * 10f + Vector3.up * 10, ForceMode.Impulse);

					GetComponent<Rigidbody>().AddRelativeTorque(new Vector3(130f, 0f, 0f), ForceMode.Impulse);
					GetComponent<Collider>().material.dynamicFriction = .2f;

					GetComponent<SimpleShadow>().isCapsule = true;
				}
			}
		}
	}

	void goalRun() {
        float speed = 5;
        Vector3 targetPos = Vector3.zero;
        float gameSpeed = speed;

		if(_canMove && GameSession.instance.HoldingBallTeamMate == gameObject && !_isSlide) {
			GetComponent<BasePlayer>().goalRun();
            targetPos = celebratePos;
            gameSpeed = speed;
			// The run ends after 1.8 seconds or within about 2.83 units of the point (squared
			// distance 8).
			if(Time.time - celebrateTime > 1.8f || Vector3.SqrMagnitude(transform.position - celebratePos) < 8f ) {
				_canMove = false;
				slide();
			}
        }
		if(_canMove && !_isSlide) {
			Vector3 move = targetPos - transform.position;
			// Facing is set before y is zeroed, so height differences tilt the body; the velocity
			// stays flat.
			transform.rotation = Quaternion.LookRotation(move);
			move.y = 0;
			move = move.normalized;
			transform.GetComponent<Rigidbody>().velocity = move * gameSpeed;
		}
	}

	private void slide() {
		GetComponent<BasePlayer>().slide();
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		GetComponent<Rigidbody>().GetComponent<Collider>().material.dynamicFriction = .1f;
		_isSlide = true;
	}

	void FixedUpdate() {
		// Each physics step clears pitch and spin and reapplies slide, keeping the pose fixed.
		if(_isSlide) {
			Vector3 euler = transform.rotation.eulerAngles;
			euler.x = 0;
			transform.rotation = Quaternion.Euler(euler);
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			GetComponent<BasePlayer>().slide();
		}
	}
}
