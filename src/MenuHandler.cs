/*
 * Drives the main-menu scene: it opens and closes the menu's pop-up pages, routes every UI button
 * click, applies purchase results and fades a full-screen overlay. Each click goes to
 * OnButtonClick, which acts according to the shared StaticVariables.mGameState, so the same button
 * name can mean different things on different pages. Page changes set that state to None, which
 * makes the switch ignore clicks, and then start paired Close/Show coroutines with staggered
 * delays. Each Show coroutine hands the page's state to its PopUpAnimationHandler entry animation.
 * Purchases return through the OnInAppReturn callback, which updates StaticVariables and hides
 * store buttons that are no longer needed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;

public class MenuHandler : MonoBehaviour
{
	/// <summary>
	/// Static handle to the live menu. Awake and OnEnable set it and OnDisable clears it, so it is
	/// null while the menu object is disabled.
	/// </summary>
	public static MenuHandler Instance;
	public Dropdown _langSelec;

	public GameObject spr_SignIn;
	public GameObject spr_SignOut;

	public GameObject txt_SoundOn;
	public GameObject txt_SoundOff;


	// STORE BUTTONS....
	[Header("STORE BUTTONS:")]
	public GameObject btn_UnlockVehicles_Store;	
	/// <summary>
	/// No code in this class reads this reference; only btn_UnlockVehicles_Store is hidden when
	/// vehicles are unlocked.
	/// </summary>
	public GameObject btn_UnlockVehicles;	
	public GameObject btn_UnlockAll;		
	public GameObject btn_NoAds;				

	/// <summary>
	/// The page that opened the coin shop. Only the shop's Back branch reads it. Settings and Store
	/// also store Menu here, but their own Back buttons always return to the menu.
	/// </summary>
	eGameState mPrevState;
	// PAGES....
	[Header("PAGES :")]
	public GameObject obj_Menu;
	public GameObject obj_Settings;
	public GameObject obj_Store;
	public GameObject obj_Shop;
	public GameObject obj_DailyBonus;
	public GameObject obj_LevelSelect;
	public GameObject obj_FreeCash;
	public GameObject obj_Discount;
	public GameObject obj_Rate1;
	public GameObject obj_Rate2;
	public GameObject obj_Modes;

	// SOCIAL BUTTONS ...
	[Header("SOCIAL BUTTONS:")]
	public GameObject btn_Rate;

	// LEVEL SELECTION....
	public GameObject obj_PlusButton;
	public SwipeControl _ctrl;
	public GameObject obj_PlayBtn;
	int currentVal =-1;

	// SPECIAL OFFER ...
	[Header("DISCOUNT:")]
	public Text txt_DiscountDes;
	public Text txt_DiscountOldCost;
	public Text txt_DiscountNewCost;

	// FADE....
	[Header("FADE ::")]
	public Image _img;
	/// <summary>
	/// Current overlay alpha. It starts at 1, meaning fully covered, so the FadeOut in Awake
	/// uncovers the scene from opaque. Each tween starts from this value, so a fade that interrupts
	/// another carries on from the alpha already reached.
	/// </summary>
	float alphaVal = 1;


	// INITIALIZATIONS...
	void Awake()
	{
		// Setting the state to None makes OnButtonClick ignore every click until a page's entry
		// animation hands a real state back.
		Instance = this;
		StaticVariables.mGameState = eGameState.None;
		FadeOut ();
	}

	void OnEnable()
	{
		if (Instance == null) Instance = this;
		// The stored sound flag is used directly as the global volume, so 1 plays at full volume
		// and 0 mutes.
		AudioListener.volume = StaticVariables.iSoundStatus;
	}

	void OnDisable()
	{
		// Clears the static handle whenever any instance exists, so callers using Instance must
		// null-check it after the menu is disabled.
		if (Instance) Instance = null;
	}
	// Use this for initialization
	void Start ()
	{
		// Reports the menu visit to the external ad layer, together with the stored attempt count.
		ExternalInterfaceHandler.Instance.OnAdsRelatedCalls (eADS_STATE.Menu,StaticVariables.iTotalAttempt);
		// Invoke finds the method by its name string, so renaming CheckSignInState silently breaks
		// this call. The 0.5 s delay gives the external sign-in status time to be read after the
		// scene starts.
		Invoke ("CheckSignInState", 0.5f);
		SetUnlockButtonVisibility ();
		SetSocialButtonVisibility ();
		checkForSoundButtons ();
		StartCoroutine (ShowMenuPage ());
		// The discount pop-up opens straight away, on top of the menu page that ShowMenuPage is
		// bringing in.
		if (ExternalInterfaceHandler.Instance.getSocialButtonStatus (eBUTTON_CALL_STATE.Discount))
			StartCoroutine (ShowDiscountPage ());
		if(SoundsHandler.Instance) SoundsHandler.Instance.OnChangeBGSound (eBGSoundSource.Menu);
	}

	// Button Click Events....

	public void OnLangchange(Dropdown val){
		LanguageHandler.ChangeLanguage (val.value);
	}

	/// <summary>
	/// Entry point for every menu button; the UI passes the button's name. The click sound plays
	/// before any check, so it also plays while the state is None and the click is otherwise
	/// ignored. Names that are not listed for the current state, and the None state itself, fall
	/// through with no effect.
	/// </summary>
	public void OnButtonClick(string _btnName){
		print ("STATE : " + StaticVariables.mGameState +" :: "+ _btnName);
		if(SoundsHandler.Instance) SoundsHandler.Instance.OnPlayEffect (eEffectSoundSource.Button);
		switch (StaticVariables.mGameState)
		{
		// The daily-bonus and discount pop-ups open with the Menu state, so their buttons
		// (DailyBonusClose, DiscountCancel, Discount) are handled here beside the main menu
		// buttons.
		case eGameState.Menu:
			
			if (_btnName == "Play") {
				StaticVariables.mGameState = eGameState.None;
				// The menu exit starts at 0.51 s and the next page's entry at 0.55 s, so the new
				// page appears 0.04 s after the old one begins to leave. Every forward move from
				// the menu uses this same pattern.
				StartCoroutine (CloseMenuPage (0.51f));
				StartCoroutine (ShowModesPage (0.55f));
			}
			else if(_btnName == "SignIn")
			{
				ExternalInterfaceHandler.Instance.OnPGSRelatedCalls (eBUTTON_CALL_STATE.SignIn, 0);
			}
			else if(_btnName == "LB")
			{
				ExternalInterfaceHandler.Instance.OnPGSRelatedCalls (eBUTTON_CALL_STATE.ShowLeaderboard, 0);
			}
			else if(_btnName == "Ach")
			{
				ExternalInterfaceHandler.Instance.OnPGSRelatedCalls (eBUTTON_CALL_STATE.ShowAchievement, 0);
			}
			else if(_btnName == "Settings")
			{
				mPrevState = eGameState.Menu;
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseMenuPage (0.51f));
				StartCoroutine (ShowSettingsPage (0.55f));
			}
			else if (_btnName == "Store") {
				mPrevState = eGameState.Menu;
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseMenuPage (0.51f));
				StartCoroutine (ShowStorePage (0.55f));
			}
			else if (_btnName == "CoinShop") {
				mPrevState = eGameState.Menu;
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseMenuPage (0.51f));
				StartCoroutine (ShowShopPage (0.55f));
			}
			else if(_btnName == "Free500")
			{
				// Passing a null callback means no coin reward is applied in this class when the
				// video finishes. The same call appears under every state that offers Free500.
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinVideoAds,null);
			}
			else if(_btnName == "MoreGames")
			{
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.MoreGames);
			}
			else if(_btnName == "Rate")
			{
				// The rate pop-up opens over the menu without closing it, which is why RateNo and
				// RateLater can return directly to the Menu state.
				StartCoroutine (ShowRate1Page ());
			}
			else if(_btnName == "DailyBonusClose")
			{
				StartCoroutine (CloseDailyBonusPage (0.25f));
			}
			else if(_btnName == "DiscountCancel")
			{
				StartCoroutine (CloseDiscountPage (0.25f));
			}
			else if(_btnName == "Discount")
			{
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.Discount,OnInAppReturn);
			}
			break;
		case eGameState.Shop:

			if (_btnName == "Buy1") {
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinPack1,OnInAppReturn);
			}
			else if (_btnName == "Buy2") {
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinPack2,OnInAppReturn);
			}
			else if (_btnName == "Buy3") {
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinPack3,OnInAppReturn);
			}
			else if (_btnName == "Buy4") {
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinPack4,OnInAppReturn);
			}
			else if(_btnName == "Buy5")
			{
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinPack5,OnInAppReturn);
			}
			else if(_btnName == "FreeVideo")
			{
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.ShopVideoAds,OnInAppReturn);
			}
			else if(_btnName == "Free500")
			{
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinVideoAds,null);
			}
			else if(_btnName == "MoreGames")
			{
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.MoreGames);
			}
			else if(_btnName == "Back")
			{
				// Back from the shop closes it after 0.05 s and reopens whichever page mPrevState
				// names. If mPrevState holds any other value, no page is reopened and the state
				// stays None.
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseShopPage (0.05f));
				if (mPrevState == eGameState.Menu) {
					// The return page starts at 0.02 s, before the shop's exit begins at 0.05 s,
					// so on Back the two animations overlap the other way round from forward
					// moves.
					StartCoroutine (ShowMenuPage (0.02f));
				} else if (mPrevState == eGameState.ModeSelection) {
					StartCoroutine (ShowModesPage (0.03f));
				} else if (mPrevState == eGameState.Settings) {
					StartCoroutine (ShowSettingsPage (0.03f));
				} else if (mPrevState == eGameState.Store) {
					StartCoroutine (ShowStorePage (0.03f));
				}
			}
			break;
		case eGameState.Store:

			if (_btnName == "Levels") {
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.UnlockAllLevels,OnInAppReturn);
			}
			else if (_btnName == "Vehicles") {
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.UnlockAllUpgrades,OnInAppReturn);
			}
			else if (_btnName == "All") {
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades,OnInAppReturn);
			}
			else if (_btnName == "NoAds") {
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.NoAds,OnInAppReturn);
			}
			else if(_btnName == "Free500")
			{
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinVideoAds,null);
			}
			else if(_btnName == "MoreGames")
			{
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.MoreGames);
			}
			else if(_btnName == "Back")
			{
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseStorePage (0.05f));
				StartCoroutine (ShowMenuPage (0.02f));
			}
			else if (_btnName == "CoinShop") {
				// Recording Store here lets the shop's Back button bring the store page back
				// instead of the menu.
				mPrevState = eGameState.Store;
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseStorePage (0.05f));
				StartCoroutine (ShowShopPage (0.03f));
			}
			break;
		case eGameState.Rate:

			if (_btnName == "RateYes"){
				// The state stays None while Rate1 leaves and Rate2 arrives 0.1 s later; Rate2's
				// entry animation is then given the Rate state.
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseRate1Page ());
				StartCoroutine (ShowRate2Page (0.1f));
			}
			else if (_btnName == "RateNo"){
				StaticVariables.mGameState = eGameState.Menu;
				StartCoroutine (CloseRate1Page ());
			}
			else if (_btnName == "RateNow"){
				// The state returns to Menu at once, while the Rate2 page takes another 0.5 s to
				// start closing.
				StaticVariables.mGameState = eGameState.Menu;
				StartCoroutine (CloseRate2Page (0.5f));
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.Rate);
			}
			else if (_btnName == "RateLater"){
				StaticVariables.mGameState = eGameState.Menu;
				StartCoroutine (CloseRate2Page ());
			}
			break;
		case eGameState.Settings:

			if(_btnName == "Free500")
			{
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinVideoAds,null);
			}
			else if(_btnName == "MoreGames")
			{
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.MoreGames);
			}
			else if(_btnName == "Back")
			{
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseSettingsPage (0.05f));
				StartCoroutine (ShowMenuPage (0.02f));
			}
			else if (_btnName == "CoinShop") {
				mPrevState = eGameState.Settings;
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseSettingsPage (0.05f));
				StartCoroutine (ShowShopPage (0.03f));
			}
			else if (_btnName == "Promo") {
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.PromoCode);
			}
			else if(_btnName == "Sounds")
			{
				SoundsHandler.Instance.ChangeSoundState ();
				// The label refresh waits 0.1 s so it reads iSoundStatus after ChangeSoundState
				// has toggled it. Invoke locates checkForSoundButtons by name.
				Invoke ("checkForSoundButtons", 0.1f);
			}
			break;
		case eGameState.ModeSelection:
			if(_btnName == "Free500")
			{
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinVideoAds,null);
			}
			else if(_btnName == "MoreGames")
			{
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.MoreGames);
			}
			else if (_btnName == "Back"){
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseModesPage (0.05f));
				StartCoroutine (ShowMenuPage (0.02f));
			}
			else if (_btnName == "CoinShop") {
				mPrevState = eGameState.ModeSelection;
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseModesPage (0.05f));
				StartCoroutine (ShowShopPage (0.03f));
			}
			else if(_btnName == "Easy")
			{  
				// The three difficulty buttons differ only in the mode number they store: Easy is
				// 1, Medium 2 and Hard 3.
				StaticVariables.iSelectedMode = 1;
				StaticVariables.mGameState = eGameState.None;
				// FadeIn covers the screen in 0.25 s, and the scene load is invoked at 0.5 s, so
				// the overlay is already opaque when the scene changes.
				FadeIn();
				Invoke ("FreeRoamPlay",0.5f);
			}
			else if(_btnName == "Medium")
			{
				StaticVariables.iSelectedMode = 2;
				StaticVariables.mGameState = eGameState.None;
				FadeIn();
				Invoke ("FreeRoamPlay",0.5f);
			}
			else if(_btnName== "Hard")
			{
				StaticVariables.iSelectedMode = 3;
				StaticVariables.mGameState = eGameState.None;
				FadeIn();
				Invoke ("FreeRoamPlay",0.5f);
			}
			break;
		}
	}
	/// <summary>
	/// Records the mode and the gameplay scene name in StaticVariables, then loads the intermediate
	/// LoadingScene, which is left to read str_SceneToLoad.
	/// </summary>
	void FreeRoamPlay(){
		StaticVariables.mMode = eMODE.Levels;
		StaticVariables.str_SceneToLoad = "GamePlay";
		SceneManager.LoadScene ("LoadingScene");
	}

	void LevelsPlay(){
		StaticVariables.mMode = eMODE.Levels;
		StaticVariables.str_SceneToLoad = "GamePlay";
		SceneManager.LoadScene ("LoadingScene");
	}


	// Sound Handler....

	private void checkForSoundButtons()
	{
		// Only the value 1 shows the On label; any other value, including 0, shows the Off label.
		if (StaticVariables.iSoundStatus == 1) {
			txt_SoundOff.SetActive (false);
			txt_SoundOn.SetActive (true);
		}
		else {
			txt_SoundOn.SetActive (false);
			txt_SoundOff.SetActive (true);
		}
	}

	// LEADER BOARD & ACHIVEMENT HANDLER.....

	public void OnSignedInResponse()
	{
		spr_SignIn.SetActive(false);
		spr_SignOut.SetActive(true);
	}

	public void OnSignedOutResponse()
	{
		spr_SignIn.SetActive(true);
		spr_SignOut.SetActive(false);
	}

	/// <summary>
	/// Chooses which sign-in sprite to show from the external social status. The external layer can
	/// also call the two public response methods directly when sign-in changes later.
	/// </summary>
	private void CheckSignInState()
	{
		if (ExternalInterfaceHandler.Instance.getSocialButtonStatus (eBUTTON_CALL_STATE.SignIn)) {
			OnSignedInResponse ();
		} else {
			OnSignedOutResponse ();
		}
	}

	// IN-APP RESPONSE HANDLER ...

	public void OnInAppReturn(eBUTTON_CALL_STATE mState)
	{
		// Callback given to the external purchase calls, which receives the item that completed.
		// Coin packs add their configured amount to iTotalCoins; for example, if _ShopCoin2 is
		// 500, a completed CoinPack2 raises 1200 coins to 1700 and shows a toast. Unlock results
		// copy the reference value into the unlock state and then refresh the store buttons.
		// States not listed here are ignored.
		switch (mState)
		{
		case eBUTTON_CALL_STATE.CoinPack1:
			
			StaticVariables.iTotalCoins += StaticVariables._ShopCoin1;
			ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations ! " + StaticVariables._ShopCoin1 + " Coins Added Successfully..!!");
			break;

		case eBUTTON_CALL_STATE.CoinPack2:

			StaticVariables.iTotalCoins += StaticVariables._ShopCoin2;
			ExternalInterfaceHandler.Instance.ShowToastMsg ("Congratulations ! " + StaticVariables._ShopCoin2 + " Coins Added Successfully..!!");
			break;

		case eBUTTON_CALL_STATE.CoinPack3:

			StaticVariables.iTotalCoins += StaticVariables._ShopCoin3;
			ExternalInterfaceHandler.Instance.ShowToastMsg ("Congratulations ! " + StaticVariables._ShopCoin3 + " Coins Added Successfully..!!");
			break;

		case eBUTTON_CALL_STATE.CoinPack4:

			StaticVariables.iTotalCoins += StaticVariables._ShopCoin4;
			ExternalInterfaceHandler.Instance.ShowToastMsg ("Congratulations ! " + StaticVariables._ShopCoin4 + " Coins Added Successfully..!!");
			break;

		case eBUTTON_CALL_STATE.CoinPack5:

			StaticVariables.iTotalCoins += StaticVariables._ShopCoin5;
			ExternalInterfaceHandler.Instance.ShowToastMsg ("Congratulations ! " + StaticVariables._ShopCoin5 + " Coins Added Successfully..!!");
			break;

		case eBUTTON_CALL_STATE.ShopVideoAds:

			StaticVariables.iTotalCoins += StaticVariables._WatchVideoShop;
			ExternalInterfaceHandler.Instance.ShowToastMsg ("Congratulations ! " + StaticVariables._WatchVideoShop + " Coins Added Successfully..!!");
			break;

		// A completed discount purchase grants the same unlock as UnlockAllUpgrades: every
		// vehicle.
		case eBUTTON_CALL_STATE.Discount:
			
			ExternalInterfaceHandler.Instance.ShowToastMsg ("Congratulations !  All Vehicels Unlocked Successfully..!!");
			// Copying the reference string makes the equality test in SetUnlockButtonVisibility
			// succeed, and that test is what counts vehicles as fully unlocked.
			StaticVariables.strUnlockedVehicles = StaticVariables.strUnlockedVehiclesRef;
			SetUnlockButtonVisibility();
			break;


        case eBUTTON_CALL_STATE.NoAds:

            // No flag is set here. The refresh that follows hides the button only if AdsManager
            // reports the no-ads purchase.
            ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !  Ads Removed Successfully..!!");
            SetUnlockButtonVisibility();
            break;

		case eBUTTON_CALL_STATE.UnlockAllUpgrades:

			StaticVariables.strUnlockedVehicles = StaticVariables.strUnlockedVehiclesRef;
			ExternalInterfaceHandler.Instance.ShowToastMsg ("Congratulations !  All Vehicels Unlocked Successfully..!!");
			SetUnlockButtonVisibility();
			break;

		case eBUTTON_CALL_STATE.UnlockAllLevels:

			StaticVariables.iUnlockLevels = StaticVariables.iTotalLevels;
			ExternalInterfaceHandler.Instance.ShowToastMsg ("Congratulations !  All Levels Unlocked Successfully..!!");
			SetUnlockButtonVisibility();
			break;

		case eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades:

			StaticVariables.iUnlockLevels = StaticVariables.iTotalLevels;
			StaticVariables.strUnlockedVehicles = StaticVariables.strUnlockedVehiclesRef;
			ExternalInterfaceHandler.Instance.ShowToastMsg ("Congratulations ! All Levels & Vehicels Unlocked Successfully..!!");
			SetUnlockButtonVisibility();
			break;
		}
	}

	/// <summary>
	/// Only hides buttons and never shows them again, so running it again after a purchase is safe
	/// and does not restore buttons. Vehicles count as unlocked when the unlock string equals its
	/// reference copy, and levels when iUnlockLevels reaches iTotalLevels exactly. For example,
	/// with all vehicles unlocked and 10 of 20 levels, only the store's vehicle button hides, and
	/// UnlockAll stays until both conditions hold.
	/// </summary>
	private void SetUnlockButtonVisibility()
	{
		bool a_State = false;
		bool v_State = false;
		if(StaticVariables.strUnlockedVehicles == StaticVariables.strUnlockedVehiclesRef){
			v_State = true;
		}
		if(StaticVariables.iUnlockLevels == StaticVariables.iTotalLevels){
			a_State = true;
		}
        if (AdsManager.Instance.isPurchasedNoads())
        {
            btn_NoAds.SetActive(false);
        }
		if (v_State) {
			btn_UnlockVehicles_Store.SetActive (false);
		}
		if (a_State && v_State) {
			btn_UnlockAll.SetActive (false);
		}
	}

	private void SetSocialButtonVisibility()
	{
		// The Rate button hides once the external status for Rate returns true; CloseRate2Page
		// runs this again after the rating prompt closes.
		if (ExternalInterfaceHandler.Instance.getSocialButtonStatus (eBUTTON_CALL_STATE.Rate)){
			btn_Rate.SetActive (false);
		}
	}
		
	/// <summary>
	/// Also switches the click animation on the plus button's parent, so the parent must carry a
	/// ButtonClickAnimation. The shop and free-cash pages turn it off and the other pages turn it
	/// on.
	/// </summary>
	private void SetPlusButtonState(bool Visibility)
	{
		obj_PlusButton.SetActive (Visibility);
		obj_PlusButton.transform.parent.GetComponent<ButtonClickAnimation> ().enabled = Visibility;
	}
		
	/// <summary>
	/// Runs every time the menu is shown, including returns from Settings, Store, Modes and the
	/// shop. One second after the entry animation starts, it opens the daily bonus if one is
	/// available and its claimed state is still 0, so an unclaimed bonus pops up again on each
	/// return.
	/// </summary>
	IEnumerator ShowMenuPage(float delay = 0)
	{
		yield return new WaitForSeconds (delay);
		// The state is cleared again here because the entry animation, not this class, supplies
		// the Menu state that re-enables the menu's buttons.
		StaticVariables.mGameState = eGameState.None;
		SetPlusButtonState (true);
		obj_Menu.SetActive (true);
		StartCoroutine (obj_Menu.GetComponent<PopUpAnimationHandler> ().EntryAnimation (eGameState.Menu));
		SetSocialButtonVisibility ();

		yield return new WaitForSeconds (1f);
		if(DailyBonusScript.isDailyBonusAvaliable && DailyBonusScript.i_DailyBonusClaimedState ==0)
		StartCoroutine (ShowDailyBonusPage ());
	}

	/// <summary>
	/// The exit animation runs on the page's own PopUpAnimationHandler; no code in this class
	/// deactivates the page object.
	/// </summary>
	IEnumerator CloseMenuPage(float delay = 0)
	{
		yield return new WaitForSeconds (delay);
		StartCoroutine (obj_Menu.GetComponent<PopUpAnimationHandler> ().ExitAnimation ());
	}

	// MODE PAGE...	
	IEnumerator ShowModesPage(float delay = 0)
	{
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGameState.None;
		SetPlusButtonState (true);
		obj_Modes.SetActive (true);
		StartCoroutine (obj_Modes.GetComponent<PopUpAnimationHandler> ().EntryAnimation (eGameState.ModeSelection));
	}
	IEnumerator CloseModesPage(float delay = 0)
	{
		yield return new WaitForSeconds (delay);
		StartCoroutine (obj_Modes.GetComponent<PopUpAnimationHandler> ().ExitAnimation ());
	}
	// LEVEL PAGE.......

	void UpdateLevelDetails()
	{
		if (currentVal == _ctrl.currentValue)
			return;

		currentVal = _ctrl.currentValue;

		StaticVariables.iCurrentLevel = currentVal + 1;
		if (StaticVariables.iCurrentLevel <= StaticVariables.iUnlockLevels) {
			obj_PlayBtn.GetComponent<Image> ().color = Color.green;
			obj_PlayBtn.GetComponent<Button> ().enabled = true;
			obj_PlayBtn.GetComponent<Button> ().interactable = true;
			obj_PlayBtn.GetComponent<Image> ().raycastTarget = true;
			obj_PlayBtn.GetComponent<ButtonClickAnimation> ().enabled = true;
		} else {
			obj_PlayBtn.GetComponent<Image> ().color = Color.white * 0.5f;	
			obj_PlayBtn.GetComponent<Button> ().enabled = false;
			obj_PlayBtn.GetComponent<Button> ().interactable = false;
			obj_PlayBtn.GetComponent<Image> ().raycastTarget = false;
			obj_PlayBtn.GetComponent<ButtonClickAnimation> ().enabled = false;
		}
	}

	IEnumerator ShowShopPage(float delay = 0)
	{
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGameState.None;
		SetPlusButtonState (false);
		obj_Shop.SetActive (true);
		StartCoroutine (obj_Shop.GetComponent<PopUpAnimationHandler> ().EntryAnimation (eGameState.Shop));
	}

	IEnumerator CloseShopPage(float delay = 0)
	{
		yield return new WaitForSeconds (delay);
		StartCoroutine (obj_Shop.GetComponent<PopUpAnimationHandler> ().ExitAnimation ());
	}

	IEnumerator ShowStorePage(float delay = 0)
	{
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGameState.None;
		SetPlusButtonState (true);
		obj_Store.SetActive (true);
		StartCoroutine (obj_Store.GetComponent<PopUpAnimationHandler> ().EntryAnimation (eGameState.Store));
	}

	IEnumerator CloseStorePage(float delay = 0)
	{
		yield return new WaitForSeconds (delay);
		StartCoroutine (obj_Store.GetComponent<PopUpAnimationHandler> ().ExitAnimation ());
	}

	IEnumerator ShowDailyBonusPage(float delay = 0)
	{
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGameState.None;
		obj_DailyBonus.SetActive (true);
		// The bonus pop-up uses the Menu state, so its close button is handled in the Menu branch
		// of OnButtonClick.
		StartCoroutine (obj_DailyBonus.GetComponent<PopUpAnimationHandler> ().EntryAnimation (eGameState.Menu));
	}

	IEnumerator CloseDailyBonusPage(float delay = 0.1f)
	{
		yield return new WaitForSeconds (delay);
		StartCoroutine (obj_DailyBonus.GetComponent<PopUpAnimationHandler> ().ExitAnimation ());
	}

	IEnumerator ShowFreeCashPage(float delay = 0)
	{
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGameState.None;
		SetPlusButtonState (false);
		obj_FreeCash.SetActive (true);
		StartCoroutine (obj_FreeCash.GetComponent<PopUpAnimationHandler> ().EntryAnimation (eGameState.FreeCash));
	}

	IEnumerator CloseFreeCashPage(float delay = 0)
	{
		yield return new WaitForSeconds (delay);
		StartCoroutine (obj_FreeCash.GetComponent<PopUpAnimationHandler> ().ExitAnimation ());
	}

	IEnumerator ShowSettingsPage(float delay = 0)
	{
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGameState.None;
		SetPlusButtonState (true);
		obj_Settings.SetActive (true);
		StartCoroutine (obj_Settings.GetComponent<PopUpAnimationHandler> ().EntryAnimation (eGameState.Settings));
	}

	IEnumerator CloseSettingsPage(float delay = 0)
	{
		yield return new WaitForSeconds (delay);
		StartCoroutine (obj_Settings.GetComponent<PopUpAnimationHandler> ().ExitAnimation ());
	}

	IEnumerator ShowDiscountPage(float delay = 0)
	{
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGameState.None;
		obj_Discount.SetActive (true);
		// The pop-up text and both prices come from the external handler; 6 and 7 are the indices
		// passed for the old cost and the new cost.
		txt_DiscountDes.text = ExternalInterfaceHandler.Instance.getStringForPopUps (eBUTTON_CALL_STATE.Discount);
		txt_DiscountOldCost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons (6);
		txt_DiscountNewCost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons (7);
		StartCoroutine (obj_Discount.GetComponent<PopUpAnimationHandler> ().EntryAnimation (eGameState.Menu));
	}

	IEnumerator CloseDiscountPage(float delay = 0)
	{
		yield return new WaitForSeconds (delay);
		StartCoroutine (obj_Discount.GetComponent<PopUpAnimationHandler> ().ExitAnimation ());
	}

	IEnumerator ShowRate1Page(float delay = 0)
	{
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGameState.None;
		obj_Rate1.SetActive (true);
		StartCoroutine (obj_Rate1.GetComponent<PopUpAnimationHandler> ().EntryAnimation (eGameState.Rate));
	}

	IEnumerator CloseRate1Page(float delay = 0)
	{
		yield return new WaitForSeconds (delay);
		StartCoroutine (obj_Rate1.GetComponent<PopUpAnimationHandler> ().ExitAnimation ());
	}

	IEnumerator ShowRate2Page(float delay = 0)
	{
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGameState.None;
		obj_Rate2.SetActive (true);
		StartCoroutine (obj_Rate2.GetComponent<PopUpAnimationHandler> ().EntryAnimation (eGameState.Rate));
	}

	IEnumerator CloseRate2Page(float delay = 0)
	{
		yield return new WaitForSeconds (delay);
		StartCoroutine (obj_Rate2.GetComponent<PopUpAnimationHandler> ().ExitAnimation ());
		// Rechecks the Rate button after the prompt closes, so that it hides if the external
		// status now reports the rating as done.
		SetSocialButtonVisibility ();
	}


	///FADE INOUT...........................

	public void FadeIn()
	{
		// iTween calls OnValueChange by name on this object every frame with the current value, so
		// renaming that method stops the overlay from updating. The fade runs linearly from the
		// current alpha to fully opaque in 0.25 s.
		iTween.ValueTo (this.gameObject, iTween.Hash ("from", alphaVal, "to", 1f, "time", 0.25f, "easetype", iTween.EaseType.linear, "onupdate", "OnValueChange", "onupdatetarget", this.gameObject));
	}

	public void FadeOut()
	{
		// Mirror of FadeIn that runs to alpha 0 in 0.25 s. Awake calls it while alphaVal is still
		// 1, so each scene opens with a full reveal.
		iTween.ValueTo (this.gameObject, iTween.Hash ("from", alphaVal, "to", 0f, "time", 0.25f, "easetype", iTween.EaseType.linear, "onupdate", "OnValueChange", "onupdatetarget", this.gameObject));

	}

	public void OnValueChange(float valChange)
	{
		alphaVal = valChange;
		// Keeps the overlay image's colour and replaces only its alpha, so the overlay tint set on
		// the image is preserved.
		_img.color = new Color (_img.color.r, _img.color.g, _img.color.b, alphaVal);
	}
}
