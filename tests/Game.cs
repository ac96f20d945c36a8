using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh player for one test, its save folder and Steam cloud in a temp folder.
/// </summary>
public sealed class Game : IDisposable
{
    public readonly Player Player = new Player();
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));
    public string SaveFile => Path.Combine(Dir, "Save", "Save");
    public string CloudFile => Path.Combine(Dir, "Cloud", "Save");

    const int Levels = 24;

    public Game(int levels = Levels)
    {
        Scenes.LevelCount = levels;
        Directory.CreateDirectory(Path.Combine(Dir, "Save"));
        Directory.CreateDirectory(Path.Combine(Dir, "Cloud"));
        Extension_Script.SaveFilePath = Path.Combine(Dir, "Save") + "/";
        Environment.SetEnvironmentVariable("STEAM_CLOUD_DIR", Path.Combine(Dir, "Cloud"));
        SubFunction.currentlevelshow = 0;
        SubFunction.PuzzleFullView = false;
        PuzzleController_Script.Isdraging = false;
        InteractStaticFunction_Script.PageChange = null;
        PlayerLoop.QuitRequested = false;
        Input.SetButton(false);
        Screen.SetResolution(1920, 1080, true, 60);
    }
    public void Dispose()
    {
        Directory.Delete(Dir, true);
        Scenes.LevelCount = Levels;     // a later test may read it before its game is made
    }

    /// <summary>Scene 1 loaded and its choose page in.</summary>
    public Game Started()
    {
        Player.Scene(1);
        Player.Wait(1.5f);
        return this;
    }
    /// <summary>A started game with the first levels cleared, level n entered.</summary>
    public static Game Enter(int n, int cleared = 0, int levels = Levels)
    {
        var g = new Game(levels);
        File.WriteAllText(g.SaveFile, SaveJson(cleared));
        g.Started();
        if (n >= SubFunction.maxlevelshow)
        {
            g.Player.Key("RightArrow");
            g.Player.Wait(1);
        }
        g.Click("Scene/MainPage/LevelController/Level" + n);
        g.Player.Wait(2.5f);
        return g;
    }
    /// <summary>A save whose first levels are cleared.</summary>
    public static string SaveJson(int cleared, string video = "", string sound = "")
    {
        string levels = string.Join(",", Enumerable.Range(0, Scenes.LevelCount).Select(i => $"{{\"ClearedSD\":{(i < cleared ? "true" : "false")}}}"));
        return $"{{\"GameSD\":{{\"LevelSD\":[{levels}]}},\"DefaultSD\":{{\"VideoSD\":{{{video}}},\"SoundSD\":{{{sound}}}}}}}";
    }

    public static Transform Find(string path) => GameObject.Find(path.Split('/')[0]).transform.Find(path.Substring(path.IndexOf('/') + 1));
    public static T Get<T>(string path) => Find(path).GetComponent<T>();
    public static CustomSaveData_Script Save => CustomSaveData_Script.staticsd;

    public void MoveTo(Vector3 world)
    {
        Player.Move(world.x * 100 + 960, world.y * 100 + 540);
    }
    public void Click(Transform t)
    {
        MoveTo(t.position);
        Player.Down();
        Player.Up();
    }
    public void Click(string path) => Click(Find(path));
    /// <summary>Drags from one point to another, holding long enough to follow.</summary>
    public void Drag(Vector3 from, Vector3 to)
    {
        MoveTo(from);
        Player.Down();
        MoveTo(to);
        Player.Wait(0.6f);
        Player.Up();
    }
    /// <summary>What the action prints to the console.</summary>
    public static string Output(Action action)
    {
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true }); }
        return log.ToString();
    }
    public static float Hover(Transform t) => t.GetComponent<SpriteRenderer>().material.GetFloat("_ButtonHover");
}
