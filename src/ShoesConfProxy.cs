/*
 * Builds an in-memory table of shoe settings from the XML text asset at conf/league/shoes the
 * first time the static instance is read. The constructor walks each item under the first Items
 * node, turns its child values into a ShoesVO, and stores it by id. Lookup by id and the full list
 * both read only that table.
 */
using System.Collections.Generic;
using UnityEngine;
using XmlParser;

public class ShoesConfProxy {
    /// <summary>
    /// Created lazily by the instance getter; the constructor stays public, so calling it directly
    /// parses the asset again into a separate table.
    /// </summary>
    private static ShoesConfProxy _instance;
    private Dictionary<int, ShoesVO> _dic = new Dictionary<int, ShoesVO>();
    public ShoesConfProxy() {
        _dic = new Dictionary<int, ShoesVO>();
        string xml = Resources.Load<TextAsset>("conf/league/shoes").text;
        var xmlParser = new XMLParser();
        XMLNode xmlNode = xmlParser.Parse(xml);
        XMLNodeList nodes = xmlNode.GetNodeList("Items>0>item");
        int len = nodes.Count;
        for (int i = 0; i < len; i++) {
            XMLNode node = nodes[i] as XMLNode;
            ShoesVO vo  = new ShoesVO();
            // id, coin, rounds and the five skill flags below are mandatory: int.Parse throws on a
            // missing or non-numeric value, which aborts the whole load.
            vo.id = int.Parse(node.GetValue("id>0>_text"));
            vo.coin = int.Parse(node.GetValue("coin>0>_text"));
            vo.totalRounds = int.Parse(node.GetValue("rounds>0>_text"));
            // Flags are read as integers where only 1 means true; 0, 2 or -1 all give false.
            vo.dribble = int.Parse(node.GetValue("dribble>0>_text")) == 1 ? true : false;
            vo.drop = int.Parse(node.GetValue("drop>0>_text")) == 1 ? true : false;
            vo.power = int.Parse(node.GetValue("power>0>_text")) == 1 ? true : false;
            vo.spin = int.Parse(node.GetValue("spin>0>_text")) == 1 ? true : false;
            vo.volly = int.Parse(node.GetValue("volly>0>_text")) == 1 ? true : false;
            // Optional flags: when the element is absent, the field keeps whatever value ShoesVO
            // gave it.
            if (node.GetValue("canAim>0>_text") != null) {
                vo.canAim = int.Parse(node.GetValue("canAim>0>_text")) == 1 ? true : false;
            }
            if (node.GetValue("acceptBallFaster>0>_text") != null) {
                vo.acceptBallFaster = int.Parse(node.GetValue("acceptBallFaster>0>_text")) == 1 ? true : false;
            }
            if (node.GetValue("keeperLoseBall>0>_text") != null) {
                vo.keeperLoseBall = int.Parse(node.GetValue("keeperLoseBall>0>_text")) == 1 ? true : false;
            }
            if (node.GetValue("extraChance>0>_text") != null) {
                vo.extraChance = int.Parse(node.GetValue("extraChance>0>_text")) == 1 ? true : false;
            }
            if (node.GetValue("reactFaster>0>_text") != null) {
                vo.reactFaster = int.Parse(node.GetValue("reactFaster>0>_text")) == 1 ? true : false;
            }
            if (node.GetValue("addCoinWhenWin>0>_text") != null) {
                vo.addCoinWhenWin = int.Parse(node.GetValue("addCoinWhenWin>0>_text")) == 1 ? true : false;
            }
            if (node.GetValue("extraTeammate>0>_text") != null) {
                vo.extraTeammate = int.Parse(node.GetValue("extraTeammate>0>_text")) == 1 ? true : false;
            }
            if (node.GetValue("moveFaster>0>_text") != null) {
                vo.moveFaster = int.Parse(node.GetValue("moveFaster>0>_text")) == 1 ? true : false;
            }
            if (node.GetValue("avoidBall>0>_text") != null) {
                vo.avoidBall = int.Parse(node.GetValue("avoidBall>0>_text")) == 1 ? true : false;
            }
            if (node.GetValue("teamBoost>0>_text") != null) {
                vo.teamBoost = int.Parse(node.GetValue("teamBoost>0>_text")) == 1 ? true : false;
            }

            // Indexer assignment, so a repeated id replaces the earlier item; two items with id 3
            // leave only the later one.
            _dic[vo.id] = vo;
        }
    }
    public static ShoesConfProxy instance {
        get {
            if (_instance == null) {
                _instance = new ShoesConfProxy();
            }
            return _instance;
        }
    }
    public ShoesVO getItemVOByID(int id) {
        // Unknown ids return null instead of throwing, so callers must check the result.
        if (!_dic.ContainsKey(id))
            return null;
        return _dic[id];
    }
    /// <summary>
    /// Builds a fresh list on every read, in dictionary enumeration order; changing it does not
    /// alter the table.
    /// </summary>
    public List<ItemVO> itemList {
        get {
            List<ItemVO> list = new List<ItemVO>();
            foreach (ItemVO vo in _dic.Values) {
                list.Add(vo);
            }
            return list;
        }
    }
}
