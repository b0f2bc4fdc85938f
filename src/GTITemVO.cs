/*
 * Shop item value whose icon path is built from its id and whose localized name shows num.
 */
using UnityEngine;
using UnityEngine.UI;

public class GTITemVO
{
	public int num;

	public int id;

	public GTITemVO()
	{
	}

    public string icon
    {
        get {
			return "shop/gt/"+ this.id;
		}
    }

    public string name
    {
        get
        {
            return LM.getText("gtadd_", new object[]{num});
        }
    }
}
