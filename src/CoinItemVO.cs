/// <summary>
/// Coin pack data: icon is "shop/coin/" plus id, so id 3 gives "shop/coin/3", and name localizes
/// num.
/// </summary>
public class CoinItemVO 
{
	public int id;

	public int num;

    public string icon
    {
        get
        {
            return "shop/coin/" + id;
        }
    }

    public string name
    {
        get
        {
            return LM.getText("coinsadd_", num);
        }
    }
}
