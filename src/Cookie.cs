/*
 * Static wrappers over PlayerPrefs for saved progress and settings: star counts per page with the
 * unlock rule built on them, flags kept as non-empty strings, and the chosen kit and language ids
 * with their defaults when unset.
 */
using UnityEngine;

public class Cookie {

	/// <summary>
	/// Keeps the best result: a lower or equal star count never overwrites the stored one.
	/// </summary>
	public static void setPageStar(int page,int star){
		if(star>getPageStar(page)){
			PlayerPrefs.SetInt("pageStar"+page,star);
		}
	}

	public static int getPageStar(int page){
		if(PlayerPrefs.HasKey("pageStar"+page)){
			return PlayerPrefs.GetInt("pageStar"+page);
		}else{
			return 0;
		}
	}

	/// <summary>
	/// Page 1 is always open; page n opens once page n-1 has at least one star.
	/// </summary>
	public static bool unlocked(int page){

		if(page==1){
			return true;
		}

		return getPageStar (page-1)>0;
	}



	/// <summary>
	/// Like the two flags below, set stores the marker whatever value is assigned, so the flag can
	/// be turned on here but never off.
	/// </summary>
	public static bool isReviewd{
		get{
			return string.IsNullOrEmpty(PlayerPrefs.GetString("PREVIEW"))?false:true;
		}
		set{
			PlayerPrefs.SetString("PREVIEW","true");
		}
	}

	public static bool choosedCloth{
		get{
				return string.IsNullOrEmpty(PlayerPrefs.GetString("choosedCloth"))?false:true;
		}
		set{
				PlayerPrefs.SetString("choosedCloth","true");
		}
	}


	public static bool submitScoreHint{
		get{
				return string.IsNullOrEmpty(PlayerPrefs.GetString("submitScoreHint"))?false:true;
		}
		set{
				PlayerPrefs.SetString("submitScoreHint","true");
		}
	}

	/// <summary>
	/// Reads kit 1 until a value is saved; enemyCloth likewise reads kit 2.
	/// </summary>
	public static int friendCloth{
		get{
			if(!PlayerPrefs.HasKey("friendCloth")){
				return 1;
			}
			return PlayerPrefs.GetInt("friendCloth");
		}
		set{
			PlayerPrefs.SetInt("friendCloth",value);
		}
	}

	public static int enemyCloth{
		get{
			if(!PlayerPrefs.HasKey("enemyCloth")){
				return 2;
			}
			return PlayerPrefs.GetInt("enemyCloth");
		}
		set{
			PlayerPrefs.SetInt("enemyCloth",value);
		}
	}

	public static int langID{
		get{
			// An unset language reads as 0, the PlayerPrefs default.
			return PlayerPrefs.GetInt("langID");
		}
		set{
			
			PlayerPrefs.SetInt("langID",value);
		}
	}

	public static bool isGPConnectedBefore{
		get{
			if(PlayerPrefs.HasKey("isGPConnectedBefore")){
				return true;
			}else{
				return false;
			}
		}
		set{
			PlayerPrefs.SetString("isGPConnectedBefore","true");
		}
	}

}
