using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Does the engine's part: loads Home, then runs a frame after each typed command, or many for `wait`.</summary>
public static class Play {
    public const float Step = 1f / 30;
    const string Usage = "commands: click NAME, touch X Y, release, key Escape, wait SECONDS, show, quit";

    public static void Start() {
        Engine.Register("Home", Scenes.Home);
        Engine.Register("Game", Scenes.Game);
        Application.LoadLevel("Home");
        Engine.Frame(Step);
    }

    /// <summary>Carries out one command line; false when the game should end.</summary>
    public static bool Do(string line) {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        int frames = 1;
        try {
            switch (words.FirstOrDefault()) {
                case null:
                    return true;
                case "quit":
                    return false;
                case "show":
                    Show();
                    return true;
                case "wait":
                    frames = (int)Math.Round(Number(1) / Step);
                    break;
                case "click":
                    Click(words[1]);
                    break;
                case "touch":
                    Input.mousePosition = new Vector3(Number(1), Number(2), 0);
                    Input.pointerDown = true;
                    break;
                case "release":
                    Input.pointerDown = false;
                    break;
                case "key":
                    Input.Press(Enum.Parse<KeyCode>(words[1]));
                    break;
                default:
                    Console.WriteLine(Usage);
                    return true;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
            Console.WriteLine(Usage);
            return true;
        }
        for (; frames > 0; frames--) Engine.Frame(Step);
        return true;
    }

    static T[] Active<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

    static void Click(string name) {
        var button = Active<Button>().FirstOrDefault(b => b.gameObject.name == name);
        if (button == null) Console.WriteLine($"no button {name} on screen");
        else button.onClick();
    }

    /// <summary>Prints what a player would see.</summary>
    static void Show() {
        foreach (var t in Active<Text>()) Console.WriteLine($"{t.gameObject.name}: {t.text}");
        foreach (var i in Active<Image>()) Console.WriteLine($"{i.gameObject.name}: fill {i.fillAmount:0.00}");
        foreach (var r in Active<RectTransform>().Where(r => r.gameObject.name.EndsWith("Panel"))) Console.WriteLine($"[{r.gameObject.name}]");
        foreach (var p in Active<PlayerDamage>()) Console.WriteLine($"{p.gameObject.name}: life {p.currentLife}/{p.maxLife}{Red(p)}");
        foreach (var c in Active<Component>().Where(c => c is EnemyDamage || c is Rocket || c is AutoDestroy))
            Console.WriteLine($"{c.gameObject.name} at {c.transform.position}{Red(c)}");
    }

    static string Red(Component c) => c.GetComponentsInChildren<SpriteRenderer>().Any(s => s.material.color.Equals(Color.red)) ? " (red)" : "";
}
