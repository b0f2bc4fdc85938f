/*
 * Handles drag-to-shoot. Pressing records a point on the ground, and dragging draws a line and
 * arrow opposite the drag, capped at maxDragDis, with power equal to length over the cap.
 * Releasing with nonzero power stores direction and power in GameSession and marks the drag done.
 * Once GameSession reports a shot, the visuals are hidden and the state is reset.
 */
using UnityEngine;

public class DragBallDirtection1 : MonoBehaviour {

	public GameObject ballRangePrefab;
	private GameObject ballRange;
	public GameObject arrow;


	public GameObject touchBallPanel;

	float powerPercent = 0;

	bool _isDragingBall = false;
	Vector3 _downPos;
	bool _isDone = false;
	private float startDragDis = 2;

	private float maxDragDis = 7;

	private Vector3 shootDir = Vector3.zero;

	void Start() {
		// Overrides the field's initial 2. It only sizes the range circle, which gets a scale of 3
		// times 2, or 6.
		startDragDis = 3f;
		GameObject asset = Resources.Load<GameObject>("dragRange/BallDragRange");
		ballRange = Instantiate(asset) as GameObject;
	}

	Vector3 getDownPos() {
		Ray ray = getCam().ScreenPointToRay(Input.mousePosition);
		Vector3 arrowPos;
		RaycastHit hit;
		// Casts only against the "ground" layer and keeps the ball's height.
		Physics.Raycast(ray, out hit, float.MaxValue, 1 << LayerMask.NameToLayer("ground"));
        arrowPos = hit.point;
        arrowPos.y = transform.position.y;
		return arrowPos;
	}

	public Camera getCam() {
		return InitScene.instance.enableCam.GetComponent<Camera>();
	}

	void Update() {
		// The range circle follows the ball until the shot is made or the drag is done.
		if (GameSession.instance.shooted == false && _isDone == false) {
			ballRange.SetActive(true);
			Vector3 pos = transform.position;
			pos.y = 0.1f;
			ballRange.transform.position = pos;
			ballRange.transform.localScale = startDragDis * Vector3.one * 2f;
		} else {
			ballRange.SetActive(false);

		}

		//迭代开始draw
		if (_isDone && GameSession.instance.shooted == true) {
			arrow.SetActive(false);
			ballRange.SetActive(false);
			GetComponent<LineRenderer>().enabled = false;
			_isDone = false;
			_isDragingBall = false;
		}


		if (_isDone || GameSession.instance.shooted) {
			return;
		}

		//重开始draw
		if (Input.GetMouseButtonDown(0)) {
			
			Vector3 ballPos = transform.position;
			ballPos.y = 0;
			_downPos = getDownPos();

			_isDragingBall = true;
		}

		//迭代结束draw
		if (Input.GetMouseButtonUp(0)) {
			// A click without movement leaves power at 0, so it commits nothing and the player can
			// drag again.
			if (powerPercent != 0f) {
				if (_isDragingBall) {
					GameSession.instance.shootDir = shootDir;
					GameSession.instance.powerPercent = powerPercent;
                    if (touchBallPanel != null) {
                        touchBallPanel.SetActive(true);
                    }
					_isDone = true;
				}
			}
			_isDragingBall = false;
		}







		//迭代draw
		if (_isDragingBall) {
			// Power is reset each frame so a stale value cannot outlive the current drag.
			powerPercent = 0f;
			Ray ray = getCam().ScreenPointToRay(Input.mousePosition);
			Vector3 arrowPos;
			RaycastHit hit;
			Physics.Raycast(ray, out hit, float.MaxValue, 1 << LayerMask.NameToLayer("ground"));
			arrowPos = hit.point;
			arrowPos.y = transform.position.y;

			Vector3 ballPos2 = _downPos;


			// With the press at z 0 and the pointer at z -10, the distance 10 is capped at 7, the
			// flipped direction is +z, and power is 1. A pointer at z -3.5 gives power 0.5.
			float tempDis = Vector3.Distance(ballPos2, arrowPos);
			tempDis = Mathf.Min(maxDragDis, tempDis);


			Vector3 temp = (arrowPos - ballPos2).normalized;
			//temp正向量和wpf有相反方向，所以反向
			temp *= -1;

			//target pos
			arrowPos = ballPos2 + temp * tempDis;

			Vector3 offset = Vector3.up * 0.1f;

			//线向后走一段距离，使得就像是箭头一样
			Vector3 newBallPos2 = ballPos2 + (arrowPos - ballPos2).normalized * 0.5f;

            // Subtracting centerOffset redraws the shape around the ball rather than around the
            // press point.
            Vector3 centerOffset = ballPos2 - transform.position;
            GetComponent<LineRenderer>().enabled = true;
            GetComponent<LineRenderer>().SetPosition(0, newBallPos2 + offset - centerOffset);
            GetComponent<LineRenderer>().SetPosition(1, arrowPos + offset - centerOffset);

            GetComponent<LineRenderer>().sortingOrder = 100;



            arrow.SetActive(true);
            // The arrowhead segment runs one unit past the tip along the shot direction.
            arrow.GetComponent<LineRenderer>().SetPosition(0, arrowPos + offset - centerOffset);
            arrow.GetComponent<LineRenderer>().SetPosition(1, arrowPos + offset - centerOffset + temp);

            shootDir = temp;
            shootDir.y = 0;
            powerPercent = tempDis / maxDragDis;
			// GameSession is kept current during the drag, before release commits it.
			if (powerPercent != 0) {
				GameSession.instance.shootDir = shootDir;
				GameSession.instance.powerPercent = powerPercent;
			}

		}


	}
}
