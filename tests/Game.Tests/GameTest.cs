using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as a fresh process would: every static of the game, the stand-ins and
/// the host back to its first value, the saves in a new temporary folder, then the host's start.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string saves = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest(bool start = true)
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", saves);
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        Fresh();
        UnityEngine.Random.InitState(7);
        if (start)
            Start();
    }

    static Dictionary<FieldInfo, object> first;

    /// <summary>
    /// Statics go back to the values their type initializers gave them; an empty collection is
    /// replaced by a new empty one.
    /// </summary>
    protected static void Fresh()
    {
        if (first == null)
        {
            first = new Dictionary<FieldInfo, object>();
            foreach (Assembly assembly in new[] { typeof(Global).Assembly, typeof(Runtime).Assembly, typeof(Host).Assembly })
                foreach (Type type in assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition && !t.Name.StartsWith("<")))
                {
                    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly)
                            first[f] = f.GetValue(null);
                }
        }
        foreach (KeyValuePair<FieldInfo, object> field in first)
            field.Key.SetValue(null, field.Value is ICollection c && c.Count == 0 ? Activator.CreateInstance(c.GetType()) : field.Value);
    }

    /// <summary>The host's start, then the intro until the menu is idle.</summary>
    protected static void Start()
    {
        Host.Boot();
        Host.Wait(4);
    }

    /// <summary>Starts with that four-colour best and those coins saved, and opens a four-colour game.</summary>
    protected static void StartFourColours(int best, int coins)
    {
        PlayerPrefs.SetInt("BestScore_4Color", best);
        PlayerPrefs.SetInt("Coin", coins);
        Start();
        Host.Click("btn_4Color");
        Host.Wait(1);
    }

    protected static T Get<T>(string name) where T : class { return Host.Find(name).GetComponent<T>(); }

    protected static GameEngine Engine { get { return Get<GameEngine>("GameEngine"); } }
    protected static UIManager UI { get { return Get<UIManager>("UIManager"); } }
    protected static string Top { get { return UIManager.loadedObjects.Last().name; } }

    protected static readonly string[] Buttons = { "Button_Cyan", "Button_Magenta", "Button_Yellow", "Button_Black" };

    /// <summary>The colour buttons whose colours the next goal's obstacle takes (with no obstacle, the mode's first).</summary>
    protected static string[] NextColours()
    {
        ObstacleParents parents = GameEngine.Obs[GameEngine.QueueStack].GetComponent<Goal>().Obstacle_1.GetComponent<ObstacleParents>();
        GameObject shape = parents.DoubleColor.activeInHierarchy ? parents.DoubleColor : parents.Obs.activeInHierarchy ? parents.Obs : null;
        if (shape == null)
            return new[] { Buttons[GameEngine.ColorMode_Color_1] };
        ObjectQueue data = shape.GetComponent<Obstacles>().Obstacle_Data;
        return new[] { data.bCyan, data.bMagenta, data.bYellow, data.bBlack }.Select((on, i) => on ? Buttons[i] : null).Where(b => b != null).ToArray();
    }

    /// <summary>Presses the buttons together (a second press while the first is held), then lifts.</summary>
    protected static void Shoot(params string[] buttons)
    {
        foreach (string b in buttons)
            Host.Press(b, true);
        Host.Press(buttons[0], false);
    }

    /// <summary>Shoots the right colours at the next goal and lets the ball get there.</summary>
    protected static void Hit()
    {
        Shoot(NextColours());
        Host.Wait(0.3f);
    }

    protected static Ball Player { get { return GameEngine.Player; } }

    protected static void NoExceptions() { Assert.DoesNotContain(Log.Lines, l => l.StartsWith("exception:")); }

    public void Dispose()
    {
        NoExceptions();
        if (Directory.Exists(saves))
            Directory.Delete(saves, true);
    }
}
