using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the start does: the scene of example/, a fresh prefs file, the device lines
/// kept for reading.
/// </summary>
public static class Play
{
    public static StringWriter Out;
    public static string Prefs;

    /// <summary>A first run of the app on a fresh prefs file, or a restart on the same one.</summary>
    public static void Boot(bool restart = false)
    {
        if (!restart)
        {
            Prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");
        }
        Out = new StringWriter();
        EngineHost.Out = Out;
        GameHost.Boot(Prefs);
    }

    /// <summary>Start-up run through, the ball caught in its first hoop and the game screen shown.</summary>
    public static void ToGame(bool restart = false)
    {
        Boot(restart);
        GameHost.Wait(3);
        CatchIn(Player._Ins.NowBasket);
        GameHost.Click("UI_Manager/UI_Start");
    }

    public static void CatchIn(BasketNet basket)
    {
        EngineHost.Hit(Ball.gameObject, basket.gameObject);
        GameHost.Wait(0.5f);
    }

    /// <summary>A straight downward drag with the given power, then the shot's flight.</summary>
    public static void Shoot(float power = 0.9f)
    {
        GameHost.Drag(500, 800, 500, 800 - power * 300);
        GameHost.Wait(0.5f);
    }

    /// <summary>One shot from the current hoop into the next one.</summary>
    public static void Score()
    {
        Shoot();
        CatchIn(Player._Ins.NextBasket);
        GameHost.Wait(1.5f);
    }

    public static Ball Ball => Player._Ins.nBall;

    public static string Text(string path) => GameHost.Find(path).GetComponent<Text>().text;

    public static bool Shown(string path) => GameHost.Find(path).activeInHierarchy;

    public static string Lines => Out.ToString();
}
