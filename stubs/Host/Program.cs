// The host program: plays Unity's part for the game's scripts. It builds the preload scene (whose
// PreLoad script loads GameScene, as the phone starts the game), runs the frames, and takes the
// player's input as typed commands, one a line on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using StandIn;
using UnityEngine;

public static class Host
{
    public static void Boot()
    {
        GameScene.Register();
        Log.Add("scene", "PreLoad");
        Runtime.Build(() => { Runtime.Scenes["PreLoad"](); return null; });
    }

    /// <summary>
    /// Every frame gets this same time step, whatever real time passes. When
    /// Application.targetFrameRate is not positive (Unity's default is -1), 60 frames a second is
    /// used.
    /// </summary>
    static float FrameTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60); } }

    /// <summary>Runs frames of simulated time at the game's frame rate.</summary>
    public static void Wait(float seconds)
    {
        for (float done = 0; done < seconds - 1e-4f; done += FrameTime)
            Runtime.Frame(FrameTime);
    }

    /// <summary>
    /// Unlike Unity's GameObject.Find, which returns only active objects, this prefers an active
    /// object of the name but falls back to an inactive one.
    /// </summary>
    public static GameObject Find(string name)
    {
        return Runtime.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy)
            ?? Runtime.Objects.FirstOrDefault(o => o.name == name);
    }

    static GameObject Active(string name)
    {
        GameObject go = Find(name);
        if (go == null || !go.activeInHierarchy)
            throw new ArgumentException("nothing active is called " + name);
        return go;
    }

    /// <summary>NGUI delivers no tap or press to a widget whose alpha through its panels is 0.</summary>
    static GameObject Visible(string name)
    {
        GameObject go = Active(name);
        if (Alpha(go) <= 0.001f)
            throw new ArgumentException("nothing visible is called " + name);
        return go;
    }

    /// <summary>
    /// Only OnClick is sent, with no hit test of what lies over the widget. NGUI sends
    /// OnPress(true) on touch down, then OnPress(false) and OnClick on release.
    /// </summary>
    public static void Click(string name) { Visible(name).SendMessage("OnClick"); }

    public static void Press(string name, bool down) { Visible(name).SendMessage("OnPress", down); }

    /// <summary>The key is held for one frame, then let go for one.</summary>
    public static void Key(string key)
    {
        KeyCode code = (KeyCode)Enum.Parse(typeof(KeyCode), key);
        Input.Held.Add(code);
        Runtime.Frame(FrameTime);
        Input.Held.Remove(code);
        Runtime.Frame(FrameTime);
    }

    public static void Focus(bool focus)
    {
        foreach (GameObject go in Runtime.Objects.Where(o => o.activeInHierarchy).ToArray())
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
                Runtime.Call(script, "OnApplicationFocus", focus);
    }

    /// <summary>
    /// The object's local position is moved directly. No OnPress or OnDrag message reaches any
    /// script, as it would during an NGUI drag.
    /// </summary>
    public static void Drag(string name, float dx, float dy) { Active(name).transform.localPosition += new Vector3(dx, dy, 0); }

    /// <summary>The shop shows these methods' buttons only when the ball may be bought or selected.</summary>
    static readonly Dictionary<string, string> ShopButtonOnly = new Dictionary<string, string> { { "BallBuy", "btn_Buy" }, { "SelectBall", "btn_Select" } };

    /// <summary>Calls a public method of a script on the object; arguments are numbers, true/false or names of objects.</summary>
    public static void Send(string name, string method, params string[] args)
    {
        GameObject go = Find(name) ?? throw new ArgumentException("no object is called " + name);
        if (go.GetComponent<UIManager>() != null && ShopButtonOnly.TryGetValue(method, out string button))
            throw new ArgumentException("UIManager." + method + " runs from the shop's button only (click " + button + ")");
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
            if (m == null || m.GetParameters().Length != args.Length)
                continue;
            Runtime.Call(script, method, m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray());
            return;
        }
        throw new ArgumentException(name + " has no public " + method + " taking " + args.Length + " arguments");
    }

    static object Convert(string arg, Type type)
    {
        if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
        {
            GameObject go = Find(arg) ?? throw new ArgumentException("no object is called " + arg);
            return type == typeof(GameObject) ? go : go.GetComponent(type);
        }
        try
        {
            return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }
        catch (Exception e) when (e is InvalidCastException || e is OverflowException)
        {
            throw new ArgumentException(arg + " cannot be passed as " + type.Name);
        }
    }

    static float Alpha(GameObject go)
    {
        float alpha = 1f;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            UIRect rect = t.gameObject.GetComponent<UIRect>();
            if (rect != null)
                alpha *= rect.alpha;
        }
        return alpha;
    }

    static string Colours(Obstacles o)
    {
        string[] names = { o.isCyan ? "Cyan" : null, o.isMagenta ? "Magenta" : null, o.isYellow ? "Yellow" : null, o.isBlack ? "Black" : null };
        string joined = string.Join("+", names.Where(n => n != null));
        return joined == "" ? "none" : joined;
    }

    /// <summary>What the screen shows: open screens, visible labels, the run and the goals ahead.</summary>
    public static string Show()
    {
        List<string> lines = new List<string>();
        lines.Add("screens: " + string.Join(" > ", UIManager.loadedObjects.Select(o => o.name)));
        foreach (GameObject go in Runtime.Objects.Where(o => o.activeInHierarchy))
        {
            UILabel label = go.GetComponent<UILabel>();
            if (label != null && label.text != "" && Alpha(go) > 0.01f)
                lines.Add("  " + go.name + ": " + label.text);
        }
        lines.Add("coins " + PlayerData.Coin + ", best " + PlayerData.BestScore_2Color + " (2 colours) / " + PlayerData.BestScore_4Color + " (4 colours)");
        if (GameEngine.bGameStart && GameEngine.Player != null)
        {
            Timer timer = Find("Gauge").GetComponent<Timer>();
            Ball ball = GameEngine.Player;
            lines.Add("game: " + GameEngine.mode + ", score " + GameEngine.Score + ", run coins " + GameEngine.Coin + ", timer "
                + GameEngine.timer.ToString("0.00", CultureInfo.InvariantCulture) + "/" + timer.timer.ToString("0.00", CultureInfo.InvariantCulture)
                + ", combo " + ball.Combo + (Find("GameEngine").GetComponent<GameEngine>().bFever ? ", FEVER" : "") + (Ball.bDead ? ", dead" : ""));
            lines.Add("ball: " + ball.name + " at " + ball.transform.position + (ball.gameObject.activeInHierarchy ? "" : " (hidden)")
                + (PlayerData.SelectedBall == 7 ? ", lives " + ball.Life : ""));
            foreach (GameObject obs in GameEngine.Obs)
            {
                Goal goal = obs.GetComponent<Goal>();
                ObstacleParents parents = goal.Obstacle_1.GetComponent<ObstacleParents>();
                GameObject shape = parents.DoubleColor.activeInHierarchy ? parents.DoubleColor : parents.Obs.activeInHierarchy ? parents.Obs : null;
                string kind = shape == null ? "no obstacle" : Colours(shape.GetComponent<Obstacles>()) + (shape.layer == 11 ? " spike" : " circle");
                lines.Add("  goal at " + obs.transform.position + ": " + kind + (goal.bCoin ? ", coin" : ""));
            }
        }
        return string.Join("\n", lines);
    }

    /// <summary>One typed command; false on quit.</summary>
    public static bool Run(string line)
    {
        string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
            return true;
        switch (w[0])
        {
            case "quit": return false;
            case "click": Click(w[1]); break;
            case "press": Press(w[1], true); break;
            case "release": Press(w[1], false); break;
            case "key": Key(w[1]); break;
            case "focus": Focus(bool.Parse(w[1])); break;
            case "drag": Drag(w[1], Number(w[2]), Number(w[3])); break;
            case "wait": Wait(Number(w[1])); break;
            case "send": Send(w[1], w[2], w.Skip(3).ToArray()); break;
            case "show": Console.WriteLine(Show()); break;
            default: throw new ArgumentException("unknown command " + w[0] + " (click, press, release, key, focus, drag, wait, send, show, quit)");
        }
        return true;
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Main()
    {
        Log.Echo = Console.WriteLine;
        // DllImport("__Internal") names the app's own binary; here that is the native stand-in beside the program.
        NativeLibrary.SetDllImportResolver(typeof(UIManager).Assembly, (name, assembly, path) =>
            name == "__Internal" ? NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, "libshare.so")) : IntPtr.Zero);
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Run(line))
                    break;
            }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }
}
