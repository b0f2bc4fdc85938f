using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays every playable replay of the current save slot one after another (ReplayView.playAll),
/// then goes back to the league. Each replay is loaded into KickScene; the next one starts when
/// ReplayManager holds on the last frame.
/// </summary>
public class ReplayAllControler : MonoBehaviour {

	List<ReplaySimpleData> _list;
	int _index;
	bool _loading;
	// The manager whose replay has been played to its end, so it is not counted twice.
	ReplayManager _doneManager;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		_list = CookieForReplay.getReplayList(CookieForLeague.currentLeagueData.saveSlotID).FindAll(p => p.avialiable);
		_index = 0;
		playNext();
	}

	void playNext()
	{
		if (_index >= _list.Count)
		{
			finish();
			return;
		}
		string name = _list[_index].name;
		_index++;
		_loading = true;
		ReplayLoader.create(name, delegate(ReplayData p) {
			_loading = false;
			// A replay that does not load is skipped.
			if (p == null)
			{
				playNext();
				return;
			}
			SceneManager.LoadScene("KickScene");
			StartCoroutine(handOver(p));
		});
	}

	// The old scene plays on to the end of this frame; the data goes over after it, as the scene
	// is replaced.
	IEnumerator handOver(ReplayData p)
	{
		yield return new WaitForEndOfFrame();
		ReplayManager.data = p;
	}

	void Update()
	{
		ReplayManager rm = ReplayManager.instance;
		if (_loading || rm == null || rm == _doneManager)
		{
			return;
		}
		if (rm.paused && rm.currentFrame >= ReplayManager.data.frames.Count - 1)
		{
			_doneManager = rm;
			playNext();
		}
	}

	void finish()
	{
		GameSession.isReplay = false;
		GameSession.mode = GameMode.LEAGUE;
		SceneManager.LoadScene("LeagueScene");
		Destroy(gameObject);
	}
}
