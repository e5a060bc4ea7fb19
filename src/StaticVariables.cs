using UnityEngine;


/// <summary>
/// This is the main variable tracking class of the game.
/// It keeps the track of all the editable things, it uses the Player Prefs to save all the static things.
/// </summary>
public static class StaticVariables {

	/// <summary>
	/// This enum takes care of all the game object active state.
	/// Use it as you need. It will take care for opneing and closing of Popup anim.
	/// </summary>
	public static eGameState mGameState = eGameState.None;

	/// <summary>
	/// Use this to handle the game mode. SC will handle it all for you, just need to use it as below
	/// 
	/// 1. Check the Mode "StaticVariables.mMode == eMODE.Levels"
	/// 2. change the mode
	/// 3. Use Below Line before loading Game
	/// StaticVariables.mMode = eMODE.Levels ;
	/// </summary>
	public static eMODE mMode = eMODE.Levels;

	public static bool isTutorialMode = false;
	public static string str_InstructionPage = "Ins_Game";
	public static int iSelectedMode = 1;	//1. Levels 2.Vehicles 3.Movement
	public static int iTotalCoins {
		// Each of these properties reads or writes player preferences on every access, so it does
		// no caching.
		get{ return PlayerPrefs.GetInt(str_TotalCoins, 0);}
		set{PlayerPrefs.SetInt(str_TotalCoins,value);}
	}
	public static int iTotalAttempt {
		get{ return PlayerPrefs.GetInt("Attempts", 0);}
		set{PlayerPrefs.SetInt("Attempts",value);}
	}

	/// <summary>
	/// iUnlockLevels is primary keyword which will let the player move forward.
	/// It is saved in PlayerPrefs and defaults to 1.
	/// </summary>
	public static int iUnlockLevels {
		// A fresh install starts with one unlocked level and the first level selected.
		get{ return PlayerPrefs.GetInt(str_UnlockedLevels, 1);}
		set{PlayerPrefs.SetInt(str_UnlockedLevels,value);}
	}
	public static string strUnlockedVehicles {
		// Each character is one vehicle's flag; the default of 15 characters unlocks only the
		// first.
		get{ return PlayerPrefs.GetString("strUnlockedVehicles", "100000000000000");}
		set{PlayerPrefs.SetString("strUnlockedVehicles",value);}
	}
	public static string str_SceneToLoad="MenuScene";
	public static string str_LoadedSceneToLoad="MenuScene";
	private static string str_TotalCoins = "_TotalCoins";
	private static string str_UnlockedLevels = "_UnlockedLevel";
	private static string str_SelectedLevel = "SC_CurrentSelectedLevel";
	public static string PlayedCount = "PlayedCount";
	/// <summary>
	/// Used to keep track of current selected level, It is saved in PlayerPrefs.
	/// </summary>
	/// <value>The current level.</value>
	public static int iCurrentLevel {
		get{ return PlayerPrefs.GetInt(str_SelectedLevel, 1);}
		set{PlayerPrefs.SetInt(str_SelectedLevel,value);}
	}

	/// <summary>
	/// The total number of levels in the game.
	/// </summary>
	/// <value>The total levels.</value>
	public static int iTotalLevels = 10;
	/// <summary>
	/// These hold all 15 and the first 6 vehicle flags set.
	/// </summary>
	public static string strUnlockedVehiclesRef = "111111111111111";
	public static string strUnlocked6Vehicles = "111111";

	#region SoundOptions
	/// <summary>
	/// Sound Options
	/// </summary>
	private static string str_SoundStatus = "SC_Sound";
	public static int iSoundStatus {
		// A missing key defaults to 1, so sound is on at first launch.
		get{ return PlayerPrefs.GetInt(str_SoundStatus, 1);}
		set{PlayerPrefs.SetInt(str_SoundStatus,value);}
	}

	#endregion
	public static eDEVICEQUALITY mDeviceQuality = eDEVICEQUALITY.Low;
	public static bool isShowLevelsPage = false;

	/// <summary>
	/// These are the coin amounts shown on the six shop packs.
	/// </summary>
	public static int _WatchVideoShop = 1000;
    public static int _ShopCoin1 = 3500;
	public static int _ShopCoin2 = 8500;
	public static int _ShopCoin3 = 18000;
	public static int _ShopCoin4 = 35500;
	public static int _ShopCoin5 = 65500;


	/// <summary>
	/// Index 0 costs nothing.
	/// </summary>
	public static int[] _BuyCost = { 0, 1000, 2500, 4500, 12500, 18500, 25500, 15500, 18500, 22500, 25500, 28500, 31500, 34500, 37500, 40500, 43500, 46500, 49500, 52500 };

    /// <summary>
    /// Index 0 needs no videos.
    /// </summary>
    public static int[] _VideoCount = { 0, 2, 10, 10, 2, 2, 2, 2 ,2 ,2 ,2, 2, 2 ,2 ,2, 2 };
    
}
