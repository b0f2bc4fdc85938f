/*
 * Records the ball, keeper and players frame by frame while a kick plays out, then plays those
 * poses back after KickScene is reloaded in replay mode. On a normal load Start calls startRecord,
 * which caches the scene's transforms and animators and resets the static data, and LateUpdate
 * then calls record each frame. Pressing R sets GameSession.isReplay and reloads the scene. Start
 * then calls startReplay, whose rebuildScene builds physics-free copies posed at frame 0, and
 * LateUpdate drives replay, which loops playFrame over the stored frames. Events tagged with a
 * frame number add effects and sounds when that frame is drawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System;

/// <summary>
/// One object's pose in one frame: aniDex and aniFrame are the SimpleAni animation and its frame,
/// and scaleX is the x scale of that animation's parent object, which stays 1 for the ball.
/// </summary>
[Serializable]
public class ReplayObjectVO{
	public Quaternion rotation;
	public Vector3 pos;
	public int aniDex;
	public int aniFrame;
	public float scaleX = 1;
}

/// <summary>
/// friends and enemeys hold one entry per player, in the order of GameSession's teamMates and
/// enemeys lists; keeper stays null when the scene had no keeper.
/// </summary>
[Serializable]
public class FrameData{
	public ReplayObjectVO ball;
	public ReplayObjectVO keeper;
	public List<ReplayObjectVO> friends = new List<ReplayObjectVO>();
	public List<ReplayObjectVO> enemeys = new List<ReplayObjectVO>();
}

/// <summary>
/// An event fired when playback reaches frame; handleEvent reads type as 1 win, 2 lose, 3 named
/// sound, 4 ball effect and 5 air kick.
/// </summary>
[Serializable]
public class ReplayEventData{
	public int frame;
	public string sound;
	public int type;
	public float soundVol = 1;

	public ReplayEventData(int type,int frame,string sound=null, float soundVol=1){
		this.frame = frame;
		this.type = type;
		this.sound = sound;
		this.soundVol = soundVol;
	}

	public ReplayEventData(){
	}

}

/// <summary>
/// The whole replay, kept in the static ReplayManager.data; team1, team2 and slot are filled only
/// in league mode, and goalMan stays -1 unless a teammate is holding the ball at the win.
/// </summary>
[Serializable]
public class ReplayData{

	public bool haveKeepr = true;
	public int team1;
	public int team2;
	public int slot;
	public CamType camType;
	public ForwardCamType forwardCamType;
	public GameMode mode;
	public Vector3 windVel;
	public int time;
	public bool saved; // 是否保存
	public int kit1 = 1;
	public int kit2 = 2;
	public List<FrameData> frames = new List<FrameData>();
	public int goalMan = -1;
	public int groundID = 1;
	public List<ReplayEventData> events = new List<ReplayEventData>();
}

public class ReplayManager : MonoBehaviour {

	/// <summary>
	/// record stops adding once more than 900 frames are stored, so a replay holds at most 901
	/// frames.
	/// </summary>
	const int maxFrames = 900;

	public GameObject playerPrefab;

	// 正在记录和这里正在回放的两个对象
	Transform ball;
	SimpleAni keeperAni;
	Transform keeper;
	List<Transform> friends = new List<Transform> ();
	List<Transform> enemeys = new List<Transform>();
	List<SimpleAni> friendsAni = new List<SimpleAni> ();
	List<SimpleAni> enemeysAni = new List<SimpleAni>();
	// 球员个数, 记录的时候获取到
	int friendsNum, enemeysNum;

	public bool isDraging = false;
	public bool isRecording = false;

	/// <summary>
	/// Static, so the recording made in one load of the scene is still there when the scene is
	/// loaded again for replay; startRecord replaces it with a fresh instance.
	/// </summary>
	public static ReplayData data = new ReplayData();

	public static ReplayManager instance;

	void Awake(){

		// Runs before Start, so the keeper is shown or hidden to match the recording before
		// rebuildScene looks it up by tag.
		if (GameSession.isReplay) {
			GameObject keepObj = GameObject.FindGameObjectWithTag ("keeper");
			if (keepObj != null) {
				keepObj.SetActive (data.haveKeepr);
			}
		}

		instance = this;
	}
	
	IEnumerator Start () {

		// 是回放的话, 直接加载, 开始回放.

		if(GameSession.isReplay){
			startReplay ();
		} else {
			// Pass-or-dribble levels never start recording here, so their frame list stays empty.
			if (!LevelManager.instance.getDataByLevel (GameSession.level).isPassOrDribble) {
				yield return new WaitForSeconds (0.05f);
				startRecord ();
			}
		}
		yield return null;
	}

	void LateUpdate(){

		// Needs at least one frame, because rebuildScene reads frame 0 after the reload.
		if (Input.GetKeyDown (KeyCode.R) && data.frames.Count > 0) {
			GameSession.isReplay = true;
			SceneManager.LoadScene ("KickScene");
		}

		// LateUpdate runs after every Update, so recorded poses include this frame's movement;
		// recording and replay never both run in one frame.
		if (_recording) {
			record ();
		}else if(_replaying){
			replay ();
		}
	}

	// 是否正在记录数据
	bool _recording;

	// 是否已经知道结果
	bool resultRecorded;

	// 是否正在回放
	bool _replaying;

	// 开始记录
	public void startRecord(){

		// 获取变量
		ball = GameObject.FindGameObjectWithTag ("ball").transform;

		// friends and enemeys keep the session list order, which fixes the index each player has
		// in every FrameData.
		GameSession.instance.teamMates.ForEach (delegate(GameObject p) {
			friends.Add(p.transform);
			friendsAni.Add (p.GetComponentInChildren<SimpleAni>());
		});

		GameSession.instance.enemeys.ForEach (delegate(GameObject p) {
			enemeys.Add (p.transform);
			enemeysAni.Add (p.GetComponentInChildren<SimpleAni>());
		});

		var keeperObj = GameObject.FindGameObjectWithTag ("keeper");
		if (keeperObj != null) {
			keeper = keeperObj.transform;
			keeperAni = keeper.GetComponentInChildren<SimpleAni>();
		} 

		// The counts are fixed here, so players added to the session later are not recorded.
		friendsNum = friends.Count;
		enemeysNum = enemeys.Count;

		// 初始化replay data
		data = new ReplayData ();
		data.haveKeepr = keeper != null;
		if (GameSession.mode == GameMode.LEAGUE) {
			data.kit1 = LeagueClothesSession.myKit;
			data.kit2 = LeagueClothesSession.enemeyKit;
			data.team1 = MatchSimulator.instance.team1;
			data.team2 = MatchSimulator.instance.team2;
			data.slot = CookieForLeague.currentLeagueData.saveSlotID;
		} else {
			data.kit1 = Cookie.friendCloth;
			data.kit2 = Cookie.enemyCloth;
		}
		LevelData d = LevelManager.instance.getDataByLevel (GameSession.level);
		data.camType = d.camType;
		data.forwardCamType = d.forwardCamType;
		data.windVel = d.windVel;
		data.groundID = d.groundID;

		_recording = true;
	}

	float _endStartTime;

	// 记录帧数据
	void record(){

		// Nothing is stored once the session has ended.
		if (GameSession.instance.isSessionEnd) {
			return;
		}

		if(data.frames.Count > maxFrames){
			return;
		}

		// After a win or loss, recording goes on for 2.5 seconds from the first frame that sees
		// the result; an _endStartTime of 0 means that moment has not been taken yet.
		if (GameSession.instance.isWin || GameSession.instance.isLose) {
			if (_endStartTime == 0) {
				_endStartTime = Time.time;
			}
			if (Time.time - _endStartTime >= 2.5f) {
				return;
			}
		}

		FrameData frame = getFrame ();

		// Frames are stored only while needRecord holds, so time before the shot, dribble or
		// animation is left out of the replay.
		if(needRecord){
			if (keeper != null) {
				frame.keeper = recordPlayer (keeper, keeperAni, true);
			}
			frame.ball = recordBall ();
			// 敌人数量和我们的数量
			for(int i=0;i<enemeysNum;i++){
				frame.enemeys.Add (recordPlayer (enemeys[i], enemeysAni[i]));
			}
			for (int i = 0; i < friendsNum; i++) {
				frame.friends.Add (recordPlayer (friends[i], friendsAni[i]));
			}

			// 记录ball effect 事件
			if (GameSession.instance.getBallEffect) {
				// Events are tagged with data.frames.Count - 1, the index of the last stored
				// frame, because the current frame is appended only at the end of this block.
				addEvent(new ReplayEventData (4,data.frames.Count - 1));
				GameSession.instance.getBallEffect = false;
			}

			// 记录 空中球击球事件
			if (GameSession.instance.kickBallEffect) {
				addEvent(new ReplayEventData (5,data.frames.Count - 1));
				GameSession.instance.kickBallEffect = false;
			}

			// 获胜
			if (GameSession.instance.isWin && !resultRecorded) {
				resultRecorded = true;
				addEvent (new ReplayEventData (1, data.frames.Count - 1));
				// 谁进球了
				if (GameSession.instance.HoldingBallTeamMate != null) {
					// goalMan is the holder's index in teamMates, the same order used for
					// frame.friends.
					data.goalMan = GameSession.instance.teamMates.IndexOf (GameSession.instance.HoldingBallTeamMate);
				}
			} 
			// 失败
			else if (GameSession.instance.isLose && !resultRecorded) {
				resultRecorded = true;
				addEvent (new ReplayEventData (2, data.frames.Count - 1));
			}

			data.frames.Add(frame);

		}

	}

	bool needRecord {
		get {
			if(GameSession.instance.shooted  || GameSession.instance.isPlayingAni || GameSession.instance.isDribble){
				return true;
			}
			return false;
		}
	}

	/**
	回放逻辑
	**/

	int _currentFrame;

	public bool paused;
	// 是否在最后一帧延迟
	int _isLastFrameDelay;

	/// <summary>
	/// Setting this jumps to a frame and draws it at once, without waiting for replay; the value is
	/// not range checked, so it must lie between 0 and frames.Count - 1.
	/// </summary>
	public int currentFrame{
		get {
			return _currentFrame;
		}
		set {
			_currentFrame = value;
			playFrame (_currentFrame);
		}
	}

	// 开始回放
	public void startReplay(){
		rebuildScene ();
		_replaying = true;
	}

	// 回放的人
	Transform keeperForReplay;
	Transform ballForReplay;
	GameObject ballTail;
	List<Transform> enemeysForReplay;

	[HideInInspector]
	public List<Transform> friendsForReplay;

	/// <summary>
	/// Draws the current frame and advances by one on each LateUpdate. With 120 frames, after frame
	/// 119 the index becomes 120 and is clamped to 119; playback then pauses, and 0.05 seconds
	/// later resetReplay starts again from frame 0, so playback loops.
	/// </summary>
	void replay(){

		// 禁用回放,不再回放 回放会在 gameWin 或gameLose middle之后发生
		if (!enabled) {
			return;
		}

		if (!paused) {
			playFrame (_currentFrame);
			_currentFrame ++;
			if (_currentFrame >= data.frames.Count) {
				_currentFrame = data.frames.Count - 1;
				paused = true;
				// Cancelling first leaves only one reset pending.
				CancelInvoke ("resetReplay");
				Invoke ("resetReplay", 0.05f);
			}
		}

	}

	// 复位
	void resetReplay () {
		_currentFrame = 0;
		paused = false;
	}

	public FrameData currentFrameData{
		get {
			return data.frames[_currentFrame];
		}
	}

	public delegate void onFirstFrameDelegate();

	// 首帧回调
	public onFirstFrameDelegate onFirstFrame;

	/// <summary>
	/// Poses every replay object from one stored frame, then fires the events tagged with that
	/// frame. The replay transforms and their SimpleAni lists are indexed in parallel, so
	/// frame.enemeys and frame.friends need at least as many entries as rebuildScene built.
	/// </summary>
	void playFrame(int value){

		FrameData frame = data.frames [value];

		setTrans (ballForReplay, frame.ball, null);

		// 前一帧有动画,则不隐藏tail;
		if(value >= 1 && !paused){
			if(!ballTail.activeSelf){
				ballTail.SetActive (true);
			}
		}else {
			if(ballTail.activeSelf){
				ballTail.SetActive (false);
			}
		}

		if (keeperForReplay != null) {
			if (keeperForReplay.gameObject.activeSelf) {
				setTrans (keeperForReplay, frame.keeper, keeperAni);
				keeperAni.forceSetAni (frame.keeper.aniDex, frame.keeper.aniFrame);	
			}
		}

		int num = enemeysForReplay.Count;
		for(int i=0;i<num;i++){
			setTrans (enemeysForReplay[i], frame.enemeys[i], enemeysAni[i]);
			enemeysAni [i].forceSetAni (frame.enemeys [i].aniDex, frame.enemeys [i].aniFrame);
		}
		num = friendsForReplay.Count;
		for (int i = 0; i < num; i++) {
			setTrans (friendsForReplay [i], frame.friends [i], friendsAni [i]);
			friendsAni [i].forceSetAni (frame.friends [i].aniDex, frame.friends [i].aniFrame);
		}

		// 事件
		List<ReplayEventData> events = data.events.FindAll (p => p.frame == value);
		num = events.Count;
		for(int i=0;i<num;i++){
			var e = events [i];
			handleEvent (e);
		}

		// 记录第一帧, 计算轨迹
		if(value <= 1 && onFirstFrame != null){
			onFirstFrame ();
		}
	}

	/// <summary>
	/// Types 4 and 5 are ignored while dragging. Otherwise the extra increment makes replay skip
	/// the next frame, along with any events tagged there.
	/// </summary>
	void handleEvent(ReplayEventData e){
		if (!isDraging) {
			if (e.type == 4 || e.type == 5) {
				showEffect (e.type);

				// 回放轨迹时, 少播一帧事件声音,不然就和碰墙声音叠加了.
				_currentFrame++;
			}
		}

		if (e.type == 1) {
		}
		// lose
		else if(e.type == 2){
		}
		// sound
		else if(e.type == 3 && !isDraging){
			if(e.sound == "barHitBallSound"){
				SoundManager.playSound (SoundManager.instance.barHitBallSound,0,e.soundVol);	
			}else if(e.sound == "groundHitBallSound"){
				SoundManager.playSound (SoundManager.instance.groundHitBallSound,0,e.soundVol);	
			}else if(e.sound == "bodyHitBallSound"){
				SoundManager.playSound (SoundManager.instance.bodyHitBallSound,0,e.soundVol);	
			}else if(e.sound == "keeperHitBallSound"){
				SoundManager.playSound (SoundManager.instance.keeperHitBallSound,0,e.soundVol);	
			}else if(e.sound == "modelHitBallSound"){
				SoundManager.playSound (SoundManager.instance.modelHitBallSound,0,e.soundVol);	
			}else if(e.sound == "netHitBallSound"){
				SoundManager.playSound (SoundManager.instance.netHitBallSound,0,e.soundVol);	
			}
		}
	}

	/// <summary>
	/// A null pose leaves the object untouched. scaleX goes to the current animation's parent
	/// object, restoring the facing that recordPlayer read.
	/// </summary>
	void setTrans(Transform t, ReplayObjectVO vo, SimpleAni ani){
		if (vo == null) {
			return;
		}
		t.position = vo.pos;
		t.rotation = vo.rotation;
		if (ani != null) {
			var obj = ani.getCurrentAniParentObj ();
			if (obj != null) {
				obj.transform.localScale = new Vector3 (vo.scaleX, 1.0f, 1.0f); 	
			}
		}
	}


	/// <summary>
	/// Needs at least one frame. The ball and keeper already in the scene are reused, while each
	/// recorded player becomes a new playerPrefab instance. All are set to their frame 0 pose and
	/// lose their rigidbodies and AI, so only playFrame moves them.
	/// </summary>
	void rebuildScene(){

		var frame0 = data.frames [0];
		// 生成主角位置
		ballForReplay = GameObject.FindGameObjectWithTag ("ball").transform;
		ballForReplay.transform.position = frame0.ball.pos;
		ballForReplay.GetComponent<Collider> ().enabled = false;
		// 后续只更新transform, 直接删除.
		ballForReplay.GetComponent<Rigidbody> ().isKinematic = true;
		Destroy (ballForReplay.GetComponent<Rigidbody> ());
		ballForReplay.GetComponent<Ball> ().enabled = false;

		// The ball needs a child named tail, which playFrame switches on and off.
		ballTail = ballForReplay.transform.Find ("tail").gameObject;

		enemeysForReplay = new List<Transform> ();
		friendsForReplay = new List<Transform> ();

		if (data.haveKeepr) {
			// 门将
			keeperForReplay = GameObject.FindGameObjectWithTag ("keeper").transform;
			keeperAni = keeperForReplay.GetComponentInChildren<SimpleAni> ();
			keeperForReplay.transform.position = frame0.keeper.pos;
			keeperForReplay.transform.rotation = frame0.keeper.rotation;
			keeperForReplay.GetComponent<APlayer> ().isKeeper = true;
			keeperForReplay.gameObject.SetActive (true);
			keeperForReplay.GetComponent<Rigidbody> ().isKinematic = true;
			Destroy (keeperForReplay.GetComponent<Rigidbody> ());

			// 关闭人工智能的控制
			keeperForReplay.GetComponent<BaseKeeper> ().enabled = false;
			keeperForReplay.GetComponentInChildren<SimpleAni> ().forceSetAni (frame0.keeper.aniDex, frame0.keeper.aniFrame);
			if (keeperForReplay.GetComponent<BaseAI> () != null) {
				Destroy (keeperForReplay.GetComponent<BaseAI>());
			}
		}

		// 敌人
		for (int i = 0; i < frame0.enemeys.Count; i++) {
			// 人
			GameObject obj = Instantiate (playerPrefab) as GameObject;
			enemeysForReplay.Add (obj.transform);
			// In replay mode startRecord never runs, so these lists start empty and their indices
			// line up with enemeysForReplay and friendsForReplay.
			enemeysAni.Add (obj.GetComponentInChildren<SimpleAni>());
			obj.transform.position = frame0.enemeys[i].pos;
			obj.transform.rotation = frame0.enemeys [i].rotation;
			obj.GetComponent<Rigidbody> ().isKinematic = true;
			Destroy(obj.GetComponent<Rigidbody> ());
			obj.GetComponent<Collider> ().enabled = false;

			if (obj.GetComponent<BaseAI> () != null) {
				Destroy (obj.GetComponent<BaseAI>());
			}

			obj.GetComponent<BasePlayer>().isFriend = false;
			obj.GetComponent<BasePlayer> ().enabled = false;
			obj.GetComponentInChildren<SimpleAni> ().forceSetAni (frame0.enemeys [i].aniDex, frame0.enemeys [i].aniFrame);
		}

		for (int i = 0; i < frame0.friends.Count; i++) {
			// 人
			GameObject obj = Instantiate (playerPrefab) as GameObject;
			friendsForReplay.Add (obj.transform);
			friendsAni.Add (obj.GetComponentInChildren<SimpleAni>());
			obj.transform.position = frame0.friends[i].pos;
			obj.transform.rotation = frame0.friends [i].rotation;
			obj.GetComponent<Rigidbody> ().isKinematic = true;
			Destroy(obj.GetComponent<Rigidbody> ());
			obj.GetComponent<Collider> ().enabled = false;

			if (obj.GetComponent<BaseAI> () != null) {
				Destroy (obj.GetComponent<BaseAI>());
			}
			obj.GetComponent<BasePlayer>().isFriend = true;
			obj.GetComponent<BasePlayer> ().enabled = false;
			obj.GetComponentInChildren<SimpleAni> ().forceSetAni (frame0.friends [i].aniDex, frame0.friends [i].aniFrame);
		}

	}


	ReplayObjectVO recordBall(){
		// 球
		var vo = getVO ();
		vo.pos = ball.position;
		vo.rotation = ball.rotation;
		return vo;
	}

	/// <summary>
	/// Copies the transform and the current SimpleAni animation and frame; scaleX falls back to 1
	/// when the animation has no parent object.
	/// </summary>
	ReplayObjectVO recordPlayer(Transform p, SimpleAni ani, bool isKeeper = false){

		var vo = getVO ();
		vo.pos = p.position;
		vo.rotation = p.rotation;
		vo.aniDex = ani.currentAni;
		vo.aniFrame = ani.currentFrame;

		var parentObj = ani.getCurrentAniParentObj ();
		// 处理人的朝向
		if (parentObj != null) {
			vo.scaleX = parentObj.transform.localScale.x;
		} else {
			vo.scaleX = 1;
		}
		return vo;
	}

	ReplayObjectVO getVO(){
		return new ReplayObjectVO ();
	}

	FrameData getFrame(){
		return new FrameData ();
	}

	/// <summary>
	/// At most 60 events are kept; later ones are dropped without notice.
	/// </summary>
	public void addEvent(ReplayEventData e){
		if (data.events.Count < 60) {
			data.events.Add (e);
		}
	}

	/// <summary>
	/// Only type 5 loads the ShootEffect prefab and plays the kick sound, spawning the effect at
	/// the ball and removing it after 1.2 seconds; type 4 spawns nothing.
	/// </summary>
	void showEffect(int type){
		GameObject prefab = null;
		if (type == 5) {
			prefab = Resources.Load<GameObject> ("prefabs/ShootEffect");
			SoundManager.playSound (SoundManager.instance.kickBallSound);
		}
		if (prefab != null) {
			var obj = Instantiate (prefab) as GameObject;
			obj.transform.position = ballForReplay.transform.position;
			Destroy (obj, 1.2f);
		}
	}

}
