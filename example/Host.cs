// The host that Unity would be: loads the scene "game", runs frames of 1/60 s and turns typed
// commands (see README) into taps, holds, keys and waits. PlayerPrefs live in playerprefs.txt.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host {
    public const float Frame = 1 / 60f;
    private const string PrefsFile = "playerprefs.txt";

    public static void Main() {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        PlayerPrefs.ReadFile(PrefsFile);
        Start();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) Exec(line);
        PlayerPrefs.WriteFile(PrefsFile);
    }

    /// <summary>Registers and loads the level "game", then runs its first frame.</summary>
    public static void Start() {
        Engine.Levels["game"] = Scene.Build;
        Engine.LoadLevel("game");
        Engine.Step(Frame);
    }

    /// <summary>Runs one command; as in Unity, an exception in a handler is printed and play goes on.</summary>
    public static void Exec(string line) {
        try {
            Run(line);
        } catch (Exception e) {
            Console.WriteLine($"{e.GetType().Name} in {line.Trim()}: {e.Message}");
        }
    }

    private static void Run(string line) {
        var words = line.Split('#')[0].Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        var arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0]) {
            case "press":
                var button = Showing(Scene.Buttons.Keys.Where(b => b.name == arg), arg);
                if (button != null) Scene.Buttons[button]();
                break;
            case "hold":
                Pointer<IPointerDownHandler>(arg, h => h.OnPointerDown(new PointerEventData()));
                break;
            case "release":
                Pointer<IPointerUpHandler>(arg, h => h.OnPointerUp(new PointerEventData()));
                break;
            case "tap":
                var target = Showing(Engine.Objects.Where(o => o.name == arg || o.name == arg + "(Clone)"), arg);
                if (target != null) Engine.Send(target, "OnMouseDown");
                break;
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(arg));
                break;
            case "wait":
                for (int n = (int)Math.Round(double.Parse(arg, CultureInfo.InvariantCulture) / Frame); n > 0 && !Engine.QuitRequested; n--) Engine.Step(Frame);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line.Trim());
                break;
        }
    }

    /// <summary>The first showing object of those named; says so when there is none.</summary>
    private static GameObject Showing(System.Collections.Generic.IEnumerable<GameObject> named, string name) {
        var found = named.ToList();
        var go = found.FirstOrDefault(o => o.activeInHierarchy);
        if (go == null) Console.WriteLine(found.Count == 0 ? $"there is no {name}" : $"{name} is not showing");
        return go;
    }

    private static void Pointer<T>(string name, Action<T> send) {
        var go = Showing(Scene.Buttons.Keys.Where(b => b.name == name), name);
        if (go == null) return;
        foreach (var h in go.GetComponents<T>())
            if ((h as Behaviour)?.isActiveAndEnabled != false) send(h);
    }

    /// <summary>Each showing Text as name: text, then the showing buttons, world objects counted by name, and the sounds playing.</summary>
    private static void Show() {
        var showing = Engine.Objects.Where(o => o.activeInHierarchy).ToList();
        foreach (var o in showing) {
            var text = o.GetComponent<Text>();
            if (text != null && text.enabled) Console.WriteLine($"{o.name}: {text.text}");
        }
        Console.WriteLine("buttons: " + string.Join(", ", showing.Where(Scene.Buttons.ContainsKey).Select(o => o.name)));
        var world = showing.Where(o => !Scene.Buttons.ContainsKey(o) && o.GetComponent<Text>() == null && o.GetComponent<AudioSource>() == null);
        Console.WriteLine("objects: " + string.Join(", ", world.GroupBy(o => o.name).Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : g.Key)));
        Console.WriteLine("playing: " + string.Join(", ", showing.Where(o => o.GetComponent<AudioSource>()?.isPlaying == true).Select(o => o.name)));
    }
}
