/*
 * Replay summary whose fields are all parsed from the replay file name.
 */
using System;
[Serializable]
public class ReplaySimpleData{
	public uint sec;
	public string name;
	public int time;
	public int team1;
	public int team2;
	public int ver;
	public int slot;
	public ReplaySimpleData(string name){
		this.name = name;
		string v = name.Replace(CookieForReplay.EXTENSION_STR,string.Empty);
		// Once the extension is removed, the name must split on '_' into at least seven parts;
		// part 0 is skipped, and a shorter or non-numeric name throws.
		string[] s = v.Split('_');
		ver = int.Parse(s[1]);
		sec = uint.Parse(s[2]);
		time = int.Parse(s[3]);
		team1 = int.Parse(s[4]);
		team2 = int.Parse(s[5]);
		slot = int.Parse(s[6]);
	}

	public string date{
		get{
			System.DateTime d = System.DateTime.Parse("2015-1-1");
			d = d.AddSeconds(sec);
			return d.ToString("MM/yyyy/dd HH:mm:ss") ;
		}
	}

	public bool avialiable{get{return ver == CookieForReplay.REPLAY_VER;}}
}
