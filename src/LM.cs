/*
 * Static localization lookup that lazily loads strings from an XML resource for the current
 * language and fills #n# placeholders. Changing CURRENT_LANG drops the cache, so the next getText
 * rebuilds it in the new language.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XmlParser;

public class LM
{
	public static string[] LANG_ARR;

	private static Dictionary<string, LangVO> m_pDictionary;

	private static int _currentLang;

	public static int CURRENT_LANG
	{
		get
		{
			return LM._currentLang;
		}
		set
		{
			LM._currentLang = value;
			// Clearing here forces SetSource on the next lookup.
			LM.m_pDictionary = null;
		}
	}

    public static string currentLangName {
		get { return LM.getLangNameByID(LM.CURRENT_LANG); }
    }

    private static string getLangNameByID(int nID)
	{
		// Indexes LANG_ARR directly, so an id outside 0 to 2 throws.
		return LM.LANG_ARR[nID];
	}

	private static void SetSource()
	{
		LM.m_pDictionary = new Dictionary<string, LangVO>();
		string langNameByID = LM.getLangNameByID(LM.CURRENT_LANG);
		TextAsset textAsset = Resources.Load<TextAsset>("lang/lang");
		string text = textAsset.text;
		XMLParser xMLParser = new XMLParser();
		XMLNode xMLNode = xMLParser.Parse(text);
		XMLNodeList nodeList = xMLNode.GetNodeList("Langs>0>lang");
		int i = 0;
		int count = nodeList.Count;
		while (i < count)
		{
			XMLNode xMLNode2 = nodeList[i] as XMLNode;
			LangVO langVO = new LangVO();
			langVO.key = xMLNode2.GetValue("id>0>_text");
			// The language name picks the child element, e.g. id 1 reads the en element.
			langVO.str = xMLNode2.GetValue(langNameByID + ">0>_text");
			string key = langVO.key;
			// A repeated id overwrites the earlier entry.
			LM.m_pDictionary[key] = langVO;
			i++;
		}
	}

	public static string getText(string strKey)
	{
		if (LM.m_pDictionary == null)
		{
			LM.SetSource();
		}
		if (LM.m_pDictionary.ContainsKey(strKey))
		{
			return LM.m_pDictionary[strKey].str;
		}
		// Missing keys come back as UD- plus the key rather than null.
		return "UD-" + strKey;
	}

	public static string getText(string strKey, params object[] arrParam)
	{
		if (arrParam != null && arrParam.Length > 0)
		{
			string text = LM.getText(strKey);
			for (int i = 0; i < arrParam.Length; i++)
			{
				// Example: text "+#0#" with argument 5 becomes "+5".
				text = text.Replace("#" + i + "#", arrParam[i].ToString());
			}
			return text;
		}
		return LM.getText(strKey);
	}

	static LM()
	{
		LM.LANG_ARR = new string[]
        {
            "zh",
		"en",
		"cn"
        };
        LM._currentLang = 1;
	}
}
