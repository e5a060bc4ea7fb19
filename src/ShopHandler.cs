/*
 * Each time the shop panel is enabled, OnEnable calls SetData, which writes the coin amounts held
 * in StaticVariables into the coin-pack labels. Any label left unassigned in the Inspector is
 * skipped, so a partly wired panel still fills in the rest.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopHandler : MonoBehaviour {
    public Text txt_CoinPack1_Coin;
    public Text txt_CoinPack2_Coin;
    public Text txt_CoinPack3_Coin;
    public Text txt_CoinPack4_Coin;
    public Text txt_CoinPack5_Coin;
    public Text txt_CoinPack6_Coin;
    public Text txt_CoinPack1_Buy;
    public Text txt_CoinPack2_Buy;
    public Text txt_CoinPack3_Buy;
    public Text txt_CoinPack4_Buy;
    public Text txt_CoinPack5_Buy;
    public Text txt_Levels_Buy;
    public Text txt_Vehicles_Buy;
    public Text txt_LevelsVehicles_Buy;
    public Text txt_NoAds_Buy;

    void OnEnable()
    {
        SetData();
    }

    /// <summary>
    /// Each int becomes its decimal text by joining it to an empty string. For example, _ShopCoin1
    /// of 3500 shows as "3500".
    /// </summary>
    private void SetData()
    {
        if (txt_CoinPack1_Coin)
        {
            txt_CoinPack1_Coin.text = "" + StaticVariables._WatchVideoShop;
        }
        // Numbering is offset by one because pack 1 shows _WatchVideoShop. From pack 2 onward,
        // pack N shows _ShopCoin(N-1).
        if (txt_CoinPack2_Coin)
        {
            txt_CoinPack2_Coin.text = "" + StaticVariables._ShopCoin1;
        }
        if (txt_CoinPack3_Coin)
        {
            txt_CoinPack3_Coin.text = "" + StaticVariables._ShopCoin2;
        }
        if (txt_CoinPack4_Coin)
        {
            txt_CoinPack4_Coin.text = "" + StaticVariables._ShopCoin3;
        }
        if (txt_CoinPack5_Coin)
        {
            txt_CoinPack5_Coin.text = "" + StaticVariables._ShopCoin4;
        }
        if (txt_CoinPack6_Coin)
        {
            txt_CoinPack6_Coin.text = "" + StaticVariables._ShopCoin5;
        }

        if (txt_NoAds_Buy)
        {
        }
    }
}
