using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Top bar of the league hub: coins, energy with the time to the next one, and level with its exp.
/// One bar at a time: the hub creates it on each return, and the screens that cover it hide it.
/// </summary>
public class TopMainView : MonoBehaviour
{
	public static TopMainView instance;

	public Text coinTxt;
	public Energybar energybar;
	public Text energyTimeTxt;
	public ExpBar expBar;

	private float hideDuration = 0.5f;
	private bool _hiding;
	private float _lastTimeUpdate;

	/// <summary>
	/// Returns the bar already shown, if any, with its coins read again from the save.
	/// </summary>
	public static TopMainView create()
	{
		if (instance != null)
		{
			instance.onCoinChange();
			return instance;
		}
		GameObject prefab = Resources.Load<GameObject>("ui/league/TopMainView");
		GameObject go = GameObject.Instantiate(prefab);
		instance = go.GetComponent<TopMainView>();
		return instance;
	}

	void Start()
	{
		LeagueSession.instance.onCoinChange += onCoinChange;
		LeagueSession.instance.onExpChange += onExpChange;
		LeagueSession.instance.onEnergyChange += onEnergyChange;

		onCoinChange();
		onEnergyChange();
		expBar.setValue(CookieForLeague.currentLeagueData.exp, 0);
	}

	void onCoinChange()
	{
		coinTxt.text = CoinUtil.coin.ToString();
	}

	void onExpChange()
	{
		expBar.setNewValue(CookieForLeague.currentLeagueData.exp);
	}

	void onEnergyChange()
	{
		if (EnergyControler.instance == null)
		{
			return;
		}
		energybar.energy = EnergyControler.instance.currentEnergy;
		refreshEnergyTime();
	}

	void Update()
	{
		// The countdown to the next energy changes once a second.
		if (Time.time - _lastTimeUpdate >= 1)
		{
			_lastTimeUpdate = Time.time;
			refreshEnergyTime();
		}
	}

	void refreshEnergyTime()
	{
		if (EnergyControler.instance == null)
		{
			return;
		}
		double left = EnergyControler.instance.secondsToNextEnergy;
		energyTimeTxt.text = left > 0 ? GameDataEditor.TimeUtil.GetTimeString((long)left) : string.Empty;
	}

	public void onAddCoin()
	{
		SoundManager.playSound(SoundManager.instance.btnClickSound);
		new ShowBuyCoinViewCommand().excute();
	}

	public void onAddEnergy()
	{
		SoundManager.playSound(SoundManager.instance.btnClickSound);
		AddEnergyView.create();
	}

	/// <summary>
	/// Fades out and is destroyed; instance is cleared at once so the next create makes a new bar.
	/// </summary>
	public void hide()
	{
		if (_hiding)
		{
			return;
		}
		_hiding = true;
		if (instance == this)
		{
			instance = null;
		}
		GetComponent<CanvasGroup>().DOFade(0, hideDuration);
		DelayCall.call((object p) => {
			if (this != null)
			{
				Destroy(gameObject);
			}
		}, hideDuration);
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
		if (LeagueSession.hasInstance)
		{
			LeagueSession.instance.onCoinChange -= onCoinChange;
			LeagueSession.instance.onExpChange -= onExpChange;
			LeagueSession.instance.onEnergyChange -= onEnergyChange;
		}
	}
}
