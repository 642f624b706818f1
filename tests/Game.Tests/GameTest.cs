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

    protected static T Get<T>(string name) where T : class { return Host.Find(name).GetComponent<T>(); }

    protected static GameEngine Engine { get { return Get<GameEngine>("GameEngine"); } }
    protected static UIManager UI { get { return Get<UIManager>("UIManager"); } }
    protected static string Top { get { return UIManager.loadedObjects.Last().name; } }

    protected static void NoExceptions() { Assert.DoesNotContain(Log.Lines, l => l.StartsWith("exception:")); }

    public void Dispose()
    {
        NoExceptions();
        if (Directory.Exists(saves))
            Directory.Delete(saves, true);
    }
}
