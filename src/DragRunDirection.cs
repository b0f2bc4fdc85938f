/*
 * Lets the player drag out a run target for a team-mate who does not hold the ball. A ring shows
 * the grab radius around the mate, a press inside it starts a drag, a dashed line follows the
 * pointer across the ground, and releasing hands the end point to FriendPlayerWaitAI as its run
 * position. Once the shot is taken, the line is destroyed and the ring hidden.
 */
using UnityEngine;

public class DragRunDirection : MonoBehaviour {

		private GameObject dashLinePrefab;

		private Vector3 _startPoint=new Vector3();
		private Vector3 _endPoint=new Vector3();

		private float dragRange=2f;

		private GameObject _rangeObj;

		private Camera cam;

		private bool _isDraging;

		private GameObject _dashLine;

		private Plane _plane=new Plane ();

		// Use this for initialization
		void Start () {
				dashLinePrefab =Resources.Load<GameObject>("dashline/DashLine");
		
				
				// The camera is captured once here, so later camera switches are not followed.
				cam=InitScene.instance.enableCam.GetComponent<Camera>();
		
				GameObject obj=Resources.Load<GameObject>("dragRange/BallDragRange");
				_rangeObj=Instantiate(obj) as GameObject;
		}
	
		// Update is called once per frame
		void Update () {

				if(GameSession.instance.shooted){
						if(_dashLine!=null){
								Destroy(_dashLine);
								_dashLine=null;
						}
						_rangeObj.SetActive(false);
						return;
				}

				Vector3 pos=transform.position;
				pos.y=0;

				if(GameSession.instance.HoldingBallTeamMate==gameObject){
						_rangeObj.SetActive(false);

						return;
				}

				// The scale is the diameter, 2 × dragRange = 4, matching the 2-unit grab radius;
				// the ring sits 0.1 above the pitch.
				_rangeObj.transform.localScale=Vector3.one*dragRange*2;
				_rangeObj.transform.position=pos+new Vector3(0,0.1f,0);

				_rangeObj.SetActive(true);



		if(Input.GetMouseButtonDown(0)){

						// The press must land within 2 units of the player's ground position,
						// measured on the plane y=0.
						if(Vector3.Distance(getMousePos(), pos)<dragRange){
							
							_startPoint=transform.position;
							_isDraging=true;
						}
				}
		
				if(_isDraging){
				
						_endPoint=getMousePos();

						refreshView(_startPoint,_endPoint);
				}
		
				if(Input.GetMouseButtonUp(0)){
						if(_isDraging){
								_isDraging=false;
								onDragEnd();
						}
				}
		
		}

		private void refreshView(Vector3 p1,Vector3 p2){
				
				if(_dashLine==null){
						_dashLine=Instantiate(dashLinePrefab) as GameObject;
				}

				// Both ends are drawn at height 0.3, above the ground and the ring.
				p1.y=0.3f;
				p2.y=0.3f;

				_dashLine.GetComponent<DashLine>().setPos(p1,p2);

		}
	
		private Vector3 getMousePos(){

			// Casts the pointer through the captured camera onto the ground plane y=0.
			_plane.SetNormalAndPosition(Vector3.up,Vector3.zero);

			Ray ray = cam.ScreenPointToRay(Input.mousePosition);

			float enter=-1;


			_plane.Raycast (ray,out enter);




			Vector3 pos = ray.GetPoint (enter);
			return pos;
		}

		private void onDragEnd(){
			GetComponent<FriendPlayerWaitAI>().runPos = _endPoint;
		}

}
