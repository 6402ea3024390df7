// The start: does the Unity player's part and no more. It loads the scene (Scene.prefab, in the
// plain prefab form), runs frames at 30 a second of game time, and reads commands, one a line:
// wait S | tap X Y | drag X1 Y1 X2 Y2 | key NAME | click PATH | hit A B | show
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class GameHost
{
    static List<(FieldInfo field, object value)> launchState;
    static bool ended;

    /// <summary>A fresh start of the app: no objects, the game's static state as at launch, prefs read from the file.</summary>
    public static void Boot(string prefsFile)
    {
        EngineHost.Reset(prefsFile);
        if (launchState == null)
        {
            var types = typeof(GameData).Assembly.GetTypes().Append(typeof(admobdemo)).Where(t => !t.ContainsGenericParameters).ToList();
            types.ForEach(t => RuntimeHelpers.RunClassConstructor(t.TypeHandle));
            launchState = types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, Copy(f.GetValue(null)))).ToList();
        }
        foreach (var (field, value) in launchState) field.SetValue(null, Copy(value));
        ended = false;
        EngineHost.LoadScene(Path.Combine(AppContext.BaseDirectory, "Scene.prefab"));
    }

    static object Copy(object value)
    {
        if (!(value is IList list) || value is Array) return value;
        var copy = (IList)Activator.CreateInstance(value.GetType());
        foreach (var item in list) copy.Add(item);
        return copy;
    }

    /// <summary>Runs one frame; a quit asked for in it ends the app.</summary>
    public static void Frame()
    {
        if (!EngineHost.QuitRequested) EngineHost.Frame();
        if (EngineHost.QuitRequested) Shutdown();
    }

    /// <summary>What the player does when the app ends: OnApplicationQuit to every script, then the prefs saved.</summary>
    public static void Shutdown()
    {
        if (ended) return;
        ended = true;
        EngineHost.Broadcast("OnApplicationQuit");
        PlayerPrefs.Save();
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 30); i++) Frame();
    }

    public static void Drag(float x1, float y1, float x2, float y2)
    {
        EngineHost.SetMouse(true, new Vector3(x1, y1, 0));
        Frame();
        for (int i = 1; i <= 15; i++)
        {
            EngineHost.SetMouse(true, Vector3.Lerp(new Vector3(x1, y1, 0), new Vector3(x2, y2, 0), i / 10f));
            Frame();
        }
        EngineHost.SetMouse(false, new Vector3(x2, y2, 0));
        Frame();
    }

    public static void Key(string name)
    {
        var key = (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
        EngineHost.SetKey(key, true);
        Frame();
        EngineHost.SetKey(key, false);
        Frame();
    }

    /// <summary>A root's name then a path of names under it; "Name#2" takes the third child of that name, and a
    /// screen's name may leave out "(Clone)". A bare name finds any object of that name, active ones first.</summary>
    public static GameObject Find(string path)
    {
        var parts = path.Split('/');
        var roots = EngineHost.Roots.ToList();
        Transform t = roots.Where(r => r.name == parts[0]).Select(r => r.transform).FirstOrDefault();
        for (int i = 1; t != null && i < parts.Length; i++)
        {
            var seg = parts[i].Split('#');
            int n = seg.Length > 1 ? int.Parse(seg[1]) : 0;
            var named = t.Cast<Transform>().Where(c => c.name == seg[0] || c.name == seg[0] + "(Clone)").ToList();
            t = n < named.Count ? named[n] : null;
        }
        if (t != null) return t.gameObject;
        var all = roots.SelectMany(r => r.GetComponentsInChildren<Transform>()).Where(x => x.name == path).ToList();
        return all.Select(x => x.gameObject).FirstOrDefault() ?? throw new ArgumentException("No active node " + path);
    }

    public static void Click(string path)
    {
        var go = Find(path);
        if (!go.activeInHierarchy) throw new ArgumentException(path + " is not shown");
        EngineHost.Click(go);
        Frame();
    }

    public static void Hit(string a, string b)
    {
        GameObject ga = Find(a), gb = Find(b);
        if (!ga.activeInHierarchy || !gb.activeInHierarchy) throw new ArgumentException((ga.activeInHierarchy ? b : a) + " is not shown");
        EngineHost.Hit(ga, gb);
        Frame();
    }

    /// <summary>The screen: each shown text under UI_Manager, then where the ball, the hoops and the camera are.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        foreach (var node in Find("UI_Manager").GetComponentsInChildren<Transform>())
        {
            var text = node.GetComponent<Text>();
            var image = node.GetComponent<Image>();
            if ((text != null || image?.sprite != null) && Drawn(node, text ?? (Graphic)image))
                sb.AppendLine(EngineHost.PathOf(node.gameObject) + ": " + (text != null ? text.text : "[" + image.sprite.name.Replace("(Clone)", "") + "]"));
        }
        foreach (var root in EngineHost.Roots)
            foreach (var t in root.GetComponentsInChildren<Transform>())
                if (t.name == "Ball" || t.name.StartsWith("Basket") || t.name == "MainCamera")
                    sb.AppendLine($"{EngineHost.PathOf(t.gameObject)} at {(Vector2)t.position}");
        return sb.ToString();
    }

    /// <summary>A graphic is drawn where no scale along its path is zero and its colour is not fully transparent.</summary>
    static bool Drawn(Transform node, Graphic graphic)
    {
        for (var t = node; t != null; t = t.parent)
            if (t.localScale.x == 0 || t.localScale.y == 0) return false;
        return graphic.color.a > 0;
    }

    public static void Command(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        float F(int i) => float.Parse(w[i], System.Globalization.CultureInfo.InvariantCulture);
        switch (w[0])
        {
            case "wait": Wait(F(1)); break;
            case "tap": Drag(F(1), F(2), F(1), F(2)); break;
            case "drag": Drag(F(1), F(2), F(3), F(4)); break;
            case "key": Key(w[1]); break;
            case "click": Click(w[1]); break;
            case "hit": Hit(w[1], w[2]); break;
            case "show": EngineHost.Out.Write(Show()); break;
            default: throw new ArgumentException("Unknown command " + w[0]);
        }
    }

    public static void Main(string[] args)
    {
        Boot(args.Length > 0 ? args[0] : "game.prefs");
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try { Command(line); }
            catch (ArgumentException e) { EngineHost.Out.WriteLine("? " + e.Message); }
        }
        Shutdown();
    }
}
