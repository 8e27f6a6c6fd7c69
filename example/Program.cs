// Plays Unity's part for the game: starts at scene 0 and takes its steps from the arguments
// (wait:S, down, up, click:PATH, key:Space), printing one status line after each.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Each entry pairs the name printed after "shown:" with the object path looked up for it. An
    /// entry is listed only when GameObject.Find locates that path.
    /// </summary>
    static readonly (string name, string path)[] panels =
    {
        ("notice", "Canvas/jiankang"), ("hint", "Hold to Slow Down/text"), ("win", "WinPanel/Text (TMP) (1)"),
        ("lose", "Lose Panel/Text (TMP)"), ("privacy", "Other/YinSi"), ("support", "Other/KeFu"),
    };

    public static void Main(string[] args)
    {
        // The invariant culture makes the "0.00" formats print a dot as the decimal separator on
        // any machine, so status lines from different runs can be compared.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Host.Start(0);
        foreach (var step in args)
        {
            Step(step);
            Console.WriteLine(Status());
        }
    }

    public static void Step(string step)
    {
        // Everything after the first colon is the argument, so "click:Canvas/Play Button" gives
        // the path "Canvas/Play Button". A bare "down" gives an empty argument, because Math.Min
        // clamps the start to the string's length.
        string verb = step.Split(':')[0], arg = step.Substring(Math.Min(step.Length, verb.Length + 1));
        switch (verb)
        {
            // Host.Run already steps frames for the whole wait, so this step returns and skips the
            // extra frame below.
            case "wait": Host.Run(float.Parse(arg, CultureInfo.InvariantCulture)); return;
            case "down": Host.Press(); break;
            case "up": Host.Release(); break;
            case "key": Host.Key(Enum.Parse<KeyCode>(arg)); break;
            // A path that is not found, or an object without a Button, makes the click do nothing,
            // but the frame below still runs.
            case "click": GameObject.Find(arg)?.GetComponent<Button>()?.onClick.Invoke(); break;
            default: throw new ArgumentException("unknown step: " + step);
        }
        // Input set by Press, Release or Key is read during this frame and cleared at its end.
        Host.Frame();
        // A click or a key may load a scene at the end of its frame: one more frame starts it.
        if (verb == "click" || verb == "key") Host.Frame();
    }

    static string Status()
    {
        var line = $"t={Host.realTime:0.00} scene={SceneManager.GetActiveScene().buildIndex}";
        var game = InGameManager.instance;
        var ui = UIManager.instance;
        // The game fields are added only when both managers exist, as in a level scene.
        if (game && ui)
            line += $" {game.state} player={Height("Player")} opponent={Height("opponent")} coins={ui.coinText.text} level=\"{ui.levelNumber.text}\""
                + $" bars={ui.playerSlider.value:0.00}/{ui.opponentSlider.value:0.00} bricks={game.defaultBrickMat.mainTexture?.name}"
                + $" camera={Object.FindObjectOfType<CameraFollow>().transform.position.y:0.0}";
        // Labelled panels show their text, except "notice", whose text is left out.
        var shown = from p in panels
                    let go = GameObject.Find(p.path)
                    where go
                    let label = go.GetComponent<TextMeshProUGUI>()
                    select label && p.name != "notice" ? $"{p.name} \"{label.text}\"" : p.name;
        return line + " shown: " + string.Join(", ", shown);
    }

    static string Height(string tag)
    {
        var go = GameObject.FindGameObjectWithTag(tag);
        // A "-" means no object carries the tag.
        return go ? go.transform.position.y.ToString("0.0") : "-";
    }
}
