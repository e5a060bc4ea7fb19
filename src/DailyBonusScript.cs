using UnityEngine;

/// <summary>
/// The daily bonus page. Its bonus counts as taken when the page opens, so it shows once a day.
/// </summary>
public class DailyBonusScript : MonoBehaviour
{
    static string str_DailyBonusDate = "DailyBonusDate";

    static string Today
    {
        get { return System.DateTime.Now.ToString("yyyy-MM-dd"); }
    }

    /// <summary>
    /// True while no bonus was taken today.
    /// </summary>
    public static bool isDailyBonusAvaliable
    {
        get { return PlayerPrefs.GetString(str_DailyBonusDate, string.Empty) != Today; }
    }

    /// <summary>
    /// 0 until today's bonus is taken, then 1.
    /// </summary>
    public static int i_DailyBonusClaimedState
    {
        get { return isDailyBonusAvaliable ? 0 : 1; }
    }

    void OnEnable()
    {
        PlayerPrefs.SetString(str_DailyBonusDate, Today);
    }
}
