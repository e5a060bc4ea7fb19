/*
 * Base for the game tests: the constructor clears player preferences, resets the shared static
 * settings and language, sends Unity log messages into a per-test list and then boots the game.
 * The helpers feed text commands to the host, look up scene objects by name and set up levels.
 * Tests share static game state, so the assembly runs them one at a time.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh through the host, with empty player preferences.
/// </summary>
public abstract class GameTest
{
    protected readonly List<string> log = new List<string>();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        StaticVariables.iSelectedMode = 1;
        StaticVariables.str_SceneToLoad = "MenuScene";
        LanguageHandler.currentLanguageIndex = 0;
        // Set before Boot so lines logged during start-up reach this list.
        Application.logMessageReceived = log.Add;
        GameHost.Boot();
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
            GameHost.Execute(command);
    }

    protected static GameObject Shown(string name) { return GameObject.Find(name); }
    protected static T Find<T>(string name) where T : Component { return Shown(name).GetComponent<T>(); }
    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
    /// <summary>
    /// Matches a whole logged line exactly, not a part of one.
    /// </summary>
    protected bool Logged(string line) { return log.Contains(line); }

    protected static object Field(object script, string name)
    {
        return script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script);
    }

    /// <summary>The GamePlay scene of that mode, with vehicle selection open.</summary>
    protected static void StartLevel(int mode = 1)
    {
        StaticVariables.iSelectedMode = mode;
        StaticVariables.str_SceneToLoad = "GamePlay";
        SceneManager.LoadScene("GamePlay");
        Do("wait 1.5");
    }

    /// <summary>Selects the vehicle and plays until the race runs.</summary>
    protected static void Race(string vehicle = "Vehicle2")
    {
        // Written before entering so vehicle selection reads these flags when the named vehicle is
        // picked.
        StaticVariables.strUnlockedVehicles = "111100000000000";
        Do("enter " + vehicle + " MyChar", "click Play", "wait 6");
    }
}
