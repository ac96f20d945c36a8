/*
 * Drives the game without a person: Main builds a Player, loads scene 0, then passes each line
 * read from standard input to Command until input ends or PlayerLoop reports a quit. Each input
 * command first sets mouse, button or key state through Input and then advances the loop, so the
 * change is seen in the frames that follow. Look reads the scene back as text, mapping world
 * points into the same 1920x1080 space that move uses.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 播放器：设置引擎、载入场景0，逐行读取指令运行帧（每秒60帧）。<br />
/// 指令：move X Y / down / up / key NAME / wait SECONDS / look / scene N（坐标为1920x1080屏幕左下角起的像素）。
/// </summary>
public class Player
{
    public static void Main()
    {
        var player = new Player();
        player.Start();
        string line;
        while (!PlayerLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            player.Command(line);
        }
    }

    public Player()
    {
        //项目设置：谜题碎片的层
        PlayerLoop.Layers[8] = "PuzzleShard";
        // The scenes are registered in this order so that Scene(0), Scene(1) and Scene(2) load
        // Logo, Game and Live2DModel.
        PlayerLoop.Scenes.Clear();
        PlayerLoop.Scenes.Add(Scenes.Logo);
        PlayerLoop.Scenes.Add(Scenes.Game);
        PlayerLoop.Scenes.Add(Scenes.Live2DModel);
    }
    public void Start()
    {
        Scene(0);
    }
    public void Command(string line)
    {
        // RemoveEmptyEntries lets repeated spaces pass, and a blank line yields an empty array,
        // which the next line ignores.
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) { return; }
        switch (a[0])
        {
            case "move": Move(Number(a[1]), Number(a[2])); break;
            case "down": Down(); break;
            case "up": Up(); break;
            case "key": Key(a[1]); break;
            case "wait": Wait(Number(a[1])); break;
            case "look": Console.Write(Look()); break;
            case "scene": Scene(int.Parse(a[1])); break;
            default: Debug.LogError("Unknown command: " + line); break;
        }
    }
    /// <summary>
    /// The invariant culture makes "0.5" parse the same on any machine locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    public void Move(float x, float y)
    {
        // Scales command pixels to the real screen; move 960 540 on a 1280x720 screen gives (640,
        // 360).
        Input.SetMouse(new Vector3(x * Screen.width / 1920f, y * Screen.height / 1080f));
        Frames(1);
    }
    public void Down()
    {
        Input.SetButton(true);
        Frames(1);
    }
    public void Up()
    {
        Input.SetButton(false);
        Frames(1);
    }
    public void Key(string name)
    {
        Input.PressKey(Enum.Parse<KeyCode>(name));
        Frames(1);
    }
    public void Wait(float seconds)
    {
        // With FrameRate at 60, wait 0.5 runs 30 frames; wait 0.025 gives 1.5, which rounds to 2.
        Frames(Mathf.RoundToInt(seconds * PlayerLoop.FrameRate));
    }
    public void Scene(int n)
    {
        // Loads the scene without running a frame, so its objects first update on the next command
        // that advances time.
        PlayerLoop.LoadScene(n);
    }
    void Frames(int n)
    {
        // Stops part-way once a quit is requested, so Main's loop sees the flag and exits.
        for (int i = 0; i < n && !PlayerLoop.QuitRequested; i++)
        {
            PlayerLoop.Frame();
        }
    }

    /// <summary>The screen as text: the drawn sprites, the texts and what takes a click.</summary>
    public string Look()
    {
        var sb = new StringBuilder();
        Resolution r = Screen.currentResolution;
        sb.AppendLine($"screen {r.width}x{r.height} {(Screen.fullScreen ? "full screen" : "windowed")}, time {Time.time:0.00}");
        // The list is built once and reused by the three passes, so each section keeps the order
        // of AllObjects.
        var objects = PlayerLoop.AllObjects().Where(g => g.activeInHierarchy).ToList();
        foreach (GameObject g in objects)
        {
            var s = g.GetComponent<SpriteRenderer>();
            if (s == null || !s.enabled || s.sprite == null) { continue; }
            // Each material value is printed as key=value, with floats given to at most three
            // decimals.
            string values = string.Join(" ", s.sharedMaterial.Values.Select(v => $"{v.Key}={Format(v.Value)}"));
            sb.AppendLine($"sprite {PathOf(g.transform)} at {ScreenPoint(g.transform.position)} scale {g.transform.lossyScale.x:0.##} order {s.sortingOrder} alpha {s.color.a:0.##} {values}".TrimEnd());
        }
        foreach (Text t in objects.Select(g => g.GetComponent<Text>()).Where(t => t != null))
        {
            sb.AppendLine($"text {PathOf(t.transform)} \"{t.text.Replace("\n", "\\n")}\"");
        }
        foreach (BoxCollider2D c in objects.Select(g => g.GetComponent<BoxCollider2D>()).Where(c => c != null && c.enabled))
        {
            sb.AppendLine($"click {PathOf(c.transform)} from {ScreenPoint(c.bounds.min)} to {ScreenPoint(c.bounds.max)}");
        }
        return sb.ToString();
    }
    static string Format(object v) => v is float f ? f.ToString("0.###", CultureInfo.InvariantCulture) : v.ToString();
    /// <summary>
    /// Walks up to the root, e.g. "Scene/MainPage/UI/Sound".
    /// </summary>
    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    /// <summary>A world point in the commands' 1920x1080 screen pixels.</summary>
    static string ScreenPoint(Vector3 w)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(w);
        // Inverts the scaling used by Move, so on 1280x720 a screen point (640, 360) prints as
        // (960, 540).
        return $"({p.x * 1920 / Screen.width:0}, {p.y * 1080 / Screen.height:0})";
    }
}
