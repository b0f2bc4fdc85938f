/*
 * Shows a detail popup for one shoe item, with its icon, name, description, usable rounds and a
 * buy button. create loads and instantiates the prefab and stores the item and the two purchase
 * callbacks before Start runs. Start fills the static texts and then calls refreshPrice, which
 * runs again whenever the Purchaser raises its init event. onClickBuy picks the coin or cash
 * callback by the item's coin price and then closes the view; OnDestroy unsubscribes from the
 * Purchaser event and drops both callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShoesDetailView : MonoBehaviour
{
    public System.Action callBack;

    System.Action buyByCoins;
    System.Action buyByCash;

    public ShoesVO item;

    /// <summary>
    /// The fields are set straight after Instantiate and before the component's Start runs, so
    /// Start can rely on item being present.
    /// </summary>
    public static ShoesDetailView create(ShoesVO vo, System.Action buyByCoin, System.Action buyByCash)
    {
        GameObject prefab = Resources.Load<GameObject>("ui/league/ShoesDetailView");
        GameObject go = GameObject.Instantiate(prefab);

        ShoesDetailView sdv = go.GetComponent<ShoesDetailView>();
        sdv.item = vo;
        sdv.buyByCoins = buyByCoin;
        sdv.buyByCash = buyByCash;

        return sdv;
    }

    void Start()
    {
        (transform.Find("Panel/title/icon")).GetComponent<Image>().sprite = Resources.Load<Sprite>(item.icon);
        (transform.Find("Panel/title/nameTxt")).GetComponent<Text>().text = item.name;

        (transform.Find("Panel/desc/Text")).GetComponent<Text>().text = item.desc;

        Text statusTxt = (transform.Find("Panel/status/Text")).GetComponent<Text>();

        statusTxt.text = LM.getText("canUseRounds", item.totalRounds);


        // Cash prices may not be available yet when the view opens, so the button is refreshed
        // again once purchasing finishes initializing; OnDestroy removes this handler so the event
        // does not keep calling a destroyed view.
        Purchaser.instance.onInitHandler += refreshPrice;

        (transform.Find("Panel/title/mask")).gameObject.SetActive(CookieForLeague.currentLeagueData.usingItems.Find(p => p.item.id == item.id) != null);
        refreshPrice();
    }

    /// <summary>
    /// Hides the buy button when the current league data already lists the item as bought;
    /// otherwise it shows either the coin price or the store's local cash price.
    /// </summary>
    void refreshPrice()
    {
        GameObject buyBtnGO = (transform.Find("Panel/btns/buyBtn")).gameObject;
        if (CookieForLeague.currentLeagueData.boughtItems.Find(p => p.item.id == item.id) != null)
        {
            buyBtnGO.gameObject.SetActive(false);
            return;
        }

        buyBtnGO.gameObject.SetActive(true);


        ItemVO vo = item;
        // Any positive coin price means a coin purchase, and the cash price is never looked up;
        // onClickBuy uses the same test to choose its callback.
        if (vo.coin > 0)
        {
            (buyBtnGO.transform.Find("cash")).gameObject.SetActive(false);
            (buyBtnGO.transform.Find("coins")).gameObject.SetActive(true);
            (buyBtnGO.transform.Find("coins/price/Text")).GetComponent<Text>().text = vo.coin.ToString();
        }
        else
        {
            (buyBtnGO.transform.Find("coins")).gameObject.SetActive(false);
            (buyBtnGO.transform.Find("cash")).gameObject.SetActive(true);

            var pvo = getPVO();
            string localPrice = string.Empty;
            if (pvo != null)
            {
                localPrice = Purchaser.instance.getLocalPrice(pvo.productID);
                (buyBtnGO.transform.Find("cash/Text")).GetComponent<Text>().text = localPrice;
            }
            else
            {
                (buyBtnGO.transform.Find("cash/Text")).GetComponent<Text>().text = string.Empty;
            }

            // With no purchase record, or before the store returns a local price, the string stays
            // empty and the button cannot be pressed.
            buyBtnGO.GetComponent<Button>().interactable = !string.IsNullOrEmpty(localPrice);

        }

    }

    PurchaseItemVO getPVO()
    {
        ItemVO vo = item;
        // May return null, and refreshPrice then shows an empty cash label.
        return PurchaseItemProxy.instance.getVOByItemID(vo.id, 1);
    }

    public void onClose()
    {
        GameObject.Destroy(gameObject);
        SoundManager.playSound(SoundManager.instance.btnClickSound, 0, 1, 1);
    }

    void OnDestroy()
    {
        Purchaser.instance.onInitHandler -= refreshPrice;

        buyByCoins = null;
        buyByCash = null;
    }

    public void onClickBuy()
    {
        if (item.coin > 0)
        {
            if (buyByCoins != null)
            {
                buyByCoins();
            }
        }
        else
        {
            if (buyByCash != null)
            {
                buyByCash();
            }
        }

        SoundManager.playSound(SoundManager.instance.btnClickSound, 0, 1, 1);
        // Closing after the callback has run means the callbacks are only cleared in OnDestroy
        // once they have already been used.
        onClose();
    }
}
