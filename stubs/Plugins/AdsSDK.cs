// Stand-in for the maker's ads / billing / social / sign-in SDK (not its code). Billing answers
// unpaid: nothing is bought and no purchase callback comes. A rewarded video counts as watched and
// a share as made; both are reported through ExternalInterfaceHandler as the SDK does. Sign-in is
// off. Ads, toasts and service screens are logged; pages open through Application.OpenURL.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Answers the game's SDK calls with logs and PlayerPrefs flags. Purchases, ratings, shares and
/// social visits are read back from keys such as Bought_ plus a slot, IsRated, IsShared and Social_
/// plus the type name. Each manager sets its static instance in Awake, so these instances exist
/// only after the kept services object is activated.
/// </summary>
public enum RewardType { WatchToResume, DoubleReward, Coins, Unlock, ShopVideo }

public enum SocialEnumType { Like, Insta, Follow, Subscribe }

public class MyAdsManager : MonoBehaviour
{
    public static MyAdsManager myScript;
    public string fbPageLink = "https://example.com/page";
    public string moreGamesLink = "https://example.com/more-games";

    void Awake() { myScript = this; }

    /// <summary>Hands the pressed button back to the game's registered callback.</summary>
    static void Report()
    {
        ExternalInterfaceHandler handler = ExternalInterfaceHandler.Instance;
        if (handler && handler.OnInterfaceCallback != null)
            handler.OnInterfaceCallback(handler.mButtonState);
    }

    public void Call_PuchaseCheck(int slot) { Debug.Log("Billing: purchase slot " + slot + " not paid"); }
    public void Call_RewardVideo(RewardType type) { Debug.Log("Rewarded video watched: " + type); Report(); }
    public void Call_FbShare() { AdsManager.Instance.IsShared = true; Debug.Log("Shared"); Report(); }
    public void Call_FBLike() { Application.OpenURL(fbPageLink); }
    public void Check_MoreGamesLink() { Application.OpenURL(moreGamesLink); }
    public bool Check_DiscountPopUp() { return !AdsManager.Instance.IsBought(9); }
    public void ShowToastMsg(string text) { Debug.Log("Toast: " + text); }

    public void Call_Authenticate() { Debug.Log("Sign-in asked"); }
    public void Call_AchShow() { Debug.Log("Achievements asked"); }
    public void Call_LbShow() { Debug.Log("Leaderboard asked"); }
    public void Push_LB(int score) { Debug.Log("Score submitted: " + score); }
    public void AchievementSubmit(int id) { Debug.Log("Achievement submitted: " + id); }
    public void HideGPlusBtn() { Debug.Log("Sign-in button hidden"); }
    public void ShowGPlusBtn() { Debug.Log("Sign-in button shown"); }
    public void ShowPromoPopup() { Debug.Log("Promo code pop-up asked"); }
    public void IngameAd(int level) { Debug.Log("Ad: in game, level " + level); }
    public void MenuAd(int level) { Debug.Log("Ad: menu, level " + level); }
    public void LevelCompAd(int level) { Debug.Log("Ad: level complete, level " + level); }
    public void LevelFailAd(int level) { Debug.Log("Ad: level fail, level " + level); }
}

[System.Serializable]
public class InAppProduct
{
    public string id;
}

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;
    public InAppProduct[] productIds = new InAppProduct[15];
    public string rateMessage = "Enjoying the game? Please rate it.";
    public string shareMessage = "Share the game with your friends.";
    public string discountmsg = "Special offer: unlock all vehicles at a discount.";
    public List<int> rateLevels = new List<int> { 3, 10 };
    public List<int> shareLevels = new List<int> { 3, 5 };
    public string rateLink = "https://example.com/rate";

    void Awake()
    {
        Instance = this;
        for (int i = 0; i < productIds.Length; i++)
            productIds[i] = new InAppProduct { id = "product_" + i };
    }

    public bool IsRated { get { return PlayerPrefs.GetInt("IsRated") == 1; } set { PlayerPrefs.SetInt("IsRated", value ? 1 : 0); } }
    public bool IsShared { get { return PlayerPrefs.GetInt("IsShared") == 1; } set { PlayerPrefs.SetInt("IsShared", value ? 1 : 0); } }

    /// <summary>Billing never pays here, so only a test's own call can have stored a purchase.</summary>
    public bool IsBought(int slot) { return PlayerPrefs.GetInt("Bought_" + slot) == 1; }
    public bool isPurchasedNoads() { return IsBought(5); }

    public void RateGame()
    {
        IsRated = true;
        Application.OpenURL(rateLink);
    }
}

public class BigCodeLibHandler : MonoBehaviour
{
    public static BigCodeLibHandler Instance;

    void Awake() { Instance = this; }

    public void WhatsAppShare(string message) { Application.OpenURL("whatsapp://send?text=" + System.Uri.EscapeDataString(message)); }
}

public class SocialButtonEvents : MonoBehaviour
{
    public static SocialButtonEvents Instance;
    public string likeLink = "https://example.com/like";
    public string instaLink = "https://example.com/insta";
    public string followLink = "https://example.com/follow";
    public string subscribeLink = "https://example.com/subscribe";

    void Awake() { Instance = this; }

    void Visit(SocialEnumType type, string link)
    {
        Application.OpenURL(link);
        PlayerPrefs.SetInt("Social_" + type, 1);
    }

    public void LikeGame() { Visit(SocialEnumType.Like, likeLink); }
    public void InstaGame() { Visit(SocialEnumType.Insta, instaLink); }
    public void Follow() { Visit(SocialEnumType.Follow, followLink); }
    public void Subscribe() { Visit(SocialEnumType.Subscribe, subscribeLink); }

    /// <summary>True once that page was visited.</summary>
    public bool getSocialButtonsStatus(SocialEnumType type) { return PlayerPrefs.GetInt("Social_" + type) == 1; }
}

public class PlayGameServicesHandler : MonoBehaviour
{
    public static PlayGameServicesHandler Instance;

    void Awake() { Instance = this; }

    /// <summary>Sign-in is a service that is not here.</summary>
    public bool IsSignedIn() { return false; }
}
