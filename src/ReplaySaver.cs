/*
 * Writes a ReplayData to disk as a gzip-compressed, serialized CompleteReplayData, with yields
 * between steps to spread the work over several frames, then reports success or failure through a
 * callback.
 */
using System;
using UnityEngine;
using System.Collections;
using System.IO;
public class ReplaySaver :MonoBehaviour {
	public System.Action<bool> callBack;
	public ReplayData data;
	public static ReplaySaver create(ReplayData data,System.Action<bool> callBack){
		ReplaySaver saver = new UnityEngine.GameObject().AddComponent<ReplaySaver>();
		saver.data = data;
		saver.callBack = callBack;
		return saver;
	}

	void Start () {
		StartCoroutine(save());
	}
	
	IEnumerator save() {
		yield return null;
		// Null data, or fewer than 30 frames, is rejected with callBack(false) and nothing is
		// written.
		if( data == null || data.frames.Count < 30){
			if(callBack != null)
				callBack(false);
			yield break;
		}
		CompleteReplayData pObject = new CompleteReplayData();
		// The name encodes version, time, both teams and slot, which ReplaySimpleData later parses
		// back out.
		pObject.name = CookieForReplay.getName(CookieForReplay.REPLAY_VER,data.time,data.team1,data.team2,data.slot);
		pObject.data = data;
		string path = CookieForReplay.folderPath + pObject.name;
		string dir = Path.GetDirectoryName(path);
		if(!Directory.Exists(dir)){
			Directory.CreateDirectory(dir);
		}else if(File.Exists(path)){
			File.Delete(path);
		}
		yield return null;
		byte[] bytes = CookieForReplay.SerializeObject(pObject,typeof(CompleteReplayData));
		if(Application.isEditor){
			Debug.Log("before "+ bytes.Length );
		}
		yield return null;
		bytes = GZip.Compress(bytes);
		if(Application.isEditor){
			Debug.Log("after "+bytes.Length );
		}
		yield return null;
		FileStream f = new FileStream(path, FileMode.OpenOrCreate);
		f.Write(bytes, 0, bytes.Length);
		f.Flush();
		f.Close();
		if(Application.isEditor){
			Debug.Log(path);
		}
		if(callBack != null)
			callBack(true);	
		
		callBack = null;	
    }

	void OnDestroy(){
		callBack = null;
	}
}
