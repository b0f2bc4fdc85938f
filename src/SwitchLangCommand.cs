/// <summary>
/// Saves the language ID to Cookie and LM, then resets the match, news and mail configs.
/// </summary>
public class SwitchLangCommand
{
	public SwitchLangCommand()
		: base()
	{
	}

	public void excute(int langID)
	{
		Cookie.langID = langID;
		LM.CURRENT_LANG = langID;
		MatchLangConfProxy.instance.setSource();
		NewsLangConfig.instance.reset();
		MailConfProxy.instance.reset();
	}
}
