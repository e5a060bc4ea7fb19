/*
 * Play-through tests of the level scene. Each test starts a level and drives it with scripted
 * steps, such as entering a trigger, clicking a button or waiting. It then checks the game state,
 * the coins and the unlock string in StaticVariables, which objects are shown, the UI texts and
 * the logged lines. The classes follow a play session: choosing and unlocking a vehicle, a hidden
 * button, the start of play, driving triggers, finishing, the result pages, pause and the free
 * cash page. Several tests compare against values read back during the run, such as the earned
 * reward or the private timer, so they do not hard-code numbers that depend on timing.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VehicleSelectionTests : GameTest
{
    [Fact]
    public void Walking_into_a_vehicle_shows_its_panel_and_leaving_hides_it()
    {
        StartLevel();
        Assert.Equal(eGameState.VehicleSelection, StaticVariables.mGameState);
        // A direct call with a null collider must not show the locked panel; the panels react to
        // the character entering a vehicle.
        UIHandler.Instance.OnSelectVehicleTriggerEnter(0, null);
        Assert.Null(Shown("obj_Locked"));
        Do("enter Vehicle1 MyChar");
        Assert.NotNull(Shown("obj_UnLocked"));
        Assert.Null(Shown("obj_Locked"));
        Do("exit Vehicle1 MyChar");
        Assert.Null(Shown("obj_UnLocked"));
        // Vehicle2 is locked and sold for 1000 coins, so Buy shows and VideoUnlock stays hidden
        // even though its video count reads 2; Vehicle3 is the reverse, with ten videos and no
        // Buy.
        Do("enter Vehicle2 MyChar");
        Assert.NotNull(Shown("Buy"));
        Assert.Null(Shown("VideoUnlock"));
        Assert.Equal("1000", Find<Text>("txt_BuyVal").text);
        Assert.Equal("2", Find<Text>("txt_VideoVal").text);
        Do("enter Vehicle3 MyChar");
        Assert.NotNull(Shown("VideoUnlock"));
        Assert.Null(Shown("Buy"));
        Assert.Equal("10", Find<Text>("txt_VideoVal").text);
        // Menu leaves only after a delay, so four seconds are waited before the scene is checked.
        Do("click Menu", "wait 4");
        Assert.Equal("MenuScene", Scene);
    }
}

public class UnlockTests : GameTest
{
    [Fact]
    public void Vehicles_unlock_by_coins_videos_and_the_unlock_all_purchase()
    {
        // With 1500 coins, buying Vehicle2 at 1000 leaves 500 and turns the second character of
        // the fifteen-character unlock string to 1.
        StaticVariables.iTotalCoins = 1500;
        StartLevel();
        Do("enter Vehicle2 MyChar", "click Buy");
        Assert.Equal(500, StaticVariables.iTotalCoins);
        Assert.Equal("110000000000000", StaticVariables.strUnlockedVehicles);
        Assert.NotNull(Shown("obj_UnLocked"));

        Do("enter Vehicle3 MyChar");
        // Nine of Vehicle3's ten videos leave a count of 1. The count is kept per vehicle, so
        // Vehicle4 still shows 10. Coming back to Vehicle3, the tenth video unlocks it and sets
        // the third character.
        for (int i = 0; i < 9; i++)
            Do("click VideoUnlock");
        Assert.Equal("1", Find<Text>("txt_VideoVal").text);
        Do("enter Vehicle4 MyChar");
        Assert.Equal("10", Find<Text>("txt_VideoVal").text);
        Do("enter Vehicle3 MyChar", "click VideoUnlock");
        Assert.Equal("111000000000000", StaticVariables.strUnlockedVehicles);
        Assert.NotNull(Shown("obj_UnLocked"));

        // Unlock all only logs an unpaid purchase. The unlock comes when the billing result is
        // handed back through OnInAppReturn, which copies the reference string and hides the
        // button.
        Do("click UnlockVehicles");
        Assert.True(Logged("Billing: purchase slot 6 not paid"));
        UIHandler.Instance.OnInAppReturn(eBUTTON_CALL_STATE.UnlockAllUpgrades);
        Assert.Equal(StaticVariables.strUnlockedVehiclesRef, StaticVariables.strUnlockedVehicles);
        Assert.Null(Shown("UnlockVehicles"));
    }

    [Fact]
    public void Buying_with_too_few_coins_opens_the_coin_shop_and_spends_nothing()
    {
        // A purchase the coins cannot cover switches to the Shop state after the wait, and it must
        // change neither the 4499 coins nor the unlock string.
        StaticVariables.iTotalCoins = 4499;
        StartLevel();
        Do("enter Vehicle4 MyChar", "click Buy", "wait 1.5");
        Assert.Equal(eGameState.Shop, StaticVariables.mGameState);
        Assert.Equal(4499, StaticVariables.iTotalCoins);
        Assert.Equal("100000000000000", StaticVariables.strUnlockedVehicles);
    }
}

public class HiddenButtonTests : GameTest
{
    [Fact]
    public void A_button_the_game_hides_takes_no_click()
    {
        StartLevel();
        // Vehicle3 is still locked, so Play does nothing: seven seconds later the state is
        // VehicleSelection and its controller is still disabled.
        Do("enter Vehicle3 MyChar", "click Play", "wait 7");
        Assert.Equal(eGameState.VehicleSelection, StaticVariables.mGameState);
        Assert.False(Find<RCC_CarControllerV3>("Vehicle3").enabled);
        Race();
        Do("enter Vehicle2 EndPoint", "wait 5");
        int reward = StaticVariables.iTotalCoins;
        // The second click lands on a 2X button the first click hid, so the reward doubles only
        // once: with a reward of 519 the total is 1038, not 2076.
        Do("click 2X", "click 2X", "wait 2");
        Assert.Equal(2 * reward, StaticVariables.iTotalCoins);
    }
}

public class PlayStartTests : GameTest
{
    [Fact]
    public void A_car_with_a_door_plays_the_walk_in_then_the_race_starts()
    {
        StartLevel();
        // Vehicle1 has a door. One second after Play, the door camera sits at (5, 1.5, -4), the
        // player stands at the car's open position and the selection panel is gone.
        Do("enter Vehicle1 MyChar", "click Play", "wait 1");
        CameraSmoothFollow cam = UIHandler.Instance._camScript;
        Assert.Equal(CameraSmoothFollow.eCameraMode.DoorCamera, cam.mMode);
        Assert.Equal(new Vector3(5f, 1.5f, -4f), cam.transform.position);
        Assert.Equal(Find<VehiclesController>("Vehicle1")._carOpenPos.position, Shown("Player").transform.position);
        Assert.Null(Shown("obj_VehicleSelection"));
        // At 3.5 seconds the door's yaw is near 45 degrees and the state is still None. By 6.5
        // seconds the race is on: the controller is enabled and controllable, and the camera
        // follows the vehicle at distance 6.
        Do("wait 2.5");
        Assert.InRange(Shown("Door").transform.localEulerAngles.y, 44f, 46f);
        Assert.Equal(eGameState.None, StaticVariables.mGameState);
        Do("wait 3");
        Assert.Equal(eGameState.GamePlay, StaticVariables.mGameState);
        RCC_CarControllerV3 controller = Find<RCC_CarControllerV3>("Vehicle1");
        Assert.True(controller.enabled && controller.canControl);
        Assert.Equal(CameraSmoothFollow.eCameraMode.MoveCamera, cam.mMode);
        Assert.Same(Shown("Vehicle1").transform, cam.target);
        Assert.Equal(6f, cam.distance);
        Assert.Null(Shown("Player"));
        Assert.Null(Shown("Door"));
        Assert.NotNull(Shown("obj_InGame"));
        // The in-game ad is logged for level 0, while the result ads in FinishTests log level 1.
        Assert.True(Logged("Ad: in game, level 0"));
    }

    [Fact]
    public void Other_vehicles_start_at_once()
    {
        StartLevel();
        Race();
        // Vehicle2, the vehicle the race runs with, gets control without the door sequence, so no
        // Door object is shown.
        Assert.Equal(eGameState.GamePlay, StaticVariables.mGameState);
        Assert.True(Find<RCC_CarControllerV3>("Vehicle2").canControl);
        Assert.Null(Shown("Door"));
    }
}

public class DrivingTests : GameTest
{
    [Fact]
    public void Triggers_switch_the_chassis_move_the_camera_and_slow_time()
    {
        StartLevel();
        Race();
        Transform vehicle = Shown("Vehicle2").transform;
        // The transform trigger swaps Vehicle2 from the car chassis to the truck chassis, plays
        // its particles, counts one of one triggers and hides the trigger.
        Do("enter Vehicle2 TransformTrigger1");
        Assert.True(vehicle.Find("Chassis_TruckJoint").gameObject.activeSelf);
        Assert.False(vehicle.Find("Chassis_CarJoint").gameObject.activeSelf);
        Assert.True(Find<VehiclesController>("Vehicle2").mParticle.isPlaying);
        Assert.Equal(1, LevelManager.Instance.VTriggeredCount);
        Assert.Equal("1/1", Find<Text>("VehicleTransform").text);
        Assert.Null(Shown("TransformTrigger1"));

        // A camera point changes the follow camera's distance to 8 and its height to 3.5.
        Do("enter Vehicle2 CameraPoint1");
        Assert.Equal(8f, UIHandler.Instance._camScript.distance);
        Assert.Equal(3.5f, UIHandler.Instance._camScript.height);

        // The camera trigger turns on the side camera and halves timeScale. The camera is still on
        // at 3.8 seconds of waiting and off by 4.2, when timeScale is back to 1, so the slow shot
        // ends between those two.
        Do("enter Vehicle2 CameraTrigger1");
        Assert.True(Find<Camera>("SideCamera1").enabled);
        Assert.Equal(0.5f, Time.timeScale);
        Do("wait 3.8");
        Assert.True(Find<Camera>("SideCamera1").enabled);
        Do("wait 0.4");
        Assert.False(Find<Camera>("SideCamera1").enabled);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Opponents_speed_up_every_three_seconds_up_to_their_maximum()
    {
        StartLevel();
        RCC_CarControllerV3 opponent = Find<RCC_CarControllerV3>("Opponent");
        float start = opponent.maxspeed;
        // MaxSpeed is private and read by reflection. It starts in 80–90, and the opponent's speed
        // starts in 50–60.
        float max = (float)Field(Find<VehiclesController>("Opponent"), "MaxSpeed");
        Assert.InRange(start, 50f, 60f);
        Assert.InRange(max, 80f, 90f);
        Race();
        // Over the race start the speed rises by 10 to 20.5: from 55 it reads 65 to 75.5. After 30
        // more seconds it has reached MaxSpeed, with up to 20.5 of overshoot allowed.
        Assert.InRange(opponent.maxspeed, start + 10f, start + 20.5f);
        Do("wait 30");
        Assert.InRange(opponent.maxspeed, max, max + 20.5f);
    }
}

public class FinishTests : GameTest
{
    /// <summary>
    /// Reads UIHandler's private _fTimerVal by reflection; the reward formulas below scale it.
    /// </summary>
    static float Timer { get { return (float)Field(UIHandler.Instance, "_fTimerVal"); } }

    [Fact]
    public void Player_first_at_the_end_point_wins_time_reward_and_coins()
    {
        StartLevel();
        Race();
        Do("enter Vehicle2 EndPoint", "wait 5");
        // A win pays 100 plus the timer times 8, rounded up. With a timer of 52.3, 100 +
        // ceil(418.4) = 519, the same number shown in txt_LevelsRewardsLC.
        int reward = 100 + Mathf.CeilToInt(Timer * 8);
        Assert.Equal(eGameState.LevelWin, StaticVariables.mGameState);
        Assert.NotNull(Shown("obj_LevelComplete"));
        Assert.Equal(reward, StaticVariables.iTotalCoins);
        Assert.Equal(reward.ToString(), Find<Text>("txt_LevelsRewardsLC").text);
        // After a five-second wait the time reads as minutes and seconds without padding, "0:5
        // sec".
        Assert.Equal("0:5 sec", Find<Text>("txt_TimeLC").text);
        Assert.Equal(1, PlayerPrefs.GetInt(StaticVariables.PlayedCount));
        Assert.True(Logged("Audio _EffectsSoundssource: _LCSound"));
        Assert.True(Logged("Ad: level complete, level 1"));
        Assert.False(Find<RCC_CarControllerV3>("Vehicle2").canControl);
    }

    [Fact]
    public void Opponent_first_fails_and_the_player_after_it_decides_nothing()
    {
        StartLevel();
        Race();
        // The opponent reaching the end point first fails the level, and the player's later
        // arrival changes nothing. The fail pays 50 plus ten times the timer, rounded up, and the
        // play count stays 0.
        Do("enter Opponent EndPoint", "enter Vehicle2 EndPoint", "wait 5");
        Assert.Equal(eGameState.LevelFailed, StaticVariables.mGameState);
        Assert.Null(Shown("obj_LevelComplete"));
        Assert.Equal(50 + Mathf.CeilToInt(Timer * 10), StaticVariables.iTotalCoins);
        Assert.Equal(0, PlayerPrefs.GetInt(StaticVariables.PlayedCount));
        Assert.True(Logged("Audio _EffectsSoundssource: _LFSound"));
        Assert.True(Logged("Ad: level fail, level 1"));
    }

    [Fact]
    public void Hard_mode_win_gives_its_base_and_time_bonus_and_stops_the_vehicle()
    {
        // Level 3 is the hard mode. It sets the camera's far clip to 150 and pays a base of 200
        // instead of 100, and the stopped vehicle gets a drag of 2.
        StartLevel(3);
        Assert.Equal(150f, UIHandler.Instance.GameCamera.farClipPlane);
        Race();
        Do("enter Vehicle2 EndPoint", "wait 5");
        Assert.Equal(200 + Mathf.CeilToInt(Timer * 8), StaticVariables.iTotalCoins);
        Assert.Equal(2f, Find<Rigidbody>("Vehicle2").drag);
    }

    [Fact]
    public void Level_fail_trigger_fails_with_the_reward_capped_at_750()
    {
        StartLevel(3);
        Race();
        // After 70 seconds the fail reward reaches its cap, so exactly 750 is paid and shown.
        Do("wait 70", "enter Vehicle2 LevelFail", "wait 5");
        Assert.Equal(eGameState.LevelFailed, StaticVariables.mGameState);
        Assert.NotNull(Shown("obj_LevelFail"));
        Assert.Equal(750, StaticVariables.iTotalCoins);
        Assert.Equal("750", Find<Text>("txt_LevelsRewardsLF").text);
    }
}

public class ResultPageTests : GameTest
{
    /// <summary>
    /// Wins the level by driving Vehicle2 into the end point and waiting out the result delay.
    /// </summary>
    static void Win()
    {
        StartLevel();
        Race();
        Do("enter Vehicle2 EndPoint", "wait 5");
    }

    [Fact]
    public void Level_complete_doubles_the_reward_shares_and_goes_next()
    {
        Win();
        int reward = StaticVariables.iTotalCoins;
        // 2X doubles both the coins and the shown reward, then hides itself.
        Do("click 2X", "wait 2");
        Assert.Equal(2 * reward, StaticVariables.iTotalCoins);
        Assert.Null(Shown("2X"));
        Assert.Equal((2 * reward).ToString(), Find<Text>("txt_LevelsRewardsLC").text);
        // Each button leaves its own trace: the shared flag, a logged WhatsApp link, a watched
        // rewarded video and an unpaid purchase.
        Do("click FBShare", "click WhatsAppShare", "click Free500", "click UnlockVehicles");
        Assert.True(AdsManager.Instance.IsShared);
        Assert.True(Logged("OpenURL: whatsapp://send?text=Play%20and%20Check%20the%20game."));
        Assert.True(Logged("Rewarded video watched: Coins"));
        Assert.True(Logged("Billing: purchase slot 6 not paid"));
        // Next counts one attempt and passes through LoadingScene; three seconds later GamePlay is
        // loaded again.
        Do("click Next", "wait 0.1");
        Assert.Equal(1, StaticVariables.iTotalAttempt);
        Assert.Equal("LoadingScene", Scene);
        Do("wait 3");
        Assert.Equal("GamePlay", Scene);
    }

    [Theory]
    [InlineData(2, "obj_Rate", "RateNow")]
    [InlineData(4, "obj_Share", "ShareNow")]
    [InlineData(9, "obj_Rate", "RateLater")]
    public void Next_asks_to_rate_before_share_at_the_listed_attempts(int attempts, string page, string answer)
    {
        // With the attempt count preset to 2 or 9, Next opens the rate page, and with 4 the share
        // page. The scene stays GamePlay until the page is answered. Only RateNow sets IsRated and
        // only ShareNow sets IsShared, and any answer goes on to LoadingScene.
        StaticVariables.iTotalAttempt = attempts;
        Win();
        Do("click Next", "wait 1");
        Assert.NotNull(Shown(page));
        Assert.Equal("GamePlay", Scene);
        Do("click " + answer, "wait 1.1");
        Assert.Equal(answer == "RateNow", AdsManager.Instance.IsRated);
        Assert.Equal(answer == "ShareNow", AdsManager.Instance.IsShared);
        Assert.Equal("LoadingScene", Scene);
    }

    [Fact]
    public void Retry_and_menu_leave_through_the_loading_screen()
    {
        Win();
        Do("click Retry", "wait 3.5");
        Assert.Equal("GamePlay", Scene);
        Race();
        // Retry from the fail page, right after a free-500 video, still goes through LoadingScene,
        // as Retry from the win page does.
        Do("enter Vehicle2 LevelFail", "wait 3", "click Free500", "click Retry", "wait 0.1");
        Assert.True(Logged("Rewarded video watched: Coins"));
        Assert.Equal("LoadingScene", Scene);
        Do("wait 3.5");
        Race();
        Do("enter Vehicle2 LevelFail", "wait 3", "click Menu", "wait 4");
        Assert.Equal("MenuScene", Scene);
    }
}

public class PauseTests : GameTest
{
    [Fact]
    public void Pause_freezes_time_and_resumes_retries_or_leaves()
    {
        StartLevel();
        Race();
        // Pause sets timeScale to 0, so two seconds of waiting must leave the private timer
        // unchanged. The boxed values are compared with Equals.
        Do("click Pause", "wait 0.1");
        Assert.Equal(eGameState.Pause, StaticVariables.mGameState);
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Shown("obj_Pause"));
        object timer = Field(UIHandler.Instance, "_fTimerVal");
        Do("wait 2");
        Assert.Equal(timer, Field(UIHandler.Instance, "_fTimerVal"));
        Do("click Resume");
        Assert.Equal(eGameState.GamePlay, StaticVariables.mGameState);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Shown("obj_Pause"));
        // Retry and Menu from the pause page both put timeScale back to 1 before leaving, so the
        // next scene does not start frozen.
        Do("click Pause", "wait 0.1", "click Retry", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("LoadingScene", Scene);
        Do("wait 3.5");
        Race();
        Do("click Pause", "wait 0.1", "click Menu", "wait 4");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("MenuScene", Scene);
    }
}

public class FreeCashTests : GameTest
{
    [Fact]
    public void Free_cash_page_visits_each_page_once_pays_the_video_and_goes_back()
    {
        StartLevel();
        Do("click FreeCash", "wait 1.5");
        Assert.Equal(eGameState.FreeCash, StaticVariables.mGameState);
        Assert.Null(Shown("obj_VehicleSelection"));
        // Each row pairs a button with the end of the link it must open. Each button hides after
        // its one visit.
        string[,] buttons = { { "FreeCashLike", "like" }, { "FreeCashInsta", "insta" }, { "FreeCashTweet", "follow" }, { "FreeCashYoutube", "subscribe" } };
        for (int i = 0; i < 4; i++)
        {
            Assert.NotNull(Shown(buttons[i, 0]));
            Do("click " + buttons[i, 0], "wait 1.1");
            Assert.True(Logged("OpenURL: https://example.com/" + buttons[i, 1]));
            Assert.Null(Shown(buttons[i, 0]));
        }
        Do("click FreeCashVideo");
        // The total equals _WatchVideoShop, so the test relies on starting with no coins.
        Assert.Equal(StaticVariables._WatchVideoShop, StaticVariables.iTotalCoins);
        Do("click Back", "wait 1.5");
        Assert.Equal(eGameState.VehicleSelection, StaticVariables.mGameState);
        Assert.Null(Shown("obj_FreeCash"));
    }
}
