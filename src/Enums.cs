/// <summary>
/// The page that takes the clicks; None while a page animates in or out.
/// </summary>
public enum eGameState
{
	None,
	Menu,
	Settings,
	Store,
	Shop,
	ModeSelection,
	Rate,
	Share,
	FreeCash,
	VehicleSelection,
	GamePlay,
	Pause,
	LevelWin,
	LevelFailed
}

public enum eMODE
{
	Levels
}

public enum eDEVICEQUALITY
{
	Low,
	Medium,
	HighEnd
}

/// <summary>
/// TransformTriggerScript.Set_State adds one to 0..2, so the order must stay.
/// </summary>
public enum eVEHICLE_STATE
{
	None = 0,
	Cars = 1,
	Truck = 2,
	Bike = 3
}

/// <summary>
/// Menu and GamePlay index SoundsHandler._BGSounds.
/// </summary>
public enum eBGSoundSource
{
	Menu = 0,
	GamePlay = 1,
	NOSound
}

public enum eEffectSoundSource
{
	Button,
	LevelFail,
	LevelFailResume,
	LevelComplete,
	ArrowHit,
	ArrowPull,
	ArrowRelease
}

public enum eADS_STATE
{
	Menu,
	GamePlay,
	LevelComplete,
	LevelFailed
}

/// <summary>
/// Every button or service call that goes through ExternalInterfaceHandler.
/// </summary>
public enum eBUTTON_CALL_STATE
{
	HideGPlus,
	ShowGPlus,
	PromoCode,
	ResumeVideoAds,
	RewardVideoAds,
	CoinVideoAds,
	CharacterUnlockVideoAds,
	ShopVideoAds,
	CoinPack1,
	CoinPack2,
	CoinPack3,
	CoinPack4,
	CoinPack5,
	CoinPack6,
	CoinPack7,
	CoinPack8,
	CoinPack9,
	CoinPack10,
	Discount,
	NoAds,
	UnlockAllLevels,
	UnlockAllUpgrades,
	UnlockAllLevelsAndUpgrades,
	MoreGames,
	FBShare,
	FBLike,
	WhatsAppShare,
	FreeCash_GPlus,
	FreeCash_FB,
	FreeCash_Insta,
	FreeCash_twitter,
	FreeCash_Youtube,
	Rate,
	Share_Normal,
	FB_Share_NEWSDK,
	Unlock_SP1,
	Unlock_SP2,
	Unlock_SP3,
	Unlock_SP4,
	Unlock_Arrow,
	Unlock_Bows,
	Unlock_BowsArrow,
	Unlock_Gloves,
	Unlock_TimeLevels,
	SignIn,
	ShowAchievement,
	ShowLeaderboard,
	SubmitScore,
	SubmitAchievement
}
