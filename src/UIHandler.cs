/*
 * Drives the in-game UI of a driving scene as a state machine keyed on StaticVariables.mGameState.
 * Pages for vehicle selection, shop, free cash, pause, level end, rate and share are shown and
 * hidden by delayed coroutines. While one of those coroutines runs, mGameState is set to None, so
 * OnButtonClick ignores clicks. Store, ad and share requests go to ExternalInterfaceHandler, and
 * their results come back through OnInAppReturn, which changes coins or the unlocked-vehicle
 * string. Choosing Play places the chosen vehicle, may run a door-entry sequence, and then starts
 * gameplay. During gameplay Update times the run, and that time feeds the level-end rewards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach the active handler; OnDisable clears it so a
    /// disabled handler is not reached through it.
    /// </summary>
    public static UIHandler Instance;
    /// <summary>
    /// Each page object below is switched on or off as a whole by the Show/Close coroutines.
    /// </summary>
    [Header("Pages:")]
    public GameObject obj_InGame;
    public GameObject obj_LevelComplete;
    public GameObject obj_LevelFail;
    public GameObject obj_VehicleSelection;
    public GameObject obj_Shop;
    public GameObject obj_FreeCash;
    public GameObject obj_Pause;
    public GameObject obj_CC;
    public Camera GameCamera;
    #region Fade
    [Header("FADE ::")]
    public Image _img;
    /// <summary>
    /// Holds the current fade alpha so each fade tween starts from wherever the previous one
    /// stopped, not from a fixed value.
    /// </summary>
    float alphaVal = 1.0f;
    #endregion

    /// <summary>
    /// Remembers which page opened the shop, so the shop's Back button returns there; only the
    /// CoinShop branch sets it.
    /// </summary>
    eGameState mPrevState;
    [Header("STORE BUTTONS:")]
    public GameObject btn_UnlockVehicles_VS;
    public GameObject btn_UnlockVehicles_LC;
    public Text txt_TimeLC;
    public Text txt_LevelsRewardsLC;
    public Text txt_TimeLF;
    public Text txt_LevelsRewardsLF;
    /// <summary>
    /// Coins given for the last level result; ShowLevelComplete sets it and on2XSuccess reads it to
    /// double the payout.
    /// </summary>
    int levelRewards;

    [Header("SOCIAL BUTTONS:")]
    public GameObject btn_FC_FB;
    public GameObject btn_FC_INSTA;
    public GameObject btn_FC_TWEET;
    public GameObject btn_FC_YOUTUBE;
    public GameObject obj_PlusButton;
    //**********************************************
    [Header("Vehicle Selection")]
    private int iSelectedVehicle = 0;
    /// <summary>
    /// The vehicle whose trigger was entered last, paired with iSelectedVehicle, its 1-based index
    /// into strUnlockedVehicles, _BuyCost and _VideoCount (index 0 means none chosen yet).
    /// </summary>
    private GameObject obj_SelectedVehicle = null;
    public GameObject obj_Locked;
    public GameObject obj_UnLocked;
    public GameObject obj_BuyBtn;
    public GameObject obj_ShareUnlockBtn;
    public GameObject obj_VideoUnlockBtn;
    public Text txt_BuyVal;
    public Text txt_VideoVal;
    //**********************************************
    public GameObject obj_CoinShop;
    public GameObject obj_Free500;
    //**********************************************
    public GameObject _Player;
    public CameraSmoothFollow _camScript;
    /// <summary>
    /// Seconds spent in the GamePlay state, summed by Update and shown as minutes:seconds on the
    /// level end pages.
    /// </summary>
    float _fTimerVal;
    int rewards;

    /// <summary>
    /// Hidden after a successful reward video so the doubling can be claimed only once per result
    /// screen.
    /// </summary>
    public GameObject _2XButton;

    public GameObject obj_Rate;
    public GameObject obj_Share;
    public Text txt_Rate;
    public Text txt_Share;
    //**********************************************

    // Use this for initialization
    private void Awake()
    {
        // Assigned before FadeOut so the fade tween's update callback lands on this instance; the
        // tween takes alpha from 1 to 0, revealing the scene.
        Instance = this;
        FadeOut();
    }
    /// <summary>
    /// Runs on every enable; besides restoring Instance, it applies the stored sound setting as the
    /// global listener volume, where 0 mutes.
    /// </summary>
    private void OnEnable()
    {
        if (Instance == null)
            Instance = this;
        AudioListener.volume = StaticVariables.iSoundStatus;
    }
    private void OnDisable()
    {
        if (Instance != null)
            Instance = null;
    }
    /// <summary>
    /// Enters VehicleSelection before SetUnlockButtonVisibility runs, so a fully unlocked save can
    /// refresh the selection panel. The page coroutine then sets the state to None until the page's
    /// entry animation gets its own state.
    /// </summary>
    void Start()
    {
        StaticVariables.mGameState = eGameState.VehicleSelection;
        SetUnlockButtonVisibility();
        SetSocialButtonVisibility();
        StartCoroutine(ShowVehicleSelectionPage(0f));
        if (SoundsHandler.Instance)
        {
            SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.GamePlay);
        }
        // Mode 3 draws only 150 units ahead instead of 500.
        if (StaticVariables.iSelectedMode == 3)
            GameCamera.farClipPlane = 150;
        else
            GameCamera.farClipPlane = 500;
    }
    #region FADE
    /// <summary>
    /// Tweens alpha from its current value to 1 over 0.25 s; OnValueChange applies each step to the
    /// overlay image.
    /// </summary>
    public void FadeIn()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", alphaVal, "to", 1.0f, "time", 0.25f, "easetype", iTween.EaseType.linear, "onupdate", "OnValueChange", "onupdatetarget", gameObject));
    }
    /// <summary>
    /// Same tween as FadeIn but towards 0, clearing the overlay.
    /// </summary>
    public void FadeOut()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", alphaVal, "to", 0.0f, "time", 0.25f, "easetype", iTween.EaseType.linear, "onupdate", "OnValueChange", "onupdatetarget", gameObject));
    }
    /// <summary>
    /// Tween update target named in the iTween hash; it keeps the image's RGB and replaces only
    /// alpha, storing it in alphaVal for the next fade.
    /// </summary>
    public void OnValueChange(float valChange)
    {
        alphaVal = valChange;
        _img.color = new Color(_img.color.r, _img.color.g, _img.color.b, alphaVal);
    }
    #endregion
    /// <summary>
    /// Routes every UI button by name, but only for the page that matches the current mGameState. A
    /// name not listed for that state, or any click while the state is None, does nothing. That is
    /// what keeps clicks from firing during page transitions.
    /// </summary>
    public void OnButtonClick(string _btnName)
    {
        switch (StaticVariables.mGameState)
        {
            case eGameState.VehicleSelection:
                #region Mainmenu Button Response
                // The state goes to None at once so repeated taps cannot queue a second start;
                // OnPlayClick runs 0.5 s later.
                if (_btnName == "Play")
                {
                    StaticVariables.mGameState = eGameState.None;
                    Invoke("OnPlayClick", 0.5f);
                }
                else if (_btnName == "CoinShop")
                {
                    // Stores the origin before closing this page so the shop's Back can reopen
                    // vehicle selection.
                    mPrevState = eGameState.VehicleSelection;
                    StaticVariables.mGameState = eGameState.None;
                    // The close and show coroutines run side by side; the shop page appears 0.03 s
                    // after the click and this page closes at 0.05 s.
                    StartCoroutine(CloseVehicleSelectionPage(0.05f));
                    StartCoroutine(ShowShopPage(0.03f));
                }
                else if (_btnName == "Free500")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, null);
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
                }
                else if (_btnName == "FreeCash")
                {
                    StaticVariables.mGameState = eGameState.None;
                    StartCoroutine(CloseVehicleSelectionPage(0.05f));
                    StartCoroutine(ShowFreeCashPage(0.03f));
                }
                else if (_btnName == "Buy")
                {
                    OnBuyClick();
                }
                else if (_btnName == "VideoUnlock")
                {
                    // The unlock result arrives in OnInAppReturn as CharacterUnlockVideoAds, which
                    // counts one watched video toward the selected vehicle.
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CharacterUnlockVideoAds, OnInAppReturn);
                }
                else if (_btnName == "ShareUnlock")
                {
                    // Success comes back as FBShare, and OnInAppReturn then unlocks the selected
                    // vehicle outright.
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare, OnInAppReturn);
                }
                else if (_btnName == "UnlockVehicles")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllUpgrades, OnInAppReturn);
                }
                else if (_btnName == "Menu")
                {
                    // The loading scene reads str_SceneToLoad to pick its target, so it is set
                    // before the load.
                    StaticVariables.str_SceneToLoad = "MenuScene";
                    SceneManager.LoadScene("LoadingScene");
                }
                #endregion
                break;
            case eGameState.FreeCash:
                #region FreeCash Button Response
                if (_btnName == "Free500")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, null);
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
                }
                else if (_btnName == "Back")
                {
                    StaticVariables.mGameState = eGameState.None;
                    StartCoroutine(CloseFreeCashPage(0.1f));
                    // Vehicle selection starts showing at 0.02 s while the free cash exit
                    // animation starts at 0.1 s.
                    StartCoroutine(ShowVehicleSelectionPage(0.02f));
                }
                else if (_btnName == "FreeCashLike")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_FB, null);
                    // Re-reads the social status one second later so a button whose reward has
                    // been claimed is hidden.
                    Invoke("SetSocialButtonVisibility", 1f);
                }
                else if (_btnName == "FreeCashInsta")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_Insta, null);
                    Invoke("SetSocialButtonVisibility", 1f);
                }
                else if (_btnName == "FreeCashTweet")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_twitter, null);
                    Invoke("SetSocialButtonVisibility", 1f);
                }
                else if (_btnName == "FreeCashYoutube")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_Youtube, null);
                    Invoke("SetSocialButtonVisibility", 1f);
                }
                else if (_btnName == "FreeCashVideo")
                {
                    // Pays the shop video amount through the ShopVideoAds case of OnInAppReturn,
                    // the same as the shop's FreeVideo button.
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShopVideoAds, OnInAppReturn);
                }
                #endregion
                break;
            case eGameState.Shop:
                #region Shop Button Response
                // Each Buy1 to Buy5 request maps to a coin pack; the coins are added only when
                // OnInAppReturn receives the matching pack.
                if (_btnName == "Buy1")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack1, OnInAppReturn);
                }
                else if (_btnName == "Buy2")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack2, OnInAppReturn);
                }
                else if (_btnName == "Buy3")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack3, OnInAppReturn);
                }
                else if (_btnName == "Buy4")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack4, OnInAppReturn);
                }
                else if (_btnName == "Buy5")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack5, OnInAppReturn);
                }
                else if (_btnName == "FreeVideo")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShopVideoAds, OnInAppReturn);
                }
                else if (_btnName == "Free500")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, null);
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
                }
                else if (_btnName == "Back")
                {
                    StaticVariables.mGameState = eGameState.None;
                    StartCoroutine(CloseShopPage(0.1f));
                    // Only the CoinShop path sets mPrevState to VehicleSelection; from any other
                    // origin Back just closes the shop.
                    if (mPrevState == eGameState.VehicleSelection)
                        StartCoroutine(ShowVehicleSelectionPage(0.1f));
                }
                #endregion
                break;

            case eGameState.GamePlay:
                #region Gameplay Button Response
                if (_btnName == "Pause")
                {
                    // None blocks further clicks until ShowPausePage sets the Pause state.
                    StaticVariables.mGameState = eGameState.None;
                    StartCoroutine(ShowPausePage(0f));
                }
                #endregion
                break;

            case eGameState.Pause:
                #region Pause Button Response
                if (_btnName == "Resume")
                {
                    ClosePausePage();
                }
                else if (_btnName == "Menu")
                {
                    // Time.timeScale is global and survives scene loads, so the paused value of 0
                    // is undone before leaving, or the next scene would stay frozen.
                    Time.timeScale = 1f;
                    StaticVariables.str_SceneToLoad = "MenuScene";
                    SceneManager.LoadScene("LoadingScene");
                }
                else if (_btnName == "Retry")
                {
                    // str_SceneToLoad is left unchanged, so the loading scene reloads whatever
                    // target it already holds.
                    Time.timeScale = 1f;
                    SceneManager.LoadScene("LoadingScene");
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
                }
                #endregion
                break;
            case eGameState.LevelWin:
                if (_btnName == "Menu")
                {
                    StaticVariables.mGameState = eGameState.None;
                    StaticVariables.str_SceneToLoad = "MenuScene";
                    SceneManager.LoadScene("LoadingScene");
                }
                else if (_btnName == "Next")
                {
                    // May first open a rate or share prompt before any scene load; see
                    // OnNextClick.
                    OnNextClick();
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
                }
                else if (_btnName == "WhatsAppShare")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.WhatsAppShare, null);
                }
                else if (_btnName == "FBShare")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare, null);
                }
                else if (_btnName == "Free500")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, null);
                }
                else if (_btnName == "UnlockVehicles")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllUpgrades, OnInAppReturn);
                }
                else if (_btnName == "2X")
                {
                    // When the reward video succeeds, on2XSuccess pays levelRewards a second time.
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RewardVideoAds, OnInAppReturn);
                }
                else if (_btnName == "Retry")
                {
                    // Like the pause Retry, this reloads through the loading scene with the
                    // current str_SceneToLoad.
                    StaticVariables.mGameState = eGameState.None;
                    SceneManager.LoadScene("LoadingScene");
                }
                break;
            case eGameState.LevelFailed:
                #region LevelFailed Button Response
                if (_btnName == "Menu")
                {
                    StaticVariables.mGameState = eGameState.None;
                    StaticVariables.str_SceneToLoad = "MenuScene";
                    SceneManager.LoadScene("LoadingScene");
                    SceneManager.LoadScene("LoadingScene");
                }
                else if (_btnName == "Retry")
                {
                    StaticVariables.mGameState = eGameState.None;
                    SceneManager.LoadScene("LoadingScene");
                }
                else if (_btnName == "MoreGames")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, null);
                }
                else if (_btnName == "Free500")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds, null);
                }
                break;
            #endregion
            case eGameState.Rate:
                #region Rate Button Response
                if (_btnName == "RateNow")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Rate, null);
                    // The one-second delay gives the external rate call time to start before the
                    // scene changes.
                    Invoke("LoadNextScene", 1f);
                }
                else if (_btnName == "RateLater")
                {
                    // Declining waits the same second, then moves on the same way as accepting.
                    Invoke("LoadNextScene", 1f);
                }
                #endregion
                break;
            case eGameState.Share:
                #region Share Button Response
                if (_btnName == "ShareNow")
                {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare, null);
                    // The share call goes out with no callback, so no unlock or reward follows
                    // from this button.
                    Invoke("LoadNextScene", 1f);
                }
                else if (_btnName == "ShareLater")
                {
                    Invoke("LoadNextScene", 1f);
                }
                #endregion
                break;
        }
    }

    /// <summary>
    /// Callback handed to ExternalInterfaceHandler; it gets the request type that succeeded and
    /// applies that reward. Types not listed here, such as CoinVideoAds, get no handling in this
    /// method.
    /// </summary>
    public void OnInAppReturn(eBUTTON_CALL_STATE mState)
    {
        switch (mState)
        {
            case eBUTTON_CALL_STATE.CharacterUnlockVideoAds:
                OnVideoSuccess();
                break;
            case eBUTTON_CALL_STATE.FBShare:
                OnShareSuccess();
                break;
            case eBUTTON_CALL_STATE.RewardVideoAds:
                ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations ! Rewards Doubled Successfully..!!");
                on2XSuccess();
                break;
            case eBUTTON_CALL_STATE.CoinPack1:
                // Coins go straight into the shared total; the toast repeats the amount that was
                // added.
                StaticVariables.iTotalCoins += StaticVariables._ShopCoin1;
                ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations ! " + StaticVariables._ShopCoin1 + " Coins Added Successfully..!!");
                break;
            case eBUTTON_CALL_STATE.CoinPack2:
                StaticVariables.iTotalCoins += StaticVariables._ShopCoin2;
                ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations ! " + StaticVariables._ShopCoin2 + " Coins Added Successfully..!!");
                break;
            case eBUTTON_CALL_STATE.CoinPack3:
                StaticVariables.iTotalCoins += StaticVariables._ShopCoin3;
                ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations ! " + StaticVariables._ShopCoin3 + " Coins Added Successfully..!!");
                break;
            case eBUTTON_CALL_STATE.CoinPack4:
                StaticVariables.iTotalCoins += StaticVariables._ShopCoin4;
                ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations ! " + StaticVariables._ShopCoin4 + " Coins Added Successfully..!!");
                break;
            case eBUTTON_CALL_STATE.CoinPack5:
                StaticVariables.iTotalCoins += StaticVariables._ShopCoin5;
                ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations ! " + StaticVariables._ShopCoin5 + " Coins Added Successfully..!!");
                break;
            case eBUTTON_CALL_STATE.ShopVideoAds:
                StaticVariables.iTotalCoins += StaticVariables._WatchVideoShop;
                ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations ! " + StaticVariables._WatchVideoShop + " Coins Added Successfully..!!");
                break;
            case eBUTTON_CALL_STATE.UnlockAllUpgrades:
                ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !  All Vehicels Unlocked Successfully..!!");
                // Copying the reference string makes both strings equal, which
                // SetUnlockButtonVisibility treats as everything unlocked.
                StaticVariables.strUnlockedVehicles = StaticVariables.strUnlockedVehiclesRef;
                SetUnlockButtonVisibility();
                break;
        }
    }

    /// <summary>
    /// Full unlock is detected by comparing the whole unlocked-vehicle string to its reference.
    /// When they match, the unlock-all button on the selection page is hidden. If the selection
    /// page is active, the panel for the current vehicle is also redrawn. With iSelectedVehicle
    /// still 0, as at Start, OnSelectVehicleTriggerEnter returns at once.
    /// </summary>
    void SetUnlockButtonVisibility()
    {
        bool isUnlockAll = false;
        if (StaticVariables.strUnlockedVehicles == StaticVariables.strUnlockedVehiclesRef)
            isUnlockAll = true;
        if (isUnlockAll)
        {
            btn_UnlockVehicles_VS.SetActive(false);
            if (StaticVariables.mGameState == eGameState.VehicleSelection)
                OnSelectVehicleTriggerEnter(iSelectedVehicle, obj_SelectedVehicle);
        }
    }

    #region Level Complete, Fail
    /// <summary>
    /// Blocks input, waits 2.5 s and then opens the win page. The coins are added to the total at
    /// once, while the text counts up from 0 over 1.5 s. Reward example for mode 3 at 45.2 s: 100 ×
    /// (3 − 2/2) = 200, plus ceil(45.2 × 8) = 362, giving 562. The mode part, 100 × (mode + 1) / 2,
    /// stops at 500 from mode 9 up. The time part has no limit.
    /// </summary>
    public IEnumerator ShowLevelComplete()
    {
        StaticVariables.mGameState = eGameState.None;
        yield return new WaitForSeconds(2.5f);
        obj_CoinShop.SetActive(true);
        obj_Free500.SetActive(true);
        SetPlusButtonState(false);
        obj_LevelComplete.SetActive(true);
        StartCoroutine(obj_LevelComplete.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.LevelWin));
        // Resets the shown reward before the entry animation, so the count-up starts from 0.
        ChangeRewards(0);
        // Builds minutes:seconds without zero padding, so 125.7 s shows as "2:5 sec".
        txt_TimeLC.text = string.Empty + Mathf.FloorToInt(_fTimerVal / 60) + ":" + Mathf.FloorToInt(_fTimerVal % 60) + " sec";
        yield return new WaitForSeconds(0.5f);
        if (SoundsHandler.Instance)
        {
            SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.LevelComplete);
        }
        // Persisted win counter: the stored value is read, incremented and written back under the
        // key held in StaticVariables.PlayedCount.
        PlayerPrefs.SetInt(StaticVariables.PlayedCount, PlayerPrefs.GetInt(StaticVariables.PlayedCount) + 1); //playedCount
        levelRewards = 100;
        levelRewards = Mathf.CeilToInt(100 * (StaticVariables.iSelectedMode - (StaticVariables.iSelectedMode - 1) / 2f));
        if (levelRewards > 500)
            levelRewards = 500;
        levelRewards += Mathf.CeilToInt(_fTimerVal * 8);

        StaticVariables.iTotalCoins += levelRewards;

        // Animates only the label through ChangeRewards; the total was already credited above.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", levelRewards, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "ChangeRewards", "onupdatetarget", gameObject));
        yield return new WaitForSeconds(0.5f);

        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelComplete, StaticVariables.iSelectedMode);
    }
    /// <summary>
    /// Update target for the win page's reward count-up and for the doubling tween in on2XSuccess.
    /// </summary>
    void ChangeRewards(int Val)
    {
        txt_LevelsRewardsLC.text = "" + Val;
    }

    /// <summary>
    /// Same as ChangeRewards but writes to the fail page's label.
    /// </summary>
    void ChangeRewards_LF(int Val)
    {
        txt_LevelsRewardsLF.text = "" + Val;
    }
    /// <summary>
    /// Opens the fail page with no extra delay. It pays 50 × (mode + 1) / 2, which stops at 250.
    /// Ten coins per second of play are added, and the total stops at 750. Example for mode 3 at 30
    /// s: 50 × 2 = 100, plus 300, giving 400. At 80 s the sum of 900 is cut to 750.
    /// </summary>
    public IEnumerator ShowLevelFail()
    {
        StaticVariables.mGameState = eGameState.None;
        yield return new WaitForSeconds(0f);
        obj_CoinShop.SetActive(true);
        obj_Free500.SetActive(true);
        obj_LevelFail.SetActive(true);
        SetPlusButtonState(false);
        StartCoroutine(obj_LevelFail.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.LevelFailed));
        ChangeRewards_LF(0);
        txt_TimeLF.text = string.Empty + Mathf.FloorToInt(_fTimerVal / 60) + ":" + Mathf.FloorToInt(_fTimerVal % 60) + " sec";
        yield return new WaitForSeconds(0.5f);
        if (SoundsHandler.Instance)
        {
            SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.LevelFail);
        }
        levelRewards = 50;
        levelRewards = Mathf.CeilToInt(50 * (StaticVariables.iSelectedMode - (StaticVariables.iSelectedMode - 1) / 2f));
        if (levelRewards > 250)
            levelRewards = 250;
        levelRewards += Mathf.CeilToInt(_fTimerVal * 10);
        if (levelRewards > 750)
            levelRewards = 750;

        StaticVariables.iTotalCoins += levelRewards;

        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", levelRewards, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "ChangeRewards_LF", "onupdatetarget", gameObject));
        yield return new WaitForSeconds(0.5f);


        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelFailed, StaticVariables.iSelectedMode);
    }
    #endregion

    #region Vehicle Selection Page
    /// <summary>
    /// Waits, then shows the selection page with the coin shop and plus buttons. The page's entry
    /// animation receives VehicleSelection; until then the state stays None.
    /// </summary>
    IEnumerator ShowVehicleSelectionPage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGameState.None;
        obj_CoinShop.SetActive(true);
        obj_Free500.SetActive(true);
        SetPlusButtonState(true);
        obj_VehicleSelection.SetActive(true);
        obj_CC.SetActive(true);
        StartCoroutine(obj_VehicleSelection.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.VehicleSelection));
    }
    /// <summary>
    /// Blocks input at once and hides the page and obj_CC after the delay, so a page opened in
    /// parallel can appear while this one is still up.
    /// </summary>
    IEnumerator CloseVehicleSelectionPage(float delay = 0)
    {
        StaticVariables.mGameState = eGameState.None;
        yield return new WaitForSeconds(delay);
        obj_VehicleSelection.SetActive(false);
        obj_CC.SetActive(false);
    }

    #endregion

    #region FreeCash Page
    /// <summary>
    /// Refreshes which social reward buttons are visible each time the page opens, then animates it
    /// in with the FreeCash state.
    /// </summary>
    IEnumerator ShowFreeCashPage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGameState.None;
        SetPlusButtonState(false);
        SetSocialButtonVisibility();
        obj_FreeCash.SetActive(true);
        StartCoroutine(obj_FreeCash.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.FreeCash));
    }
    /// <summary>
    /// Only starts the exit animation, and does not set any state. The caller has already set None
    /// and opens the next page.
    /// </summary>
    IEnumerator CloseFreeCashPage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_FreeCash.GetComponent<PopUpAnimationHandler>().ExitAnimation());
    }

    /// <summary>
    /// Each button is hidden when ExternalInterfaceHandler reports a true status for its network.
    /// Nothing here makes a button visible again.
    /// </summary>
    void SetSocialButtonVisibility()
    {
        if (ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_FB))
        {
            btn_FC_FB.SetActive(false);
        }
        if (ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_Insta))
        {
            btn_FC_INSTA.SetActive(false);
        }
        if (ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_twitter))
        {
            btn_FC_TWEET.SetActive(false);
        }
        if (ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_Youtube))
        {
            btn_FC_YOUTUBE.SetActive(false);
        }
    }
    #endregion

    /// <summary>
    /// Also turns the ButtonClickAnimation on the parent on or off, so the animation stops while
    /// the button is hidden.
    /// </summary>
    void SetPlusButtonState(bool Visibility)
    {
        obj_PlusButton.SetActive(Visibility);
        obj_PlusButton.transform.parent.GetComponent<ButtonClickAnimation>().enabled = Visibility;
    }

    #region Shop Page
    /// <summary>
    /// Hides the plus button while the shop is open, since the shop is where it leads.
    /// </summary>
    IEnumerator ShowShopPage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGameState.None;
        SetPlusButtonState(false);
        obj_Shop.SetActive(true);
        StartCoroutine(obj_Shop.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.Shop));
    }
    /// <summary>
    /// Closes with the exit animation only; ShowVehicleSelectionPage brings back the plus button
    /// when that page returns.
    /// </summary>
    IEnumerator CloseShopPage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_Shop.GetComponent<PopUpAnimationHandler>().ExitAnimation());
    }
    #endregion

    #region Pause Page
    /// <summary>
    /// Unlike the other pages, this sets the Pause state directly, so the pause buttons respond at
    /// once. The time scale of 0 freezes physics and Update's timer.
    /// </summary>
    IEnumerator ShowPausePage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGameState.Pause;
        obj_Pause.SetActive(true);
        Time.timeScale = 0f;
    }
    /// <summary>
    /// Restores normal time and goes back to GamePlay, so the run timer starts counting again.
    /// </summary>
    void ClosePausePage(float delay = 0)
    {
        Time.timeScale = 1f;
        obj_Pause.SetActive(false);
        StaticVariables.mGameState = eGameState.GamePlay;
    }
    #endregion

    #region VehicleSelection
    /// <summary>
    /// Called when a vehicle's trigger is entered, and to redraw the panel after any unlock. A
    /// 1-based index below 1 is ignored. The panel reads the vehicle's character in
    /// strUnlockedVehicles, where '1' means unlocked. For a locked vehicle it fills the price and
    /// remaining videos, then shows exactly one unlock button. Example: _VideoCount 3 with 1 seen
    /// shows 2.
    /// </summary>
    public void OnSelectVehicleTriggerEnter(int vehicleNo, GameObject vehicleSelected)
    {
        if (vehicleNo < 1)
            return;
        iSelectedVehicle = vehicleNo;
        obj_SelectedVehicle = vehicleSelected;
        obj_Locked.SetActive(false);
        obj_UnLocked.SetActive(false);
        if (StaticVariables.strUnlockedVehicles.Substring(vehicleNo - 1, 1) == "1")
        {
            obj_UnLocked.SetActive(true);
        }
        else
        {
            obj_Locked.SetActive(true);
            obj_BuyBtn.SetActive(false);
            obj_ShareUnlockBtn.SetActive(false);
            obj_VideoUnlockBtn.SetActive(false);
            txt_BuyVal.text = string.Empty + StaticVariables._BuyCost[vehicleNo - 1];
            txt_VideoVal.text = string.Empty + (StaticVariables._VideoCount[vehicleNo - 1] - PlayerPrefs.GetInt("videoSeen_" + iSelectedVehicle));
            // Vehicle 3 unlocks only by watching videos; every other locked vehicle offers the
            // coin price.
            if (vehicleNo == 3)
                obj_VideoUnlockBtn.SetActive(true);
            else
                obj_BuyBtn.SetActive(true);
        }
    }
    /// <summary>
    /// Hides both lock panels when the car leaves the trigger, without clearing the last selection.
    /// </summary>
    public void OnTriggerCarExit()
    {
        obj_Locked.SetActive(false);
        obj_UnLocked.SetActive(false);
    }

    /// <summary>
    /// Example: with a cost of 2000 and 2500 coins, 500 remain and the vehicle's character becomes
    /// '1'. The string is rebuilt from the modified characters, and the panel is redrawn to show it
    /// unlocked. With too few coins the click is turned into CoinShop, which opens the shop because
    /// the state here is still VehicleSelection.
    /// </summary>
    void OnBuyClick()
    {
        if (StaticVariables.iTotalCoins >= StaticVariables._BuyCost[iSelectedVehicle - 1])
        {
            StaticVariables.iTotalCoins -= StaticVariables._BuyCost[iSelectedVehicle - 1];
            char[] temp = StaticVariables.strUnlockedVehicles.ToCharArray();
            temp[iSelectedVehicle - 1] = '1';
            StaticVariables.strUnlockedVehicles = string.Empty;
            foreach (char _character in temp)
                StaticVariables.strUnlockedVehicles += _character.ToString();
            ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, Selected Vehicle Unlocked..!!");
            Debug.Log(":::" + StaticVariables.strUnlockedVehicles);
            OnSelectVehicleTriggerEnter(iSelectedVehicle, obj_SelectedVehicle);
        }
        else
        {
            OnButtonClick("CoinShop");
        }
    }
    /// <summary>
    /// The watched count is stored per vehicle under "videoSeen_" plus the index, so progress
    /// survives restarts. The vehicle unlocks once the count reaches its _VideoCount entry. The
    /// panel is redrawn either way so the remaining-videos label goes down.
    /// </summary>
    void OnVideoSuccess()
    {
        int _vidCount = PlayerPrefs.GetInt("videoSeen_" + iSelectedVehicle) + 1;
        PlayerPrefs.SetInt("videoSeen_" + iSelectedVehicle, _vidCount);
        if (_vidCount >= StaticVariables._VideoCount[iSelectedVehicle - 1])
        {
            char[] temp = StaticVariables.strUnlockedVehicles.ToCharArray();
            temp[iSelectedVehicle - 1] = '1';
            StaticVariables.strUnlockedVehicles = string.Empty;
            foreach (char _character in temp)
                StaticVariables.strUnlockedVehicles += _character.ToString();
            ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations ! Selected Vehicle Unlocked..!!");
        }
        OnSelectVehicleTriggerEnter(iSelectedVehicle, obj_SelectedVehicle);
    }

    /// <summary>
    /// A share unlocks the selected vehicle.
    /// </summary>
    void OnShareSuccess()
    {
        // Sets this vehicle's character to '1' with no cost or count check, using the same rebuild
        // as OnBuyClick.
        char[] temp = StaticVariables.strUnlockedVehicles.ToCharArray();
        temp[iSelectedVehicle - 1] = '1';
        StaticVariables.strUnlockedVehicles = string.Empty;
        foreach (char _character in temp)
            StaticVariables.strUnlockedVehicles += _character.ToString();
        ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations ! Selected Vehicle Unlocked..!!");
        OnSelectVehicleTriggerEnter(iSelectedVehicle, obj_SelectedVehicle);
    }
    #endregion

    void ShowInGame()
    {
        obj_InGame.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (StaticVariables.mGameState == eGameState.GamePlay)
        {
            _fTimerVal += Time.deltaTime;
        }
    }
    /// <summary>
    /// Expects obj_SelectedVehicle to have been set by OnSelectVehicleTriggerEnter. A vehicle that
    /// is not a car, or that has no door position, goes straight to GamePlay. Otherwise the player
    /// stands at the door, and the camera follows the car using settings 0 of _cameraVal. The door
    /// animation starts 0.5 s later.
    /// </summary>
    void OnPlayClick()
    {
        StartCoroutine(CloseVehicleSelectionPage(0));
        obj_CoinShop.SetActive(false);
        obj_Free500.SetActive(false);
        if ((obj_SelectedVehicle.GetComponent<VehiclesController>()._carOpenPos == null) || (obj_SelectedVehicle.GetComponent<VehiclesController>().mVehicle != eVEHICLE_STATE.Cars))
        {
            GamePlay();
        }
        else
        {
            _Player.SetActive(true);
            _Player.transform.position = obj_SelectedVehicle.GetComponent<VehiclesController>()._carOpenPos.position;
            _Player.transform.rotation = obj_SelectedVehicle.GetComponent<VehiclesController>()._carOpenPos.rotation;
            _camScript.mMode = CameraSmoothFollow.eCameraMode.DoorCamera;
            _camScript.gameObject.SetActive(true);
            _camScript.UpdateCameraDistanceVal(obj_SelectedVehicle.GetComponent<VehiclesController>()._cameraVal[0]._fDistance);
            _camScript.UpdateCameraHeightVal(obj_SelectedVehicle.GetComponent<VehiclesController>()._cameraVal[0]._fHeight);
            _camScript.ChangeTarget(obj_SelectedVehicle.transform);
            obj_SelectedVehicle.GetComponent<VehiclesController>()._carDOOR.SetActive(true);
            Invoke("PlayOpenDoorAnimation", 0.5f);

        }
    }

    /// <summary>
    /// Timeline after this call: the door turns to 45° locally from 1 s to 2 s and back to 0° from
    /// 3.5 s to 4.5 s. Driving starts at 5 s, after the door has closed.
    /// </summary>
    void PlayOpenDoorAnimation()
    {
        _Player.GetComponent<Animator>().SetTrigger("EntryCar");
        iTween.RotateTo(obj_SelectedVehicle.GetComponent<VehiclesController>()._carDOOR, iTween.Hash("y", 45, "time", 1f, "islocal", true, "delay", 1f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(obj_SelectedVehicle.GetComponent<VehiclesController>()._carDOOR, iTween.Hash("y", 0, "time", 1f, "islocal", true, "delay", 3.5f));
        Invoke("GamePlay", 5f);
    }

    /// <summary>
    /// Hides the walking player, enables car control and moves the camera to settings 1 of
    /// _cameraVal in follow mode. The GamePlay state set first makes Update start the run timer.
    /// </summary>
    void GamePlay()
    {
        StaticVariables.mGameState = eGameState.GamePlay;
        ShowInGame();
        if (_Player)
        {
            _Player.SetActive(false);
        }
        if (obj_SelectedVehicle != null)
        {
            obj_SelectedVehicle.GetComponent<RCC_CarControllerV3>().enabled = true;
            obj_SelectedVehicle.GetComponent<RCC_CarControllerV3>().canControl = true;
        }

        _camScript.gameObject.SetActive(true);
        _camScript.UpdateCameraDistanceVal(obj_SelectedVehicle.GetComponent<VehiclesController>()._cameraVal[1]._fDistance);
        _camScript.UpdateCameraHeightVal(obj_SelectedVehicle.GetComponent<VehiclesController>()._cameraVal[1]._fHeight);
        _camScript.ChangeTarget(obj_SelectedVehicle.transform);
        _camScript.mMode = CameraSmoothFollow.eCameraMode.MoveCamera;

        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.GamePlay, StaticVariables.iTotalAttempt);
        if (obj_SelectedVehicle.GetComponent<VehiclesController>()._carDOOR != null)
            obj_SelectedVehicle.GetComponent<VehiclesController>()._carDOOR.SetActive(false);
    }

    /// <summary>
    /// Credits levelRewards again and counts the win label up from the single amount to double.
    /// Example: 562 animates to 1124 while the total gains another 562.
    /// </summary>
    void on2XSuccess()
    {
        _2XButton.SetActive(false);
        StaticVariables.iTotalCoins += levelRewards;
        iTween.ValueTo(this.gameObject, iTween.Hash("from", levelRewards, "to", levelRewards * 2, "time", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "ChangeRewards", "onupdatetarget", this.gameObject));
    }

    /// <summary>
    /// Next Button Click Function
    /// </summary>
    void OnNextClick()
    {
        // The attempt count is incremented before the queries, so the rate and share checks see
        // the new number. Rate takes priority over share. If neither applies, the next scene loads
        // at once.
        StaticVariables.mGameState = eGameState.None;
        StaticVariables.iTotalAttempt++;
        if (ExternalInterfaceHandler.Instance.getRateShareStatus(eBUTTON_CALL_STATE.Rate, StaticVariables.iTotalAttempt))
        {
            StartCoroutine(ShowRatePage(0));
        }
        else if (ExternalInterfaceHandler.Instance.getRateShareStatus(eBUTTON_CALL_STATE.FBShare, StaticVariables.iTotalAttempt))
        {
            StartCoroutine(ShowSharePage(0));
        }
        else
        {
            LoadNextScene();
        }
    }

    #region Rate
    /// <summary>
    /// The prompt text comes from ExternalInterfaceHandler. The Rate state given to the entry
    /// animation is the one OnButtonClick needs for RateNow and RateLater.
    /// </summary>
    IEnumerator ShowRatePage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGameState.None;
        obj_Rate.SetActive(true);
        txt_Rate.text = string.Empty + ExternalInterfaceHandler.Instance.getStringForPopUps(eBUTTON_CALL_STATE.Rate);
        StartCoroutine(obj_Rate.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.Rate));
    }
    IEnumerator CloseRatePage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_Rate.GetComponent<PopUpAnimationHandler>().ExitAnimation());
    }
    #endregion

    #region Share
    /// <summary>
    /// Same as the rate prompt but for sharing. Its buttons are handled under the Share state.
    /// </summary>
    IEnumerator ShowSharePage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGameState.None;
        obj_Share.SetActive(true);
        txt_Share.text = string.Empty + ExternalInterfaceHandler.Instance.getStringForPopUps(eBUTTON_CALL_STATE.FBShare);
        StartCoroutine(obj_Share.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.Share));
    }
    IEnumerator CloseSharePage(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_Share.GetComponent<PopUpAnimationHandler>().ExitAnimation());
    }
    #endregion

    /// <summary>
    /// In Levels mode the target becomes the GamePlay scene with the level page flagged to show. In
    /// other modes str_SceneToLoad is left as it is before going through the loading scene.
    /// </summary>
    void LoadNextScene()
    {
        if (StaticVariables.mMode == eMODE.Levels)
        {
            StaticVariables.isShowLevelsPage = true;
            StaticVariables.str_SceneToLoad = "GamePlay";
        }
        SceneManager.LoadScene("LoadingScene");

    }
}
