using System.Collections.Generic;

/// <summary>
/// Holds the current language and tells every enabled observer when it changes.
/// </summary>
public static class LanguageHandler
{
    public static int currentLanguageIndex = 0;
    static List<Observer> _observers = new List<Observer>();

    public static void AddObserver(Observer _observer)
    {
        if (!_observers.Contains(_observer))
            _observers.Add(_observer);
    }

    public static void RemoveObserver(Observer _observer)
    {
        _observers.Remove(_observer);
    }

    public static void ChangeLanguage(int index)
    {
        currentLanguageIndex = index;
        foreach (Observer _observer in _observers.ToArray())
            _observer.ShowCurrentLanguage();
    }
}
