/*
 * Reads experience boost offers from the conf/league/exp_boost XML into ExpBoostVO objects keyed
 * by id, building them once when instance is first read. Each entry holds a coin price, a round
 * count and a boost fraction. Lookups return the ItemVO base type, and an unknown id gives null.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using XmlParser;

public class ExpBoostConfProxy {
	static ExpBoostConfProxy _instance;

    Dictionary<int, ItemVO> _dic = new Dictionary<int, ItemVO>();

    public ExpBoostConfProxy()
	{
        _dic = new Dictionary<int, ItemVO>();

		var xmlStr = Resources.Load<TextAsset>("conf/league/exp_boost").text;
		XMLParser parser = new XMLParser();
		XMLNode node = parser.Parse(xmlStr);
		
        var list = node.GetNodeList("Items>0>item");
        for (int i = 0, n = list.Count; i < n; i++)
        {
            XMLNode item = list[i] as XMLNode;
			ExpBoostVO cnt = new ExpBoostVO();
			// If any number fails to parse, the constructor throws before _instance is assigned,
			// so the next read retries the load.
			cnt.id = int.Parse(item.GetValue("id>0>_text"));
			cnt.coin = int.Parse(item.GetValue("coin>0>_text"));
			cnt.totalRounds = int.Parse(item.GetValue("rounds>0>_text"));
            // float.Parse uses the invariant culture's decimal separator.
            cnt.expBoost = float.Parse(item.GetValue("expBoost>0>_text"), CultureInfo.InvariantCulture);
				
			_dic[cnt.id] = cnt;
		}
	}
	
	public static ExpBoostConfProxy instance{
		get{
			if(_instance == null){
				_instance = new ExpBoostConfProxy();
			}
			return _instance;
        }
	}
	
	public ItemVO getItemVOByID(int id){
		if(!_dic.ContainsKey(id)){
			return null;
		}
		return _dic[id];
	}
	public List<ItemVO> itemList
	{
	    get
	    {
	        // A new list is built on each read, so callers can change it without touching the
	        // stored table.
	        List<ItemVO> list = new List<ItemVO>();
	        foreach (var item in _dic.Values)
	        {
	            list.Add(item);
	        }

	        return list;
		}
	}
}
