/*
 * While the ball is being dragged, computes an aiming line along `GameSession.shootDir` and shows
 * it as a dashed line. The line object exists only when the `canAim` shoe buff is active;
 * otherwise `_dashLine` stays null and the position math still runs but nothing is displayed.
 */
using UnityEngine;

public class ShootDirection : MonoBehaviour {

	GameObject dashLinePrefab;
	GameObject _dashLine;
	public float maxDis=50;
	DragBallDirtection _dbd;
	float _ballRadius=1;

	void Start () {
		if(ShoesBuff.canAim){
			dashLinePrefab=Resources.Load<GameObject>("dashline/DashLine");
			_dashLine=GameObject.Instantiate(dashLinePrefab);
			_dashLine.transform.SetParent(transform.parent);

		}
		_dbd=GetComponent<DragBallDirtection>();
		// Half the collider width is used as the sphere-cast radius, so the line stops where the
		// ball's edge would touch a boundary.
		_ballRadius=_dbd.ball.GetComponent<Collider>().bounds.size.x/2;
	}
	
	void LateUpdate () {
		if(_dbd.isDragingBall){
			Vector3 start=_dbd.ball.transform.position;
			// The line starts ahead of the ball by `powerPercent*(maxDragDis+1)`. Its length is
			// `powerPercent*maxDis`, so with power 0.5 and `maxDis` 50 the end is 25 units beyond
			// the start.
			start+=GameSession.instance.shootDir*GameSession.instance.powerPercent*(_dbd.maxDragDis+1);
			start.y=.2f;
			Vector3 end=start+GameSession.instance.shootDir*GameSession.instance.powerPercent*maxDis;
			end.y=.3f;
			Ray ray=new Ray();
			ray.origin=start;
			ray.direction=GameSession.instance.shootDir;
			RaycastHit[] hits=Physics.SphereCastAll(ray,_ballRadius,GameSession.instance.powerPercent*maxDis,1<<LayerMask.NameToLayer("boundary"));
			foreach(var r in hits){
				// The first boundary hit in the returned array shortens the line to the contact
				// point.
				if(r.collider.gameObject.layer==LayerMask.NameToLayer("boundary")){
					end=r.point;
					break;
				}
			}
			refreshView(start,end);
			if(_dashLine!=null){
				_dashLine.SetActive(true);
			}
		}else{
			if(_dashLine!=null){
				_dashLine.SetActive(false);
			}
		}
	}

	void refreshView(Vector3 p1,Vector3 p2){
		p1.y=_dbd.ball.transform.position.y;
		p2.y=p1.y;
		// Once the start point is at or past the goal's z, the line collapses to zero length.
		if(p1.z>=GameConfig.doorPos.z){
			p2=p1;
		}
		if(_dashLine!=null){
			_dashLine.GetComponent<DashLine>().setPos(p1,p2);
		}

		// Outside a real drag, the scroll speed uses a fixed tutorial power instead of the live
		// power.
		if(_dbd.isRealDrag){
			if(_dashLine!=null){
				_dashLine.GetComponent<DashLine>().scrollSpeed=GameSession.instance.powerPercent*7;
			}
		}else{
			if(_dashLine!=null){
				_dashLine.GetComponent<DashLine>().scrollSpeed=powerPercentForTuto*7;
			}
		}
	}

	/// <summary>
	/// Returns a fixed fraction for tutorial values 1 to 3, and the same value as tutorial 2 for
	/// any other value.
	/// </summary>
	float powerPercentForTuto{
		get{
			int tuto=LevelManager.instance.getDataByLevel(GameSession.level).tuto;
			if(tuto==1){
				return 0.71428573f;
			}else if(tuto==2){
				return 0.85714287f;
			}else if(tuto==3){
				return 0.5714286f;
			}
			return 0.85714287f;
		}
	}
}
