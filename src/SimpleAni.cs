/*
 * Flip-book animation. Each `AniSnap` is a list of GameObjects that are shown one at a time.
 * `playAni` resets the state, and the `tick` coroutine shows the current frame, waits the snap's
 * interval and advances `_frame`. At the end, a looping animation wraps to frame 0, while a
 * non-looping one stops and fires its callback once. `forceSetAni` shows a single chosen frame
 * directly, without touching `_dex` or the coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[Serializable]
public class AniSnap {
	public List<GameObject> list;
	public string name;
	public bool preView;
	public bool defaultPreviewAni;
	public float interval=0.2f;
}

public class SimpleAni : MonoBehaviour {
	public List<AniSnap> aniList=new List<AniSnap>();
	int _dex=-1;
	private System.Action _onCompleteCallBack;
	float interval=0.1f;
	bool _loop;
	int _frame;
	public bool paused;

	void hideAllAni(){
		foreach(AniSnap aniSnap in aniList){
			for(int i=0;i<aniSnap.list.Count;i++){
				aniSnap.list[i].gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// When names repeat, the last matching snap wins. An unknown name only logs, and only in the
	/// editor, leaving the current animation running.
	/// </summary>
	public void playAni(string name,bool loop=false,System.Action onCompleteCallBack=null) {
		int dex=-1;
		for(int i=0;i<aniList.Count;i++){
			if(aniList[i].name==name){
				dex=i;
			}
		}
		if(dex==-1){
			if(Application.isEditor) {
				Debug.LogError("cant find ani "+name);
			}
		}else{
			playAni(dex,loop,onCompleteCallBack);
		}
	}

	GameObject _currentAniObj;

	/// <summary>
	/// A null `_currentAniObj` means nothing has been shown yet, so every frame is hidden first.
	/// Requesting the index already playing returns at once, keeping the old loop flag and
	/// callback.
	/// </summary>
	public void playAni(int dex,bool loop=false,System.Action onCompleteCallBack=null) {
		if(_currentAniObj==null){
			hideAllAni();
		}
		if(dex==_dex){
			return;
		}
		interval=aniList[dex].interval;
		paused=false;
		_onCompleteCallBack = onCompleteCallBack;
		_loop = loop;
		_dex = dex;
		_frame = 0;
		// Stopping the previous coroutine first ensures only one coroutine advances `_frame`.
		stopTick();
		_cor=StartCoroutine(tick());
	}

	public int currentAni{
		get{
			return _dex;
		}
	}

	public string currentAniName{
		get{
			if(currentAni>=0&&currentAni<aniList.Count){
				return aniList[currentAni].name;
			}
			return string.Empty;
		}
	}

	public int currentFrame{
		get{
			return _frame;
		}
	}

	public GameObject getCurrentAniObj(){
		return _currentAniObj;
	}

	/// <summary>
	/// When the current frame carries a `ClothManager` and its parent is not itself a `SimpleAni`,
	/// returns the parent instead.
	/// </summary>
	public GameObject getCurrentAniParentObj(){
		if(_currentAniObj==null){
			return null;
		}
		if(_currentAniObj.GetComponent<ClothManager>()!=null){
			Transform rootPar=_currentAniObj.transform.parent;
			if(rootPar.GetComponent<SimpleAni>()==null){
				return rootPar.gameObject;
			}
		}
		return _currentAniObj;
	}

	IEnumerator tick() {
		while(true) {
			// While paused, the coroutine waits one frame at a time. After unpausing, the current
			// frame is shown again and waits a full interval.
			if(paused){
				yield return null;
			}else{
				List<GameObject> list=aniList [_dex].list;
				if(_currentAniObj!=null){
					_currentAniObj.SetActive(false);
				}
				_currentAniObj=list [_frame].gameObject;
				_currentAniObj.SetActive(true);
				yield return new WaitForSeconds(interval);
				_frame++;

				// Example: 3 frames with an interval of 0.2 and no loop shows frames 0, 1 and 2
				// for 0.2s each. `_frame` then reaches 3, the coroutine stops and the last frame
				// stays visible. `_dex` keeps its value, so replaying the same index is ignored.
				if(_frame >= list.Count) {
					if(_loop) {
						_frame = 0;
					} else {
						stopTick();
						if(_onCompleteCallBack != null) {
							_onCompleteCallBack();
							// The callback is cleared after it runs so it fires only once.
							_onCompleteCallBack = null;
						}
						yield break;
					}
				}
			}
		}
	}

	public void forceSetAni(int aniDex,int aniFrame){
		// An out-of-range index or an empty list is ignored. A frame past the end is clamped to
		// the last frame.
		if(aniDex<0||aniDex>=aniList.Count){
			return;
		}
		List<GameObject> list=aniList[aniDex].list;
		if(list==null||list.Count<=0){
			return;
		}
		if(_currentAniObj!=null){
			_currentAniObj.SetActive(false);
		}else{
			hideAllAni();
		}
		if(aniFrame>=list.Count){
			aniFrame=list.Count-1;
		}
		_currentAniObj=list[aniFrame].gameObject;
		_currentAniObj.SetActive(true);
	}

	Coroutine _cor;
	void stopTick(){
		if(_cor!=null) {
			StopCoroutine(_cor);
			_cor=null;
		}
	}

	void OnDestroy(){
		_onCompleteCallBack=null;
	}

	void OnValidate() {
		
	}

	#region	preview
	AniSnap _previewSnap;
	float _startPreviewTime;
	int _previewFrame;
	bool previewEnabled;
	void preview(){
		if(Time.realtimeSinceStartup-_startPreviewTime>=_previewSnap.interval){
			_startPreviewTime=Time.realtimeSinceStartup;
			_previewFrame++;
			if(_previewFrame>=_previewSnap.list.Count){
				_previewFrame=0;
			}
		}
		for(int i=0;i<_previewSnap.list.Count;i++){
			if(i==_previewFrame){
				_previewSnap.list[i].gameObject.SetActive(true);
			}else{
				_previewSnap.list[i].gameObject.SetActive(false);
			}
		}
	}
	#endregion
}
