using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The Unity player's part: boots the game, hands typed input to the scripts as Unity's UI and
/// physics would, runs frames and tells what the screen shows. It holds no game logic.
/// </summary>
public static class GameHost
{
    /// <summary>The languages that the menu's dropdown offers.</summary>
    const int Languages = 2;

    public static void Boot(int graphicsMemory = 1024)
    {
        Application.Quit();
        SystemInfo.graphicsMemorySize = graphicsMemory;
        SceneManager.Register("MenuScene", Scenes.BuildMenu);
        SceneManager.Register("LoadingScene", Scenes.BuildLoading);
        SceneManager.Register("GamePlay", Scenes.BuildGamePlay);
        Scenes.BuildKeptObjects();
        SceneManager.LoadScene("MenuScene");
        Time.Run(0);
    }

    /// <summary>
    /// click NAME | wait SECONDS | enter OBJECT COLLIDER | exit OBJECT COLLIDER | lang INDEX
    /// </summary>
    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : string.Empty;
        if (command == "click" && words.Length == 2)
        {
            string name = words[1];
            if (Scenes.buttons.Exists(b => b.name == name) && !Scenes.buttons.Exists(b => b.name == name && b.activeInHierarchy))
                Console.WriteLine(name + " is not on screen");
            else if (MenuHandler.Instance) MenuHandler.Instance.OnButtonClick(name);
            else if (UIHandler.Instance) UIHandler.Instance.OnButtonClick(name);
            else Console.WriteLine("No buttons in this scene");
        }
        else if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Time.Run(seconds);
        }
        else if ((command == "enter" || command == "exit") && words.Length == 3)
        {
            GameObject target = GameObject.Find(words[1]);
            GameObject other = GameObject.Find(words[2]);
            Collider collider = other ? other.GetComponent<Collider>() : null;
            if (!target || !collider) Console.WriteLine("No active object " + (target ? words[2] + " with a collider" : words[1]));
            else target.SendMessage(command == "enter" ? "OnTriggerEnter" : "OnTriggerExit", collider);
        }
        else if (command == "lang" && words.Length == 2 && int.TryParse(words[1], out int index) && index >= 0 && index < Languages && MenuHandler.Instance)
        {
            MenuHandler.Instance._langSelec.value = index;
            MenuHandler.Instance.OnLangchange(MenuHandler.Instance._langSelec);
        }
        else
        {
            Console.WriteLine("Unknown command: " + line.Trim());
        }
    }

    /// <summary>
    /// The scene, the game state, the coins, the open pages and the texts on show.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        screen.Append("[" + SceneManager.GetActiveScene().name + "] state " + StaticVariables.mGameState + ", coins " + StaticVariables.iTotalCoins);
        screen.Append("\n  pages:");
        foreach (GameObject page in Scenes.pages)
            if (page.activeInHierarchy) screen.Append(" " + page.name);
        screen.Append("\n  texts:");
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            if (text.text.Length > 0) screen.Append(" " + text.name + "=\"" + text.text + "\"");
        foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType<TextMesh>())
            screen.Append(" " + text.name + "=\"" + text.text + "\"");
        return screen.ToString();
    }
}
