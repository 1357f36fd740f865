using System;
using System.IO;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the program through the example's host, as a fresh process would: a clean engine, the
/// game's static state anew, and a PlayerPrefs file of its own.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly StringWriter Screen = new StringWriter();
    public readonly Game Game;
    public readonly string Prefs;

    public Play(int seed = 1, string prefs = null, string clientID = Game.DefaultClientID)
    {
        Prefs = prefs ?? Path.GetTempFileName();
        if (prefs == null)
        {
            File.Delete(Prefs);
        }
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Prefs);
        // The game's singletons, as a new process has them.
        typeof(Commond).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        MelsaTec.EventDispatcher.Instance = new MelsaTec.EventDispatcher();
        AdController.adControllerInsta = new AdController();
        Console.SetOut(Screen);
        Game = new Game(Screen);
        Game.Launch(seed, clientID);
    }

    /// <summary>The same install started again: its PlayerPrefs file is kept.</summary>
    public Play Restart(int seed = 1)
    {
        return new Play(seed, Prefs);
    }

    public string Look(string path = "")
    {
        int start = Screen.GetStringBuilder().Length;
        Game.Execute("look " + path);
        return Screen.ToString().Substring(start);
    }

    public void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Game.Execute(line);
        }
    }

    /// <summary>From launch through the menu into a new game at that button's difficulty.</summary>
    public void NewGame(string button = "OnStartGameButtonDown", string name = "小明", int talent = 0)
    {
        Do("wait 3", "click Canvas/ManuPanel " + button, "set Canvas/GamePanel/NamePanel/NameField " + name,
            "click Canvas/GamePanel CloseNewPlayerPanel", "click Canvas/GamePanel/TalentPanel/Choice" + talent + " OnThisButtonDown");
    }

    /// <summary>The path of the first active map cell whose component is exactly T, or null.</summary>
    public string Cell<T>() where T : PlaceButton
    {
        Transform cells = Panel.buttonsMon;
        for (int i = 0; i < cells.childCount; i++)
        {
            PlaceButton cell = cells.GetChild(i).GetComponent<PlaceButton>();
            if (cells.GetChild(i).gameObject.activeSelf && cell != null && cell.GetType() == typeof(T))
            {
                return "Canvas/GamePanel/Map/LayOut/Buttons/" + i;
            }
        }
        return null;
    }

    public GameObject Find(string path)
    {
        return Game.Find(path);
    }

    public GamePanel Panel => Find("Canvas/GamePanel").GetComponent<GamePanel>();

    public Model Model => Commond.Instance.model;

    public string Log => Panel.showWordText.text;

    /// <summary>True while that sub-panel is shown on the game panel rather than parked.</summary>
    public bool Shown(int panel)
    {
        return Panel.panels[panel].position.x > -3000;
    }

    public void Dispose()
    {
        File.Delete(Prefs);
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
    }
}
