using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The shop, with four tabs: shoes (0), goal attempts (1), exp boosters (2) and coins (3), each a
/// list of its own rows. While it is open LeagueSession.onItemViewShow has been raised, and
/// onItemViewHide is raised when it goes (a running match pauses meanwhile).
/// </summary>
public class ItemView : MonoBehaviour
{
	public static ItemView instance;

	/// <summary>
	/// Opened from the replay slots (ShowBuyCoinViewCommand): closing goes back there instead of
	/// to the hub.
	/// </summary>
	public bool isBackToReplayView;

	private int _tab = -1;
	private bool _hiding;
	private float hideDuration = 0.5f;

	public static ItemView create(int tab)
	{
		GameObject prefab = Resources.Load<GameObject>("ui/league/ItemView");
		GameObject go = GameObject.Instantiate(prefab);
		ItemView view = go.GetComponent<ItemView>();
		view.onSwitchTab(tab);
		return view;
	}

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		Purchaser.instance.onBuySucessHandler += onPurchaseSuccess;
		refreshCoin();
		LeagueSession.instance.onItemViewShow();
	}

	public void onSwitchTab(int tab)
	{
		if (tab == _tab)
		{
			return;
		}
		if (_tab >= 0)
		{
			SoundManager.playSound(SoundManager.instance.tab);
		}
		_tab = tab;
		for (int i = 0; i < 4; i++)
		{
			transform.Find("Panel/tabs/tab" + i).GetComponent<Button>().interactable = i != tab;
			transform.Find("Panel/list" + i).gameObject.SetActive(i == tab);
		}
		transform.Find("Panel/list" + tab).GetComponent<SimpleVList>().dataProvider = getList(tab);
	}

	List<object> getList(int tab)
	{
		if (tab == 0)
		{
			return DataProviderUtil.getDataProvier(sortByID(ShoesConfProxy.instance.itemList));
		}
		else if (tab == 1)
		{
			List<GTITemVO> list = GTItemConfProxy.instance.itemList;
			list.Sort((p1, p2) => p1.num.CompareTo(p2.num));
			return DataProviderUtil.getDataProvier(list);
		}
		else if (tab == 2)
		{
			return DataProviderUtil.getDataProvier(sortByID(ExpBoostConfProxy.instance.itemList));
		}
		List<CoinItemVO> coins = CoinItemProxy.instance.itemList;
		coins.Sort((p1, p2) => p1.num.CompareTo(p2.num));
		return DataProviderUtil.getDataProvier(coins);
	}

	/// <summary>
	/// The catalogues come in dictionary order; the shop shows them by id.
	/// </summary>
	List<ItemVO> sortByID(List<ItemVO> list)
	{
		list.Sort((p1, p2) => p1.id.CompareTo(p2.id));
		return list;
	}

	/// <summary>
	/// A row bought, put on or took off an item: every row of the tab shows its state again, since
	/// putting one on may take another off.
	/// </summary>
	public void onStatusChange()
	{
		ItemRender[] renders = GetComponentsInChildren<ItemRender>();
		for (int i = 0; i < renders.Length; i++)
		{
			renders[i].refreshStatus();
		}
		refreshCoin();
		LeagueSession.instance.onCoinChange();
	}

	private void onPurchaseSuccess(string productID)
	{
		refreshCoin();
		LeagueSession.instance.onCoinChange();
	}

	void refreshCoin()
	{
		LeagueStatusVO status = CookieForLeague.currentLeagueData;
		transform.Find("Panel/coinTxt").GetComponent<Text>().text = status.coin.ToString();
		transform.Find("Panel/gtTxt").GetComponent<Text>().text = "X" + status.goalAttempt;
	}

	public void onClose()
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
		SoundManager.playSound(SoundManager.instance.btnClickSound);
		GetComponent<GraphicRaycaster>().enabled = false;
		GetComponent<CanvasGroup>().DOFade(0, hideDuration);
		DelayCall.call((object p) => {
			Destroy(gameObject);
			if (isBackToReplayView)
			{
				// The slots popup closed itself when it sent the player here.
				AddReplaySlotsView.create();
			}
			else if (LeagueMainView.instance == null && MatchSimulator.instance == null)
			{
				LeagueMainView.create();
			}
		}, hideDuration);
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
		Purchaser.instance.onBuySucessHandler -= onPurchaseSuccess;
		if (LeagueSession.hasInstance)
		{
			LeagueSession.instance.onItemViewHide();
		}
	}
}
