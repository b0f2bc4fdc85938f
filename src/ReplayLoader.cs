/*
 * Loads a saved replay by file name on a throwaway GameObject and passes its ReplayData, or null
 * on failure, to a callback. Start shows a loading overlay and then picks a path: iOS and the
 * editor read through CookieForReplay.loadReplay, while other platforms fetch the file with WWW,
 * decompress it with GZip and deserialize it. The callback runs at most once, because each path
 * clears it afterwards and OnDestroy clears it too.
 */
using System;
using UnityEngine;
using System.Collections;
public class ReplayLoader : MonoBehaviour
{
	public Action<ReplayData> callBack;
	public string replayName;
	StageLoading loading;
	public static ReplayLoader create(string replayName ,Action<ReplayData> callBack){
		ReplayLoader loader = new UnityEngine.GameObject().AddComponent<ReplayLoader>();
		loader.replayName = replayName;
		loader.callBack = callBack;
		return loader;
	}

	void Start(){
		System.GC.Collect();
		loading = StageLoading.create(string.Empty);
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.isEditor){
			StartCoroutine(loadForIOS());
		}else{
			StartCoroutine(Load());
		}
	}

	IEnumerator Load() {
		string path = getPlatformPath(CookieForReplay.folderPath + replayName);
		Debug.Log(path);
		WWW www = new WWW(path);
		yield return www;
		if(www != null){
			if( String.IsNullOrEmpty(www.error)){
				byte[] zip = www.bytes ;
				yield return null;
				zip = GZip.Decompress(zip);
				yield return null;
				CompleteReplayData completed = CookieForReplay.DeserializeObject(zip,typeof(CompleteReplayData)) as CompleteReplayData;
				if(callBack != null){
					callBack(completed != null ? completed.data : null);
				}
				// On success the loading overlay is kept; only a failed load removes it here.
				if(completed == null)
					Destroy(loading.gameObject);
			}else{
				Debug.LogWarning(www.error);
				if(callBack != null){
					callBack(null);
				}
				Destroy(loading.gameObject);
			}
			callBack = null;
		}
    }

	IEnumerator loadForIOS(){
		yield return new WaitForSeconds(0.1f);
		CompleteReplayData completed = CookieForReplay.loadReplay(replayName);
		if(callBack != null){
			callBack(completed != null ? completed.data : null);
		}
		callBack = null;
		if(completed == null)
			Destroy(loading.gameObject);
	}

	void OnDestroy(){
		callBack = null;
	}

	string getPlatformPath(string path){
		if( Application.isEditor || Application.platform == RuntimePlatform.WindowsPlayer){
			return "file:///"+path;
		}
		if(Application.platform == RuntimePlatform.Android){
			return "file:///"+path;
		}
		return path;
	}
}
