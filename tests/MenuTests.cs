/*
 * Drives the menu, store, shop, rate, discount, language, coin label, quality and loading flows
 * through clicks and timed waits. Each test then checks the shared StaticVariables state, which
 * named objects are shown, and the lines that billing, ad and platform calls write to the log. Buy
 * clicks only log their billing slot as not paid, so a paid purchase is simulated by calling
 * OnInAppReturn on the handler of the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuStartTests : GameTest
{
    [Fact]
    public void Start_fades_in_the_menu_with_music_ad_sign_in_state_and_daily_bonus()
    {
        // Waiting 2.5 seconds lets the opening fade finish, leaving the Fade image fully
        // transparent.
        Do("wait 2.5");
        Assert.Equal(0f, Find<Image>("Fade").color.a);
        Assert.Equal(eGameState.Menu, StaticVariables.mGameState);
        Assert.NotNull(Shown("obj_Menu"));
        Assert.True(Logged("Audio _BGSoundsource: _BGSounds_0"));
        Assert.True(Logged("Ad: menu, level 0"));
        Assert.NotNull(Shown("spr_SignIn"));
        Assert.Null(Shown("spr_SignOut"));
        Assert.NotNull(Shown("Rate"));
        Assert.NotNull(Shown("obj_DailyBonus"));
    }

    [Fact]
    public void Rate_button_is_hidden_once_rated()
    {
        // Set before a second Boot so the restarted menu reads it; the Rate button is then left
        // hidden.
        AdsManager.Instance.IsRated = true;
        GameHost.Boot();
        Do("wait 2.5");
        Assert.NotNull(Shown("obj_Menu"));
        Assert.Null(Shown("Rate"));
    }

    [Fact]
    public void Daily_bonus_shows_once_a_day()
    {
        // Closing the bonus and booting again the same day keeps it hidden; writing an old date
        // under DailyBonusDate makes the next boot offer it again.
        Do("wait 2.5", "click DailyBonusClose", "wait 0.5");
        Assert.Null(Shown("obj_DailyBonus"));
        GameHost.Boot();
        Do("wait 2.5");
        Assert.Null(Shown("obj_DailyBonus"));
        PlayerPrefs.SetString("DailyBonusDate", "2000-01-01");
        GameHost.Boot();
        Do("wait 2.5");
        Assert.NotNull(Shown("obj_DailyBonus"));
    }
}

public class PlayTests : GameTest
{
    [Fact]
    public void Play_then_a_mode_loads_that_level_through_the_loading_screen()
    {
        Do("wait 2.5", "click Play", "wait 1.5");
        Assert.Equal(eGameState.ModeSelection, StaticVariables.mGameState);
        Assert.Null(Shown("obj_Menu"));
        // Medium selects mode 2, which passes through LoadingScene, leaves Level1 absent and makes
        // Level2 the LevelData instance.
        Do("click Medium", "wait 1");
        Assert.Equal("LoadingScene", Scene);
        Do("wait 3");
        Assert.Equal("GamePlay", Scene);
        Assert.Equal(2, StaticVariables.iSelectedMode);
        Assert.Null(Shown("Level1"));
        Assert.Same(Find<LevelData>("Level2"), LevelData.Instance);
    }
}

public class SettingsTests : GameTest
{
    [Fact]
    public void Settings_turn_sound_off_ask_promo_and_open_the_coin_shop()
    {
        Do("wait 2.5", "click Settings", "wait 1.5");
        Assert.Equal(eGameState.Settings, StaticVariables.mGameState);
        Assert.NotNull(Shown("txt_SoundOn"));
        // The first click mutes, with status 0 and listener volume 0; the second click restores
        // the music to 0.5.
        Do("click Sounds", "wait 0.2");
        Assert.Equal(0, StaticVariables.iSoundStatus);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Null(Shown("txt_SoundOn"));
        Assert.NotNull(Shown("txt_SoundOff"));
        Do("click Sounds", "wait 0.2");
        Assert.Equal(0.5f, Find<AudioSource>("_BGSoundsource").volume);
        Do("click Promo");
        Assert.True(Logged("Promo code pop-up asked"));
        // Back from the shop returns to Settings, the page it was opened from, rather than to the
        // menu.
        Do("click CoinShop", "wait 1.5");
        Assert.Equal(eGameState.Shop, StaticVariables.mGameState);
        Do("click Back", "wait 1.5");
        Assert.Equal(eGameState.Settings, StaticVariables.mGameState);
        Assert.Null(Shown("obj_Shop"));
        Do("click Back", "wait 1.5");
        Assert.Equal(eGameState.Menu, StaticVariables.mGameState);
        Assert.Null(Shown("obj_Settings"));
    }
}

public class StoreTests : GameTest
{
    [Fact]
    public void Store_buttons_reach_billing_and_a_reported_purchase_unlocks_and_hides_them()
    {
        Do("wait 2.5", "click Store", "wait 1.5");
        // In click order the buttons ask for slots 7, 6, 8 and 5; none is paid, so levels stay at
        // 1 and only the first vehicle flag is set.
        Do("click Levels", "click Vehicles", "click All", "click NoAds");
        foreach (int slot in new[] { 7, 6, 8, 5 })
            Assert.True(Logged("Billing: purchase slot " + slot + " not paid"));
        Assert.Equal(1, StaticVariables.iUnlockLevels);
        Assert.Equal("100000000000000", StaticVariables.strUnlockedVehicles);

        // UnlockAllUpgrades copies the reference string into the unlocked vehicles and hides only
        // the Vehicles button; UnlockAllLevels then raises the level count to the total and hides
        // All, while NoAds stays.
        MenuHandler.Instance.OnInAppReturn(eBUTTON_CALL_STATE.UnlockAllUpgrades);
        Assert.Equal(StaticVariables.strUnlockedVehiclesRef, StaticVariables.strUnlockedVehicles);
        Assert.Null(Shown("Vehicles"));
        Assert.NotNull(Shown("All"));
        MenuHandler.Instance.OnInAppReturn(eBUTTON_CALL_STATE.UnlockAllLevels);
        Assert.Equal(StaticVariables.iTotalLevels, StaticVariables.iUnlockLevels);
        Assert.Null(Shown("All"));
        Assert.NotNull(Shown("NoAds"));

        // The shop opened from the store goes back to the store, and the store goes back to the
        // menu.
        Do("click CoinShop", "wait 1.5", "click Back", "wait 1.5");
        Assert.Equal(eGameState.Store, StaticVariables.mGameState);
        Do("click Back", "wait 1.5");
        Assert.Equal(eGameState.Menu, StaticVariables.mGameState);
    }
}

public class CoinShopTests : GameTest
{
    [Fact]
    public void Menu_shop_shows_packs_buys_unpaid_pays_the_free_video_and_goes_back()
    {
        Do("wait 2.5", "click CoinShop", "wait 1.5");
        Assert.Equal(eGameState.Shop, StaticVariables.mGameState);
        Assert.Equal("1000", Find<Text>("txt_CoinPack1_Coin").text);
        Assert.Equal("65500", Find<Text>("txt_CoinPack6_Coin").text);
        // Buy1 asks for slot 0 and, unpaid, adds nothing; the free video then credits
        // _WatchVideoShop, and a reported CoinPack5 adds _ShopCoin5 on top.
        Do("click Buy1");
        Assert.True(Logged("Billing: purchase slot 0 not paid"));
        Assert.Equal(0, StaticVariables.iTotalCoins);
        Do("click FreeVideo");
        Assert.Equal(StaticVariables._WatchVideoShop, StaticVariables.iTotalCoins);
        MenuHandler.Instance.OnInAppReturn(eBUTTON_CALL_STATE.CoinPack5);
        Assert.Equal(StaticVariables._WatchVideoShop + StaticVariables._ShopCoin5, StaticVariables.iTotalCoins);
        Do("click Back", "wait 1.5");
        Assert.Equal(eGameState.Menu, StaticVariables.mGameState);
        Assert.NotNull(Shown("obj_Menu"));
    }

    [Fact]
    public void Gameplay_shop_pays_packs_and_the_free_video_and_goes_back_to_vehicle_selection()
    {
        StartLevel();
        Do("click CoinShop", "wait 1.5");
        Assert.Equal(eGameState.Shop, StaticVariables.mGameState);
        Assert.Equal("3500", Find<Text>("txt_CoinPack2_Coin").text);
        // Buy3 maps to slot 2, one below its number, just as Buy1 maps to slot 0.
        Do("click Buy3", "click FreeVideo");
        Assert.True(Logged("Billing: purchase slot 2 not paid"));
        Assert.Equal(StaticVariables._WatchVideoShop, StaticVariables.iTotalCoins);
        // In GamePlay the in-app result goes to UIHandler, and Back from the shop returns to
        // vehicle selection instead of the menu.
        UIHandler.Instance.OnInAppReturn(eBUTTON_CALL_STATE.CoinPack1);
        Assert.Equal(StaticVariables._WatchVideoShop + StaticVariables._ShopCoin1, StaticVariables.iTotalCoins);
        Do("click Back", "wait 1.5");
        Assert.Equal(eGameState.VehicleSelection, StaticVariables.mGameState);
    }
}

public class RateTests : GameTest
{
    [Fact]
    public void Rate_pop_ups_answer_no_later_and_now()
    {
        Do("wait 2.5", "click Rate", "wait 1");
        Assert.Equal(eGameState.Rate, StaticVariables.mGameState);
        // No closes the first pop-up back to the menu; Yes swaps it for the second pop-up.
        Do("click RateNo", "wait 0.1");
        Assert.Equal(eGameState.Menu, StaticVariables.mGameState);
        Assert.Null(Shown("obj_Rate1"));
        Do("click Rate", "wait 1", "click RateYes", "wait 1");
        Assert.Null(Shown("obj_Rate1"));
        Assert.NotNull(Shown("obj_Rate2"));
        // Later closes the second pop-up without marking the game rated; Now marks it rated and
        // opens rateLink, and a second later the Rate button is gone.
        Do("click RateLater", "wait 0.1");
        Assert.Null(Shown("obj_Rate2"));
        Assert.False(AdsManager.Instance.IsRated);
        Do("click Rate", "wait 1", "click RateYes", "wait 1", "click RateNow");
        Assert.True(AdsManager.Instance.IsRated);
        Assert.True(Logged("OpenURL: " + AdsManager.Instance.rateLink));
        Do("wait 1");
        Assert.Null(Shown("obj_Rate2"));
        Assert.Null(Shown("Rate"));
    }
}

public class DiscountTests : GameTest
{
    [Fact]
    public void Discount_offer_shows_its_text_and_prices_buys_unpaid_and_cancels()
    {
        // Prices are stored before Boot so the offer reads them: product_6 as the old cost and
        // product_7 as the new one.
        PlayerPrefs.SetString("product_6", "$9.99");
        PlayerPrefs.SetString("product_7", "$4.99");
        GameHost.Boot();
        Do("wait 2.5");
        Assert.NotNull(Shown("obj_Discount"));
        Assert.Equal(AdsManager.Instance.discountmsg, Find<Text>("txt_DiscountDes").text);
        Assert.Equal("$9.99", Find<Text>("txt_DiscountOldCost").text);
        Assert.Equal("$4.99", Find<Text>("txt_DiscountNewCost").text);
        // The offer buys through slot 9; a reported Discount purchase unlocks every vehicle, as
        // UnlockAllUpgrades does.
        Do("click Discount");
        Assert.True(Logged("Billing: purchase slot 9 not paid"));
        Do("click DiscountCancel", "wait 0.5");
        Assert.Null(Shown("obj_Discount"));
        MenuHandler.Instance.OnInAppReturn(eBUTTON_CALL_STATE.Discount);
        Assert.Equal(StaticVariables.strUnlockedVehiclesRef, StaticVariables.strUnlockedVehicles);
    }
}

public class MenuServicesTests : GameTest
{
    [Fact]
    public void Free_video_more_games_sign_in_leaderboard_and_achievements_reach_the_sdk()
    {
        // Each button logs its service call; the Free500 video is logged as watched but leaves the
        // coins at 0 in this run.
        Do("wait 2.5", "click Free500", "click MoreGames", "click SignIn", "click LB", "click Ach");
        Assert.True(Logged("Rewarded video watched: Coins"));
        Assert.True(Logged("OpenURL: " + MyAdsManager.myScript.moreGamesLink));
        Assert.True(Logged("Sign-in asked"));
        Assert.True(Logged("Leaderboard asked"));
        Assert.True(Logged("Achievements asked"));
        Assert.Equal(0, StaticVariables.iTotalCoins);
    }
}

public class LanguageTests : GameTest
{
    [Fact]
    public void Picking_a_language_changes_texts_and_images()
    {
        // lang 1 switches to language index 1, which updates UI texts, TextMesh titles and the
        // sprites held by both observer kinds.
        Do("wait 2.5", "lang 1");
        Assert.Equal(1, LanguageHandler.currentLanguageIndex);
        Assert.Equal("Jouer", Find<Text>("txt_PlayLabel").text);
        Assert.Equal("Course", Find<TextMesh>("Title").text);
        Assert.Equal("sourceSprites_1", Find<ImageObserver>("Flag").targetImg.sprite.name);
        Assert.Equal("sourceSprites_1", Find<SpriteeObserver>("Logo").targetImg.sprite.name);
    }
}

public class CoinCountAndQualityTests : GameTest
{
    [Fact]
    public void Coin_label_shows_the_total_from_the_scene_start_and_follows_it()
    {
        // Set before Boot so the label is right from the start; a later change shows within 0.1
        // seconds.
        StaticVariables.iTotalCoins = 750;
        GameHost.Boot();
        Assert.Equal("750", Find<Text>("txt_Coins").text);
        StaticVariables.iTotalCoins = 800;
        Do("wait 0.1");
        Assert.Equal("800", Find<Text>("txt_Coins").text);
    }

    /// <summary>
    /// Values on both sides of each threshold: up to 512 MB is Low at level 0, 513 to 1024 is
    /// Medium at level 3, and above 1024 is HighEnd at level 5.
    /// </summary>
    [Theory]
    [InlineData(512, eDEVICEQUALITY.Low, 0)]
    [InlineData(513, eDEVICEQUALITY.Medium, 3)]
    [InlineData(1024, eDEVICEQUALITY.Medium, 3)]
    [InlineData(1025, eDEVICEQUALITY.HighEnd, 5)]
    public void Quality_tier_follows_graphics_memory(int megabytes, eDEVICEQUALITY tier, int level)
    {
        GameHost.Boot(megabytes);
        Do("wait 0.1");
        Assert.Equal(tier, StaticVariables.mDeviceQuality);
        Assert.Equal(level, QualitySettings.GetQualityLevel());
    }
}

public class LoadingTests : GameTest
{
    [Fact]
    public void Loading_page_shows_percent_and_animated_text_then_loads_the_scene()
    {
        StaticVariables.str_SceneToLoad = "GamePlay";
        SceneManager.LoadScene("LoadingScene");
        Do("wait 0.3");
        Assert.Equal("0 %", Find<Text>("txt_Loading1").text);
        Assert.StartsWith("Loading.", Find<Text>("txt_Loading").text);
        string shown = null;
        // Each pass records the percent label and then steps with wait 0; the 150-pass cap ends
        // the loop if the scene never changes, and the last value seen before the switch must be
        // 100 %.
        for (int frame = 0; frame < 150 && Scene == "LoadingScene"; frame++)
        {
            shown = Find<Text>("txt_Loading1").text;
            Do("wait 0");
        }
        Assert.Equal("100 %", shown);
        Assert.Equal("GamePlay", Scene);
    }

    [Fact]
    public void Loading_page_with_no_scene_to_load_stays_at_zero()
    {
        // With an empty scene name nothing is loaded, and after four seconds the page is still
        // shown at 0 %.
        StaticVariables.str_SceneToLoad = string.Empty;
        SceneManager.LoadScene("LoadingScene");
        Do("wait 4");
        Assert.Equal("LoadingScene", Scene);
        Assert.Equal("0 %", Find<Text>("txt_Loading1").text);
    }
}
