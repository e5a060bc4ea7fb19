/*
 * Routes game events to ad, purchase, social and game-service calls on the Android side, as the
 * concrete ExternalInterfaceHandler. Ad-state events store the level number in AdLevelNo and then
 * hand off to one of four private helpers. Button events are switched onto methods of
 * MyAdsManager.myScript, SocialButtonEvents, BigCodeLibHandler or AdsManager. Most branches first
 * check that the target instance exists and do nothing if it does not. The getter methods answer
 * UI questions from AdsManager, PlayerPrefs and the social and sign-in handlers: buy-button
 * labels, popup texts, and whether rate, share or social buttons apply.
 */
using UnityEngine;
using System;

/// <summary>
/// External Interface Call interface for android .
/// </summary>
public class AndroidExternalInterfaceHandler : ExternalInterfaceHandler {

    #region IMPLIMENT FUNCTIONS

    /// <summary>
    /// Level number from the latest OnAdsRelatedCalls; the four ad helpers read it, so it must be
    /// set before any of them runs.
    /// </summary>
    int AdLevelNo;

    /// <summary>
    /// Call when some extrnal event happens like Mid Game , Level Complete , Level Failed .
    /// </summary>
    /// <param name="mAdsState"></param>
    /// <param name="levelNo"></param>
    public override void OnAdsRelatedCalls (eADS_STATE mAdsState , int levelNo)
    {
        Debug.Log("Ads State::" + mAdsState);
        // Stored before the switch so that the helper picked below passes this level; a state with
        // no case still overwrites it but shows no ad.
        AdLevelNo = levelNo;
        switch (mAdsState)
        {
            case eADS_STATE.GamePlay :
                InGame_Ad_INT();
                break;
            case eADS_STATE.LevelComplete:
                LC_AD();
                break;
            case eADS_STATE.LevelFailed:
                LF_AD();
                break;
            case eADS_STATE.Menu:
                Menu_Ad_INT();
                break;
        }
    }

    /// <summary>
    /// All Button Calls are handled over here .
    /// </summary>
    /// <param name="_touchState"></param>
    /// <param name="onCallBack"></param>
    public override void OnExternalCallFromGame (eBUTTON_CALL_STATE _touchState , ExternalInterfaceHandler.ExternalInterfaceCallBack  onCallBack = null)
    {
        Debug.Log("::" + _touchState);
        
        // Records the state and replaces OnInterfaceCallback only when a callback is supplied; a
        // null argument leaves in place whatever callback an earlier call set.
        mButtonState = _touchState;
       
        if (onCallBack != null)
        {
            OnInterfaceCallback = onCallBack;
        }
        switch (_touchState)
        {
           #region GOOGLE PLUS SIGNIN BUTTON
            // Branches that use MyAdsManager.myScript first test it with Unity's object check, so
            // a missing or destroyed ads object turns the press into a no-op rather than an
            // exception.
            case eBUTTON_CALL_STATE.HideGPlus:

                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.HideGPlusBtn();
                }

                break;

            case eBUTTON_CALL_STATE.ShowGPlus:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.ShowGPlusBtn();
                }
                break;
            #endregion


            #region PROMO CODE POP-UP
            case eBUTTON_CALL_STATE.PromoCode:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.ShowPromoPopup();
                }

                break;
            #endregion



                #region REWARD VIDEO ADS
            // The four video buttons share Call_RewardVideo and differ only in the RewardType they
            // pass.
            case eBUTTON_CALL_STATE.ResumeVideoAds:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_RewardVideo(RewardType.WatchToResume);
                }
                break;

            case eBUTTON_CALL_STATE.RewardVideoAds:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_RewardVideo(RewardType.DoubleReward);
                }

                break;

            case eBUTTON_CALL_STATE.CoinVideoAds:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_RewardVideo(RewardType.Coins);
                }

                break;

            case eBUTTON_CALL_STATE.CharacterUnlockVideoAds:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_RewardVideo(RewardType.Unlock);
                }

                break;

            #endregion

           #region IN-APPS
            // Coin packs 1 to 5 map to purchase indices 0 to 4 in Call_PuchaseCheck; for example,
            // CoinPack3 passes 2.
            case eBUTTON_CALL_STATE.CoinPack1:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_PuchaseCheck(0);
                }

                break;

            case eBUTTON_CALL_STATE.CoinPack2:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_PuchaseCheck(1);
                }

                break;

            case eBUTTON_CALL_STATE.CoinPack3:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_PuchaseCheck(2);
                }

                break;

            case eBUTTON_CALL_STATE.CoinPack4:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_PuchaseCheck(3);
                }

                break;

            case eBUTTON_CALL_STATE.CoinPack5:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_PuchaseCheck(4);
                }

                break;
            // CoinPack6 to CoinPack10 take no action here, so pressing them changes only
            // mButtonState and possibly the callback.
            case eBUTTON_CALL_STATE.CoinPack6:

                break;
            case eBUTTON_CALL_STATE.CoinPack7:

                break;
            case eBUTTON_CALL_STATE.CoinPack8:

                break;
            case eBUTTON_CALL_STATE.CoinPack9:

                break;
            case eBUTTON_CALL_STATE.CoinPack10:

                break;
            #endregion


            #region IN-GAME ADS
            case eBUTTON_CALL_STATE.ShopVideoAds:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_RewardVideo(RewardType.ShopVideo);
                }

                break;

            // Purchase indices do not follow enum order: Discount passes 9, NoAds 5,
            // UnlockAllUpgrades 6, UnlockAllLevels 7 and UnlockAllLevelsAndUpgrades 8.
            case eBUTTON_CALL_STATE.Discount:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_PuchaseCheck(9);
                }

                break;



            case eBUTTON_CALL_STATE.NoAds:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_PuchaseCheck(5);
                }

                break;


            case eBUTTON_CALL_STATE.UnlockAllLevels:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_PuchaseCheck(7);
                }

                break;



            case eBUTTON_CALL_STATE.UnlockAllUpgrades:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_PuchaseCheck(6);
                }

                break;


            case eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_PuchaseCheck(8);
                }

                break;

            case eBUTTON_CALL_STATE.MoreGames:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Check_MoreGamesLink();
                }

                break;


            #endregion


            case eBUTTON_CALL_STATE.FBShare:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_FbShare();

                }
                break;

            case eBUTTON_CALL_STATE.FBLike:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_FBLike();

                }
                break;
            case eBUTTON_CALL_STATE.WhatsAppShare:
                // This branch checks BigCodeLibHandler.Instance rather than the ads script and
                // sends a fixed share text.
                if (BigCodeLibHandler.Instance)
                {
                    BigCodeLibHandler.Instance.WhatsAppShare("Play and Check the game.");
                }
                break;

            case eBUTTON_CALL_STATE.FreeCash_GPlus:

                break;
            // The FreeCash buttons other than FreeCash_GPlus go through SocialButtonEvents, and
            // getSocialButtonStatus reads back the matching SocialEnumType for each of them.
            case eBUTTON_CALL_STATE.FreeCash_FB:
                if (SocialButtonEvents.Instance)
                {
                    SocialButtonEvents.Instance.LikeGame();
                }

                break;

            case eBUTTON_CALL_STATE.FreeCash_Insta:
                if (SocialButtonEvents.Instance)
                {
                    SocialButtonEvents.Instance.InstaGame();
                }

                break;
            case eBUTTON_CALL_STATE.FreeCash_twitter:
                if (SocialButtonEvents.Instance)
                {
                    SocialButtonEvents.Instance.Follow();
                }

                break;
            case eBUTTON_CALL_STATE.FreeCash_Youtube:
                if (SocialButtonEvents.Instance)
                {
                    SocialButtonEvents.Instance.Subscribe();
                }

                break;

            case eBUTTON_CALL_STATE.Rate:
                // Unlike most branches, Rate calls AdsManager.Instance with no presence check, so
                // AdsManager must exist whenever this button is sent.
                AdsManager.Instance.RateGame();
                break;

            // Share_Normal and FB_Share_NEWSDK, like FreeCash_GPlus above, take no action in this
            // method.
            case eBUTTON_CALL_STATE.Share_Normal:

                break;


            case eBUTTON_CALL_STATE.FB_Share_NEWSDK:

                break;

         #region IAP NEW CALLS
            // These indices overlap the ones above. Unlock_SP1 to Unlock_SP4 pass 5 to 8 and
            // Unlock_Arrow passes 9, the same values as NoAds, UnlockAllUpgrades, UnlockAllLevels,
            // UnlockAllLevelsAndUpgrades and Discount, so both sets of buttons reach the same
            // Call_PuchaseCheck entries.
            case eBUTTON_CALL_STATE.Unlock_SP1:
                if (MyAdsManager.myScript)
                {      
                    MyAdsManager.myScript.Call_PuchaseCheck(5);
                }
                break;

            case eBUTTON_CALL_STATE.Unlock_SP2:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_PuchaseCheck(6);
                }
                break;
            case eBUTTON_CALL_STATE.Unlock_SP3:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_PuchaseCheck(7);
                }
                break;

            case eBUTTON_CALL_STATE.Unlock_SP4:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_PuchaseCheck(8);
                }
                break;
            case eBUTTON_CALL_STATE.Unlock_Arrow:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_PuchaseCheck(9);
                }
                break;
            case eBUTTON_CALL_STATE.Unlock_Bows:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_PuchaseCheck(10);
                }
                break;

            // Indices in this group run Bows 10, Gloves 11, BowsArrow 12 and TimeLevels 14.
            case eBUTTON_CALL_STATE.Unlock_BowsArrow:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_PuchaseCheck(12);
                }
                break;
            case eBUTTON_CALL_STATE.Unlock_Gloves:
                if (MyAdsManager.myScript)
                {     
                    MyAdsManager.myScript.Call_PuchaseCheck(11);
                }
                break;
            case eBUTTON_CALL_STATE.Unlock_TimeLevels:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_PuchaseCheck(14);
                }
                break;
              #endregion


        }
    }


    #region PLAY GAME SERVICES RELATED
    /// <summary>
    /// Show the toast msg on-screen.
    /// </summary>
    /// <param name="description"></param>
   public override void ShowToastMsg(string description)
    {
        // Forwards with no presence check, so MyAdsManager.myScript must exist before a toast is
        // requested.
        MyAdsManager.myScript.ShowToastMsg(description);
    }

   /// <summary>
   /// All Game Service Calls will be handled over here.
   /// </summary>
   /// <param name="_touchState"></param>
   /// <param name="ScoreVal"></param>
    public override void OnPGSRelatedCalls (eBUTTON_CALL_STATE _touchState , int ScoreVal = 0)
    {
        // Sign-in, achievement and leaderboard requests go to MyAdsManager.myScript. ScoreVal is
        // used only by SubmitScore and SubmitAchievement and defaults to 0 when the caller leaves
        // it out; states with no case do nothing.
        switch (_touchState)
        {
            case eBUTTON_CALL_STATE.SignIn:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_Authenticate();

                }
                break;
            case eBUTTON_CALL_STATE.ShowAchievement:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_AchShow();

                }
                break;
            case eBUTTON_CALL_STATE.ShowLeaderboard:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Call_LbShow();

                }
                break;
            case eBUTTON_CALL_STATE.SubmitScore:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.Push_LB(ScoreVal);

                }
                break;
            case eBUTTON_CALL_STATE.SubmitAchievement:
                if (MyAdsManager.myScript)
                {
                    MyAdsManager.myScript.AchievementSubmit(ScoreVal);

                }
                break;
        }
    }
    #endregion

    #region IN_APP_PURCHESE_FUNCTIONS
    public override string getStringForBuyButtons (int buttonId)
    {
        // Returns the label stored in PlayerPrefs under the product id at buttonId, falling back
        // to "Buy" when nothing is stored or when MyAdsManager.myScript is missing.
        string _buy = "Buy";

        Debug.Log("In App ::" + buttonId);

        if (MyAdsManager.myScript)
        {
            // The key comes from AdsManager.Instance.productIds rather than from the checked
            // script. buttonId is used as an index with no range check here, so it must be a valid
            // product position.
            _buy = PlayerPrefs.GetString(AdsManager.Instance.productIds[buttonId].id, "Buy");
        }

        return _buy;
    }


    #region IN-GAME ADS  RELATED
    /// <summary>
    /// Each ad helper passes AdLevelNo to the matching MyAdsManager.myScript method and does
    /// nothing if the script is absent.
    /// </summary>
    void InGame_Ad_INT()
    {
        if (MyAdsManager.myScript)
        {
              MyAdsManager.myScript.IngameAd(AdLevelNo);   
        }

    }

    void Menu_Ad_INT()
    {
        if (MyAdsManager.myScript)
        {
            MyAdsManager.myScript.MenuAd(AdLevelNo);
        }
    }
    void LC_AD()
    {
        // Same guard as the other helpers, written as an early return.
        if (MyAdsManager.myScript == null)
        {
            return;
        }

        MyAdsManager.myScript.LevelCompAd(AdLevelNo);
    }
    void LF_AD()
    {
        if (MyAdsManager.myScript)
        {

            MyAdsManager.myScript.LevelFailAd(AdLevelNo);
        }
    }
    #endregion
    
    public override string getStringForPopUps(eBUTTON_CALL_STATE buttonId)
    {
        // Only Rate, FBShare and Discount get texts from AdsManager; every other state returns the
        // default "Buy".
        string _msg = "Buy";
        if (buttonId == eBUTTON_CALL_STATE.Rate)
        {
            _msg = AdsManager.Instance.rateMessage;
        }
        else if (buttonId == eBUTTON_CALL_STATE.FBShare)
        {
            _msg = AdsManager.Instance.shareMessage;
        }
        else if (buttonId == eBUTTON_CALL_STATE.Discount)
        {
            _msg =  AdsManager.Instance.discountmsg;
        }


        return _msg;
    }
    #endregion


    public override bool getSocialButtonStatus(eBUTTON_CALL_STATE mState)
    {

        // States with no case return false. The instances below are used without presence checks,
        // so MyAdsManager.myScript, AdsManager, SocialButtonEvents and PlayGameServicesHandler
        // must exist for the states that reach them.
        bool _status = false;

        switch (mState)
        {
            case eBUTTON_CALL_STATE.Discount:
            _status =    MyAdsManager.myScript.Check_DiscountPopUp();
                break;

        case eBUTTON_CALL_STATE.Rate:
            // For Rate this is the raw IsRated flag, unlike getRateShareStatus, which also checks
            // the level.
            _status = AdsManager.Instance.IsRated;
                break;

            case eBUTTON_CALL_STATE.FreeCash_FB:
               _status = SocialButtonEvents.Instance.getSocialButtonsStatus(SocialEnumType.Like);
                break;
            case eBUTTON_CALL_STATE.FreeCash_Insta:
                _status = SocialButtonEvents.Instance.getSocialButtonsStatus(SocialEnumType.Insta);
                break;
            case eBUTTON_CALL_STATE.FreeCash_twitter:
                _status = SocialButtonEvents.Instance.getSocialButtonsStatus(SocialEnumType.Follow);
                break;
            case eBUTTON_CALL_STATE.FreeCash_Youtube:
                _status = SocialButtonEvents.Instance.getSocialButtonsStatus(SocialEnumType.Subscribe);
                break;
            case eBUTTON_CALL_STATE.SignIn:
                _status = PlayGameServicesHandler.Instance.IsSignedIn();
                break;

        }


        return _status;

    }

    public override bool getRateShareStatus(eBUTTON_CALL_STATE mState, int levelNo)
    {
        // A prompt is due only when the action hasn't happened yet and the level is listed. With
        // rateLevels holding 5 and IsRated false, level 5 gives true and level 6 gives false; once
        // IsRated is true, every level gives false.
        bool _status = false;
     
            switch (mState)
            {
                case eBUTTON_CALL_STATE.Rate:    
                    if (!AdsManager.Instance.IsRated &&  AdsManager.Instance.rateLevels.Contains(levelNo))
                    {
                       _status =true;
                    }

                    break;

                case eBUTTON_CALL_STATE.FBShare:
             
                           // Share uses IsShared and shareLevels in the same way.
                           if (!AdsManager.Instance.IsShared && AdsManager.Instance.shareLevels.Contains(levelNo))
                            {

                                _status =true;
                            }
                  
                    break;
            }

        return _status;
    }

    #endregion

}
