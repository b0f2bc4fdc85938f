/*
 * Persists league save slots as serialized LeagueStatusVO files under a "leaguedata" folder in
 * Unity's persistent data path, and keeps one loaded league in memory as the current one.
 * setCurrentLeauge reads a slot's file into the shared _data, which currentLeagueData exposes to
 * the rest of the game. saveCurrentLeague hands that data back to SaveLeagueThread under
 * current_league_name. The folder path is set only inside getLeagueData, so that call must come
 * before save, retrive, delete or haveDataInSlot build their paths.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

class CookieForLeague
{
    private const string lastUsedLeagueNameKey = "lastUsedLeagueName";
    public static string current_league_name = string.Empty;
    /// <summary>
    /// Slot index 0 to 2 maps by position to these file names; older saves used the PlayerPrefs
    /// keys in the next list.
    /// </summary>
    public static List<string> LEAGUE_DATA_NAMES = new List<string>(){ "NEW_LEAGUE_DATA1", "NEW_LEAGUE_DATA2", "NEW_LEAGUE_DATA3" };
    public static List<string> OLD_LEAGUE_DATA_NAMES = new List<string>() { "LEAGUE_DATA1", "LEAGUE_DATA2", "LEAGUE_DATA3" };

    private static LeagueStatusVO _data;

    private static string _folderPath;

    public static string lastUsedLeagueName { 
        get{ 
            if (PlayerPrefs.HasKey(lastUsedLeagueNameKey)) {
                return PlayerPrefs.GetString(lastUsedLeagueNameKey);
            }
            // null, not an empty string, means no league has been created yet.
            return null;
        }
        set{
            PlayerPrefs.SetString(lastUsedLeagueNameKey, value);
        }
    }

    public static LeagueStatusVO getLeagueData(string name)
    {
		if (string.IsNullOrEmpty(_folderPath)) {
			_folderPath = Application.persistentDataPath + "/leaguedata/";
		}
        byte[] b = retrive(name);
        if (b != null) {
            return SeralizeUtil.DeserializeObject(b) as LeagueStatusVO;
        }
        return null;
    }

    public static bool haveDataInSlot(int dex)
    {
        string name = getNameBySlotIndex(dex);
        byte[] b = retrive(name);
        // A slot counts as used when its file exists, whatever its contents.
        return (b) != null ? true : false;
    }

    public static void setCurrentLeauge(int slotDex)
    {
        setCurrentLeauge(getNameBySlotIndex(slotDex));
    }

    public static void setCurrentLeauge(string name)
    {
        current_league_name = name;
        _data = getLeagueData(current_league_name);
        UnityEngine.Debug.LogWarning("set current league " + current_league_name);
    }

    public static void saveCurrentLeague(bool asyc = true)
    {
        SaveLeagueThread.run(currentLeagueData, current_league_name);
    }

    public static LeagueStatusVO currentLeagueData { get { return _data; } }

    public static void clearCurrentLeagueData()
    {
        _data = null;
    }

    public static void createLeagueData(LeagueStatusVO vo, string name)
    {
        byte[] data = SeralizeUtil.SerializeObject(vo);
        save(name, data);
        // Creating a league also records it as the last one used.
        lastUsedLeagueName = name;
    }
    public static string getNameBySlotIndex(int dex)
    {
        // A dex outside 0 to 2 throws, since the list holds three names.
        return LEAGUE_DATA_NAMES[dex];
    }
    public static void save(string key, byte[] value)
    {
        if (!Directory.Exists(folderPath)) {
            Directory.CreateDirectory(folderPath);
        }
		string path = folderPath + key;
        // FileMode.Create truncates an existing file, so a save replaces the slot's previous
        // contents.
        FileStream fs = new FileStream(path, System.IO.FileMode.Create);
        fs.Write(value, 0, value.Length);
        fs.Flush();
        fs.Close();
    }

    public static byte[] retrive(string key)
    {
		string path = folderPath + key;
        if (!File.Exists(path)) {
            return null;
        }
        byte[] b = File.ReadAllBytes(path);//Reads the data
        return b;
    }

    public static string folderPath { get{ return _folderPath; }}

    public static void delete(string key, int slotID)
    {
		string path = folderPath + key;
		if (File.Exists(path)) {
			File.Delete(path);
		}
        // Deleting a slot also clears its replays and history by slot number, even if no league
        // file existed.
        CookieForReplay.deleteSlot(slotID);
        CookieForHistory.delete(slotID);
    }

    //旧的存档处理
    public static bool haveOldData
    {
        get
        {
            return PlayerPrefs.HasKey(OLD_LEAGUE_DATA_NAMES[0]) || PlayerPrefs.HasKey( OLD_LEAGUE_DATA_NAMES[1]) || PlayerPrefs.HasKey(OLD_LEAGUE_DATA_NAMES[2]);
        }
    }
}
