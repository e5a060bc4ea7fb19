using UnityEngine;

/// <summary>
/// Base of every language observer. It keeps one text per language, in language order, and
/// shows the current language's whenever it is enabled.
/// </summary>
public abstract class Observer : MonoBehaviour
{
    public string[] sourceTexts;

    public abstract void OnLanguageChanged(string val);

    void OnEnable()
    {
        LanguageHandler.AddObserver(this);
        ShowCurrentLanguage();
    }

    void OnDisable()
    {
        LanguageHandler.RemoveObserver(this);
    }

    /// <summary>
    /// Observers of sprites keep no texts and get an empty string.
    /// </summary>
    public void ShowCurrentLanguage()
    {
        string _txt = string.Empty;
        if (sourceTexts != null && sourceTexts.Length > LanguageHandler.currentLanguageIndex)
            _txt = sourceTexts[LanguageHandler.currentLanguageIndex];
        OnLanguageChanged(_txt);
    }
}
