/// <summary>
/// Base shop item with a coin price, id and round count; subclasses override name, icon, type and
/// the one-only rule. A price of zero or less means cash purchase, and clone copies the three
/// fields into a plain ItemVO.
/// </summary>
public class ItemVO
{
	public const int SHOES = 1;

	public const int EXP_BOOST = 2;

	public int coin;

	public int id;

	public int totalRounds;

	public ItemVO()
	{
	}

    public virtual string name
    {
        get {
			return null;
		}
    }

    public virtual string icon
    {
        get {
			return null;
		}
    }

    public bool mustBuyByCash
    {
        get {
			return this.coin <= 0;
		}
    }
    public virtual int type
    {
        get
        {
			return 0;
        }
    }

    public virtual ItemVO clone()
	{
		return new ItemVO()
		{
			id = this.id,
			coin = this.coin,
			totalRounds = this.totalRounds
		};
	}

    public virtual bool canUseOnlyOne
    {
        get
        {
            return false;
        }
    }
}
