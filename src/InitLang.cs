/*
 * Chooses a language on first launch, hands it to LM and then loads the start scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InitLang : MonoBehaviour
{
	public InitLang()
	{
	}

	private void Start()
	{
		if (!PlayerPrefs.HasKey("langID"))
		{
			// Without a saved choice, any Chinese system language maps to index 0 and all others
			// to 1.
			if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseTraditional)
			{
				Cookie.langID = 0;
			}
			else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
			{
				Cookie.langID = 0;
			}
			else
			{
				Cookie.langID = 1;
			}
		}
		LM.CURRENT_LANG = Cookie.langID;
		SceneManager.LoadScene("StartScene");
	}
}
