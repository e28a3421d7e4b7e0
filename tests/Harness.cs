using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the Player does (its scenes, prefabs and time service) on a fresh save, and
/// reads what a player would see.
/// </summary>
public abstract class GameTest
{
    private static readonly TimeService TimeService = new TimeService();

    /// <summary>A fresh start; prefs are set on the save before the first frame; a later run unless firstRun.</summary>
    protected static void Boot(bool firstRun = false, Action prefs = null)
    {
        Scenes.Start(null, TimeService.Url);
        if (!firstRun)
        {
            // What the first run left: its flag cleared and the gift countdown saved.
            Saver.SetIsFirstRun("false");
            PlayerPrefs.SetString("giftCountDown", (Saver.GetNowTime() + 86400).ToString());
        }
        prefs?.Invoke();
        Scenes.Wait(0.2f);
    }

    /// <summary>Boots a later run and loads scene (2 menu, 3 level).</summary>
    protected static void BootTo(int scene, Action prefs = null)
    {
        Boot(false, prefs);
        Singleton<Game>.Instance.LoadScene(scene);
        Scenes.Wait(0.2f);
    }

    /// <summary>What the stand-in logs (native calls, sounds) while act runs.</summary>
    protected static string Log(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    protected static void Wait(float seconds)
    {
        Scenes.Wait(seconds);
    }

    protected static GameObject Find(string path)
    {
        return Scenes.Find(path) ?? throw new ArgumentException("no object " + path);
    }

    protected static T Get<T>(string path)
    {
        return Find(path).GetComponent<T>();
    }

    protected static bool Shown(string path)
    {
        return Find(path).activeInHierarchy;
    }

    protected static string Text(string path)
    {
        return Get<Text>(path).text;
    }

    protected static IEnumerable<GameObject> Tree(GameObject g)
    {
        return new[] { g }.Concat(Enumerable.Range(0, g.transform.childCount).SelectMany(i => Tree(g.transform.GetChild(i).gameObject)));
    }
}
