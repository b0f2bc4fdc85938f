/*
 * Orthographic camera for corner set pieces. init moves it along z relative to the goal and takes
 * its x/z bounds from where the viewport corners meet the ground. putBall places the ball, and
 * Update hands control to the forward camera once a team-mate holds the ball within the forward
 * camera's reach.
 */
using UnityEngine;

public class CornorCam : ACam {

	private Camera _cam;

	private Quaternion _orgQuaternion;
	private float _orgOrthographicSize;
	public bool isLeftCam=true;



	public override void init(){
		_cam=GetComponent<Camera>();
		_orgOrthographicSize=_cam.orthographicSize;
		_orgQuaternion=_cam.transform.rotation;

		Vector3 pos=transform.position;
		// Full visible width: the orthographic size is half the height, and multiplying by aspect
		// and then by 2 gives the width. Example: size 10 and aspect 1.5 give 30, so with the goal
		// at z 50 the camera moves to 50-15+3 = 38.
		float swh=_cam.orthographicSize*_cam.aspect*2;
		float z=door.transform.position.z-swh/2+3;
		pos.z=z;
		transform.position=pos;


		Vector3 camLeftDownWorldPos=getWorldPosByViewPort(_cam,new Vector3(0,0,0));
		Vector3 camRightUpWorldPos=getWorldPosByViewPort(_cam,new Vector3(1,1,0));
		Vector3 goalPos=door.transform.position;
		
		_minX=camLeftDownWorldPos.x;
		_maxZ=Mathf.Min(goalPos.z,camLeftDownWorldPos.z);
		
		_minZ=camRightUpWorldPos.z;
		_maxX=camRightUpWorldPos.x;

		// The right-hand camera takes its limits from the opposite corners and clamps x to within
		// 34 of the goal.
		if(!isLeftCam){
			_minX=Mathf.Max(goalPos.x-34,camRightUpWorldPos.x);
			_maxZ=Mathf.Min(goalPos.z,camRightUpWorldPos.z);
			
			_minZ=camLeftDownWorldPos.z;
			_maxX=Mathf.Min(goalPos.x+34,camLeftDownWorldPos.x);
		}


		base.init();
	}

	private float _startTime=0;

	void Update(){

		// Stamps the first frame the session is won, then waits half a second; before any win, the
		// wait counts from time zero.
		if(GameSession.instance.isWin&&_startTime==0){
			_startTime=Time.time;
		}

		if(Time.time-_startTime<0.5){
			return;
		}

		if(GameSession.mode==GameMode.LEAGUE&&_cam!=null&&_cam.enabled&&GameSession.instance.isWin&&GameSession.instance.HoldingBallTeamMate!=null){
			Vector3 cameraCenterPos=getWorldPosByViewPort(_cam,new Vector3(0.5f,0.5f,0.5f));
			
			Vector3 offset=cameraCenterPos-transform.position;
			
			Vector3 targetPos=GameSession.instance.HoldingBallTeamMate.transform.position;
			Vector3 targetPosAbosluteInCamaraView=targetPos-offset;
			
			targetPosAbosluteInCamaraView.y=transform.position.y;
		}

		// Switches only before the shot, while this camera is on and a team-mate holds the ball.
		if(!GameSession.instance.shooted&&_cam!=null&&_cam.enabled&&GameSession.instance.HoldingBallTeamMate!=null&&!GameSession.instance.isPlayerNotShooted){
			switchToForwardCam();
		}
	}

	private	void switchToForwardCam(){

		Camera cam=InitScene.instance.forwardCam.GetComponent<Camera>();
		float orgW=cam.orthographicSize*2.0f*cam.aspect;		

		// Window is the goal x ± (orgW - 5.9); for example, a forward view 20 wide with the goal
		// at x 0 accepts a ball strictly between -14.1 and 14.1.
		float maxX=door.transform.position.x-3.9f-2+orgW/2+orgW/2;
		float minX=door.transform.position.x+3.9f+2-orgW/2-orgW/2;

		if(ball.transform.position.x>minX&&ball.transform.position.x<maxX){
			InitScene.instance.enableCam=InitScene.instance.forwardCam;
			
			InitScene.instance.enableCam.GetComponent<Camera>().enabled=true;
			InitScene.instance.enableCam.light.enabled=true;
			InitScene.instance.enableCam.init();

			// This camera, this component and its light all go off, so only the forward camera
			// stays active.
			GetComponent<Camera>().enabled=false;

			enabled=false;

			light.enabled=false;

			Vector3 cameraPos=InitScene.instance.enableCam.transform.position;
			
			// The forward camera starts on the side where the ball lies more than 3.9 from the
			// goal centre, or in the middle otherwise.
			if(ball.transform.position.x>door.transform.position.x+3.9f){
				InitScene.instance.enableCam.GetComponent<ForwardCam>().setInitPosForX(ForwardCamType.RIGHT);

			}else if(ball.transform.position.x<door.transform.position.x-3.9f){
				InitScene.instance.enableCam.GetComponent<ForwardCam>().setInitPosForX(ForwardCamType.LEFT);
			}else{
				InitScene.instance.enableCam.GetComponent<ForwardCam>().setInitPosForX(ForwardCamType.MIDDLE);
			}

			InitScene.instance.enableCam.GetComponent<ForwardCam>().getBoundary();
			
		}
	}
	

	/// <summary>
	/// Same window test as switchToForwardCam, with no camera changes.
	/// </summary>
	public bool canSwitchToForwardCam(){
		Camera cam=InitScene.instance.forwardCam.GetComponent<Camera>();
		float orgW=cam.orthographicSize*2.0f*cam.aspect;		
		
		float maxX=door.transform.position.x-3.9f-2+orgW/2+orgW/2;
		float minX=door.transform.position.x+3.9f+2-orgW/2-orgW/2;
		
		if(ball.transform.position.x>minX&&ball.transform.position.x<maxX){
			return true;
		}else{
			return false;
		}
	}

	public override void putBall(GameObject door, GameObject ball){
		// Raising the ball by half its renderer height rests it on the ground.
		ball.transform.position=ratioToPos(levelData.ballPos)+Vector3.up*ball.GetComponent<MeshRenderer>().bounds.size.y*0.5f;
		
		// Corner levels instead put the ball half a unit inside 34 either side of the goal, half a
		// unit short of the goal's z.
		if(levelData.isCornor){
			if(isLeftCam){
				ball.transform.position=new Vector3(door.transform.position.x-34+0.5f,ball.GetComponent<MeshRenderer>().bounds.size.y*0.5f,door.transform.position.z-0.5f);
			}else{
				ball.transform.position=new Vector3(door.transform.position.x+34-0.5f,ball.GetComponent<MeshRenderer>().bounds.size.y*0.5f,door.transform.position.z-0.5f);
			}
		}
		
		GameSession.instance.realBallPos=ball.transform.position;
	}

	public override bool isCornorCam{
		get{
			return true;
		}
	}
	
}
