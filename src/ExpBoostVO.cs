/// <summary>
/// Experience boost item with a fixed icon path, type 2, and canUseOnlyOne true. name passes the
/// boost to the localized text as a percentage, so expBoost 0.25 gives 25. clone copies id, coin,
/// totalRounds and expBoost into a new instance.
/// </summary>
public class ExpBoostVO : ItemVO
{
    public ExpBoostVO()
    {
    }

    public float expBoost;

    public override string name
    {
        get{
            return LM.getText("expBoost_", expBoost*100);
        }
    }

    public override string icon
    {
        get
        {
            return "items/expBoost";
        }
    }

    public override int type
    {
        get
        {
            return 2;
        }
    }

    public override bool canUseOnlyOne
    {
        get
        {
            return true;
        }
    }

    public override ItemVO clone()
    {
        ExpBoostVO cope = new ExpBoostVO();
        cope.id = this.id;
        cope.coin = this.coin;
        cope.totalRounds = this.totalRounds;
        cope.expBoost = this.expBoost;
        return cope;
    }
}
