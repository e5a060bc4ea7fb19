using UnityEngine;
using UnityEngine.UI;
public class UpdateCoinCount : MonoBehaviour
{
    public Text _CoinText;
    /// <summary>
    /// -1 makes the first Update refresh the label for any total other than -1.
    /// </summary>
    int currentCoinVal = -1;

    /// <summary>
    /// Unity does not call this by name, so the label is first filled by Update.
    /// </summary>
    void OnAwake()
    {
        currentCoinVal = StaticVariables.iTotalCoins;
        _CoinText.text = string.Empty + currentCoinVal;
    }

    void Update()
    {
        if(currentCoinVal != StaticVariables.iTotalCoins)
        {
            currentCoinVal = StaticVariables.iTotalCoins;
            _CoinText.text = string.Empty + currentCoinVal;
        }
    }
}
