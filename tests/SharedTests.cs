/*
 * Covers behaviour shared by the menu and GamePlay: music fades and effect clips, the pop-in of a
 * page before it accepts clicks, the mapping from purchase buttons to billing slots, the strings
 * and statuses ExternalInterfaceHandler reports, and the wheel mesh and trigger state in a level.
 */
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
    /// <summary>
    /// Looks the music source up anew on each read, so it follows scene changes.
    /// </summary>
    static float MusicVolume { get { return Find<AudioSource>("_BGSoundsource").volume; } }

    [Fact]
    public void Each_scene_fades_its_music_in_and_effects_play_their_clips()
    {
        // Menu music settles at 0.5; right after StartLevel the GamePlay music is partway through
        // its fade, and it settles at 0.25.
        Do("wait 3.5");
        Assert.Equal(0.5f, MusicVolume);
        StartLevel();
        Assert.InRange(MusicVolume, 0.01f, 0.24f);
        Do("wait 2");
        Assert.Equal(0.25f, MusicVolume);
        Assert.True(Logged("Audio _BGSoundsource: _BGSounds_1"));
        // Asking again for the track already playing logs nothing new, so the line stays single.
        SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.GamePlay);
        Assert.Single(log.FindAll(line => line == "Audio _BGSoundsource: _BGSounds_1"));

        // Clip names in enum order, from index 0 for the button sound up to index 6 for the arrow
        // release; each effect must be the newest log line.
        string[] clips = { "_ButtonSound", "_LFSound", "_LF_RESUMESound", "_LCSound", "_ArrowHit_", "_ArrowPull", "_ArrowRelease" };
        for (int i = 0; i < clips.Length; i++)
        {
            SoundsHandler.Instance.OnPlayEffect((eEffectSoundSource)i);
            Assert.StartsWith("Audio _EffectsSoundssource: " + clips[i], log[log.Count - 1]);
        }
    }
}

public class PopUpAnimationTests : GameTest
{
    [Fact]
    public void A_page_fades_and_pops_its_buttons_before_it_takes_clicks()
    {
        // At 0.1 seconds the menu is mid-fade and btn_2 has not popped in; a Settings click then
        // is ignored, while a Play click after the pop-in closes the menu.
        Do("wait 0.1");
        Transform page = Shown("obj_Menu").transform;
        Assert.InRange(page.GetComponent<CanvasGroup>().alpha, 0.01f, 0.99f);
        Assert.Equal(Vector3.zero, page.Find("btn_2").localScale);
        Do("click Settings", "wait 0.8");
        Assert.Null(Shown("obj_Settings"));
        Assert.Equal(eGameState.Menu, StaticVariables.mGameState);
        Assert.Equal(1f, page.GetComponent<CanvasGroup>().alpha);
        Assert.Equal(Vector3.one, page.Find("btn_2").localScale);
        Do("click Play", "wait 0.6");
        Assert.Null(Shown("obj_Menu"));
    }
}

public class ExternalInterfaceTests : GameTest
{
    [Theory]
    [InlineData(eBUTTON_CALL_STATE.CoinPack1, 0)]
    [InlineData(eBUTTON_CALL_STATE.CoinPack5, 4)]
    [InlineData(eBUTTON_CALL_STATE.NoAds, 5)]
    [InlineData(eBUTTON_CALL_STATE.UnlockAllUpgrades, 6)]
    [InlineData(eBUTTON_CALL_STATE.UnlockAllLevels, 7)]
    [InlineData(eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades, 8)]
    [InlineData(eBUTTON_CALL_STATE.Discount, 9)]
    [InlineData(eBUTTON_CALL_STATE.Unlock_SP1, 5)]
    [InlineData(eBUTTON_CALL_STATE.Unlock_SP4, 8)]
    [InlineData(eBUTTON_CALL_STATE.Unlock_Arrow, 9)]
    [InlineData(eBUTTON_CALL_STATE.Unlock_Bows, 10)]
    [InlineData(eBUTTON_CALL_STATE.Unlock_Gloves, 11)]
    [InlineData(eBUTTON_CALL_STATE.Unlock_BowsArrow, 12)]
    [InlineData(eBUTTON_CALL_STATE.Unlock_TimeLevels, 14)]
    public void Each_purchase_button_asks_billing_for_its_slot(eBUTTON_CALL_STATE button, int slot)
    {
        // The slot is read from the newest log line; some buttons share a slot, such as NoAds and
        // Unlock_SP1 on 5 or Discount and Unlock_Arrow on 9.
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(button);
        Assert.Equal(button, ExternalInterfaceHandler.Instance.mButtonState);
        Assert.Equal("Billing: purchase slot " + slot + " not paid", log[log.Count - 1]);
    }

    [Fact]
    public void Labels_pop_up_texts_and_statuses_come_from_the_sdk()
    {
        ExternalInterfaceHandler handler = ExternalInterfaceHandler.Instance;
        PlayerPrefs.SetString("product_3", "$2.99");
        // A buy label is the stored product_n price, or Buy when that key is unset.
        Assert.Equal("$2.99", handler.getStringForBuyButtons(3));
        Assert.Equal("Buy", handler.getStringForBuyButtons(4));
        Assert.Equal(AdsManager.Instance.rateMessage, handler.getStringForPopUps(eBUTTON_CALL_STATE.Rate));
        Assert.Equal(AdsManager.Instance.shareMessage, handler.getStringForPopUps(eBUTTON_CALL_STATE.FBShare));
        Assert.Equal("Buy", handler.getStringForPopUps(eBUTTON_CALL_STATE.NoAds));

        Assert.True(handler.getSocialButtonStatus(eBUTTON_CALL_STATE.Discount));
        Assert.False(handler.getSocialButtonStatus(eBUTTON_CALL_STATE.SignIn));
        Assert.False(handler.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_Youtube));
        // A free-cash button reports true only after it has been called, and Insta stays false
        // after the Youtube call.
        handler.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_Youtube);
        Assert.True(handler.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_Youtube));
        Assert.False(handler.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_Insta));

        // The share offer is on for 5 and off for 4, and off for 5 too once the share has been
        // called.
        Assert.True(handler.getRateShareStatus(eBUTTON_CALL_STATE.FBShare, 5));
        Assert.False(handler.getRateShareStatus(eBUTTON_CALL_STATE.FBShare, 4));
        handler.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare);
        Assert.False(handler.getRateShareStatus(eBUTTON_CALL_STATE.FBShare, 5));
    }
}

public class WheelAndTriggerTests : GameTest
{
    [Fact]
    public void Wheel_mesh_follows_its_collider_and_Set_State_picks_the_vehicle()
    {
        StartLevel();
        Transform vehicle = Shown("Vehicle1").transform;
        // After 0.1 seconds the mesh has the collider's rotation; Set_State then maps 0, 1 and 2
        // to Cars, Truck and Bike.
        vehicle.Find("WheelCollider").rotation = Quaternion.Euler(30f, 0f, 0f);
        Do("wait 0.1");
        Assert.Equal(Quaternion.Euler(30f, 0f, 0f), vehicle.Find("WheelMesh").rotation);

        TransformTriggerScript trigger = LevelManager.Instance.TriggerPoint[0];
        eVEHICLE_STATE[] states = { eVEHICLE_STATE.Cars, eVEHICLE_STATE.Truck, eVEHICLE_STATE.Bike };
        for (int i = 0; i < 3; i++)
        {
            trigger.Set_State(i);
            Assert.Equal(states[i], trigger.mState);
        }
    }
}
