using System;
using System.IO;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// The engine's world is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays a level as the start program does: its scenes, its commands, the engine's frames.
static class Play
{
    static readonly string prefs = Directory.CreateTempSubdirectory("game-prefs").FullName;

    // A fresh world with the gameplay scene of that level, settings at their defaults.
    public static void Level(int level, bool tutorialFinished = true)
    {
        Host.Reset();
        Host.DataPath = prefs;
        UserPrefs.currentLevel = level;
        UserPrefs.isTutorialFinished = tutorialFinished;
        UserPrefs.totalCoins = 0;
        UserPrefs.isRatesUS = false;
        UserPrefs.isSound = true;
        UserPrefs.isMusic = true;
        Variables.rateCount = 0;
        AudioListener.pause = false;
        CrossPlatformInputManager.SetAxis("Horizontal", 0f);
        CrossPlatformInputManager.SetAxis("Vertical", 0f);
        ETCInput.SetAxis("HorizontalNew", 0f);
        Scenes.Register();
        Host.LoadScene("Gameplay");
    }

    // Runs the commands; returns all they printed, the game's log lines included.
    public static string Do(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string command in commands)
            {
                string answer = Commands.Execute(command);
                if (answer != null)
                {
                    output.WriteLine(answer);
                }
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? GameObject.Find(name + "(Clone)");
    }

    public static T Get<T>(string name) where T : Component
    {
        return Find(name).GetComponent<T>();
    }

    // Moves a scene object, as if it had walked there.
    public static GameObject Put(string name, float x, float z)
    {
        GameObject go = Find(name);
        go.transform.position = References.Instance.player.position + new Vector3(x, 0f, z);
        return go;
    }

    public static References Refs
    {
        get { return References.Instance; }
    }

    public static GameManager.GameState State
    {
        get { return GameManager.Instance.GetCurrentGameState(); }
    }
}
