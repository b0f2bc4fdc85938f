/*
 * Loads the coin pack table from the conf/league/coins XML the first time instance is read and
 * keeps each entry keyed by id. Callers look up one entry with getCoinVOByID, which returns null
 * for an unknown id, or take every entry through itemList.
 */
using System.Collections.Generic;
using UnityEngine;
using XmlParser;

public class CoinItemProxy {
	static CoinItemProxy _instance;

    Dictionary<int, CoinItemVO> _dic = new Dictionary<int, CoinItemVO>();

    public CoinItemProxy()
	{
        _dic = new Dictionary<int, CoinItemVO>();

		var xmlStr = Resources.Load<TextAsset>("conf/league/coins").text;
		XMLParser parser = new XMLParser();
		XMLNode node = parser.Parse(xmlStr);
		
        var list = node.GetNodeList("Items>0>item");
        for (int i = 0, n = list.Count; i < n; i++)
        {
            XMLNode item = list[i] as XMLNode;
			CoinItemVO cnt = new CoinItemVO();
			// A non-numeric value makes int.Parse throw, so _instance stays null and the next read
			// of instance tries the load again.
			cnt.id = int.Parse(item.GetValue("id>0>_text"));
			cnt.num = int.Parse(item.GetValue("num>0>_text"));

			// Assigning through the indexer means a repeated id keeps the later item instead of
			// throwing.
			_dic[cnt.id] = cnt;
		}
	}
	
	public static CoinItemProxy instance{
		get{
			if(_instance == null)
            {
				_instance = new CoinItemProxy();
			}
			return _instance;
		}
	}
	
	public CoinItemVO getCoinVOByID(int id)
    {
		if(!_dic.ContainsKey(id))
        {
			return null;
		}
		return _dic[id];
	}

    public List<CoinItemVO> itemList
    {
        get
        {
            List<CoinItemVO> list = new List<CoinItemVO>();
            foreach (var item in _dic.Values)
            {
                list.Add(item);
            }

            return list;
        }
    }
}
