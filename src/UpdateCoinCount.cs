/*
 * Shows the static coin total in a UI text label, rewriting the text only when the total differs
 * from the last value shown.
 */
using UnityEngine;
using UnityEngine.UI;
public class UpdateCoinCount : MonoBehaviour
{
    public Text _CoinText;
    int currentCoinVal = -1;

    /// <summary>
    /// Fills the label before the first Update.
    /// </summary>
    void Awake()
    {
        currentCoinVal = StaticVariables.iTotalCoins;
        _CoinText.text = string.Empty + currentCoinVal;
    }

    void Update()
    {
        // Comparing with the cached value avoids building a new string every frame.
        if(currentCoinVal != StaticVariables.iTotalCoins)
        {
            currentCoinVal = StaticVariables.iTotalCoins;
            _CoinText.text = string.Empty + currentCoinVal;
        }
    }
}
