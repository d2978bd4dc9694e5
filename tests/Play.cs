/*
 * Gives every test a freshly reset engine and Random seeded with 7, since xUnit builds a new
 * instance per test and runs this constructor first. Start or StartMode then builds the scene, Run
 * feeds host commands and captures their output, and the lookups return null for hidden or
 * destroyed objects. Parallel runs are off because the engine's state is static.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the host afresh: the stand-in's statics reset, Random seeded, prefs as given.</summary>
public abstract class Play {
    protected Play() {
        Engine.Reset();
        UnityEngine.Random.InitState(7);
    }

    protected static void Start(string prefs = "") {
        // Prefs are space-separated key=value integer pairs, so "Money=20000 Djs=200" sets two
        // keys before the host starts.
        foreach (var pair in prefs.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=')))
            PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
        Host.Start();
    }

    /// <summary>Runs the commands through the host and returns what was printed.</summary>
    protected static string Run(params string[] commands) {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try {
            foreach (var c in commands) Host.Exec(c);
        } finally {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static string TextOf(string name) => Get<Text>(name).text;
    protected static int Count(string name) => Engine.Objects.Count(o => o.name == name + "(Clone)");
    protected static GameObject Clone(string name) => Engine.Objects.FirstOrDefault(o => o.name == name + "(Clone)");
    protected static GameManage Manager => Get<GameManage>("Main Camera");
    protected static Planet Planet => Get<Planet>("xq");
    protected static GameObject Spawn(string prefab, float x, float y) {
        var enemies = Get<Enemymanage>("Enemymanage01").Enemies;
        var original = enemies.FirstOrDefault(e => e.name == prefab) ?? Get<shouwei>("s1").ProjectilePrefabs.First(p => p.name == prefab);
        return UnityEngine.Object.Instantiate(original, new Vector3(x, y), Quaternion.identity);
    }

    protected static void StartMode(int mode = 1, string prefs = "") {
        Start(prefs);
        Run($"press Button0{mode}", "wait 1");
    }
}
